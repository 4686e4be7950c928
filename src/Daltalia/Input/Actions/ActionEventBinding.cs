/*
 * Base data for binding a named action to an input event: the name of the action's declaring type,
 * the action name and an integer priority. Subclasses supply extra ToString text and decide which
 * bindings compete in one processing queue.
 */
namespace Daltalia.Input.Actions
{
    public abstract class ActionEventBinding
    {
        public string actionName;

        public int priority;

        public string typeName;

        #region Overriden members

        public override string ToString()
        {
            var args = GetCustomArgumentsString();
            if (string.IsNullOrEmpty(args))
                return string.Format("{0}>{1}:{2}, priority {3}", GetType().Name, typeName, actionName, priority);
            return string.Format("{0},{1}>{2}:{3}, priority {4}", GetType().Name, args, typeName, actionName, priority);
        }

        #endregion

        /// <summary>
        /// Compares runtime types first, so each subclass's IsSameProcessingQueueImpl can cast its
        /// argument to its own type without checking.
        /// </summary>
        public bool IsSameProcessingQueue(ActionEventBinding actionEventBinding)
        {
            if (GetType() != actionEventBinding.GetType())
                return false;
            return IsSameProcessingQueueImpl(actionEventBinding);
        }

        protected abstract bool IsSameProcessingQueueImpl(ActionEventBinding actionEventBinding);

        protected virtual string GetCustomArgumentsString()
        {
            return string.Empty;
        }
    }
}
