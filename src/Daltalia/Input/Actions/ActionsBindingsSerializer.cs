/*
 * Declares loading a list of action event bindings of the requested type.
 */
using System.Collections.Generic;

namespace Daltalia.Input.Actions
{
    public interface ActionsBindingsSerializer
    {
        List<T> Load<T>()
            where T : ActionEventBinding;
    }
}
