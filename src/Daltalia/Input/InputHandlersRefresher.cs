/*
 * Declares a single parameterless Refresh call for the input handlers.
 */
namespace Daltalia.Input
{
public interface InputHandlersRefresher
{
	void Refresh();
}
}
