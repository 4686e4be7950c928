/*
 * Class attribute holding one integer priority for an input subsystem; Touches.SubSystem is marked
 * with -1.
 */
using System;

namespace Daltalia.Input
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class SubSystemPriority : Attribute
    {
        public readonly int Priority;

        public SubSystemPriority(int priority)
        {
            Priority = priority;
        }
    }
}
