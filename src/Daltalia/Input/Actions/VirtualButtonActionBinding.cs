/*
 * Binds an action to a named virtual button and a button event type; bindings for the same button
 * name share a processing queue.
 */
namespace Daltalia.Input.Actions
{
    public class VirtualButtonActionBinding : ActionEventBinding
    {
        public string buttonName;

        public VirtualKeyEventType eventType;

        #region Overrides of ActionEventBinding

        protected override string GetCustomArgumentsString()
        {
            return string.Format("On {0} \"{1}\"", eventType, buttonName);
        }

        protected override bool IsSameProcessingQueueImpl(ActionEventBinding actionEventBinding)
        {
            var eventToCompare = (VirtualButtonActionBinding) actionEventBinding;
            return buttonName == eventToCompare.buttonName;
        }

        #endregion
    }

    /// <summary>
    /// UpDown passes true on press and false on release; the others invoke with no arguments.
    /// </summary>
    public enum VirtualKeyEventType
    {
        Down,
        UpDown,
        Hold,
        Up
    }
}
