/*
 * Collects the ActionHandler methods of a type; filters can veto the types to scan.
 */
using System;

namespace Daltalia.ActionsSystem
{
	public delegate bool TypeFilterDelegate(Type type);

	public interface ReflectionCollector
	{
		TypeInfo GetInfoForType(Type type);
		void InstallTypeFilter(TypeFilterDelegate typeFilterDelegate);
	}
}
