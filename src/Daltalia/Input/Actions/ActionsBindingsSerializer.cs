using System.Collections.Generic;

namespace Daltalia.Input.Actions
{
    public interface ActionsBindingsSerializer
    {
        IEnumerable<string> GetGroupNames<T>()
            where T : ActionEventBinding;

        List<T> Load<T>()
            where T : ActionEventBinding;

        List<T> Load<T>(string groupName)
            where T : ActionEventBinding;

        void Save<T>(List<T> bindings, string groupName)
            where T : ActionEventBinding;
    }
}
