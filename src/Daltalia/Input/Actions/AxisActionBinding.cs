/*
 * Binds an action to a named axis; bindings with the same axis name share a processing queue, and
 * sendEachFrame decides whether the action runs on every axis event or only when the value
 * changes.
 */
namespace Daltalia.Input.Actions
{
    public class AxisActionBinding : ActionEventBinding
    {
        public string axisName;

        public bool sendEachFrame = true;

        #region Overrides of ActionEventBinding

        protected override string GetCustomArgumentsString()
        {
            return string.Format(sendEachFrame ? "OnChange \"{0}\"" : "OnUpdate \"{0}\"", axisName);
        }

        protected override bool IsSameProcessingQueueImpl(ActionEventBinding actionEventBinding)
        {
            var eventToCompare = (AxisActionBinding) actionEventBinding;
            return axisName == eventToCompare.axisName;
        }

        #endregion
    }
}
