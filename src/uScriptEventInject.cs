/// <summary>
/// Raises the static InjectEvent with itself in Awake, for dependency injection.
/// </summary>
public class uScriptEventInject : uScriptEvent
{
    public static event System.Action<object> InjectEvent;

    protected virtual void Awake()
    {
        InjectEvent(this);
    }
}
