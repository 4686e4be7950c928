/*
 * An action found by ActionsManager: invoking it calls its handler method on every subscribed
 * instance.
 */
using System.Reflection;

namespace Daltalia.ActionsSystem
{
	public interface DaltaliaAction
	{
		string Name { get; }
		ParameterInfo[] InvokeParameters { get; }
		void Invoke(params object[] args);
	}
}
