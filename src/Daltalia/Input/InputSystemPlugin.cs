/*
 * Declares a plugin that attaches itself to a given InputSystem.
 */
namespace Daltalia.Input
{
	public interface InputSystemPlugin
	{
		void Attach(InputSystem inputSystem);
	}
}
