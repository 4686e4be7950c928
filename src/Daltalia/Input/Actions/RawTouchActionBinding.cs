/*
 * Raw touch binding with no extra data; it never shares a processing queue with another binding.
 */
namespace Daltalia.Input.Actions
{
    public class RawTouchActionBinding : ActionEventBinding
    {
        #region Overrides of ActionEventBinding

        protected override bool IsSameProcessingQueueImpl(ActionEventBinding actionEventBinding)
        {
            return false;
        }

        #endregion
    }
}
