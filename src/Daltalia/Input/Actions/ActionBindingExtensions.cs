/*
 * Resolves a binding's stored type name to a runtime Type, null when unresolvable.
 */
using System;

namespace Daltalia.Input.Actions
{
    public static class ActionBindingExtensions
    {
        public static Type GetActionType(this ActionEventBinding bind)
        {
            return Type.GetType(bind.typeName);
        }
    }
}
