using Daltalia.DependencyInjection;
using Daltalia.Misc;

namespace Daltalia.Input
{
public interface InputEventTarget { }
public interface InputEvent { }

public abstract class InputEventBase : InputEvent
{
	bool handled;

    protected InputEventBase()
    {
    }

    public bool IsHandled
	{
		get { return handled; }
    }

    public void MarkHandled()
    {
        handled = true;
    }
}
}
