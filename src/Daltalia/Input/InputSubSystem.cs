/*
 * Declares an input subsystem that is updated and can unsubscribe event targets.
 */
namespace Daltalia.Input
{
	public interface InputSubSystem
	{
		void Unsubscribe(InputEventTarget target);

		void Update();
	}
}
