/*
 * Stores the first instance given and returns it from then on; a second SetValue throws
 * InvalidOperationException, and the context argument is ignored.
 */
using System;

namespace Daltalia.DependencyInjection
{
    public class LifetimeSingleton : LifetimeManager
    {
        private object storedValue;

        public object Value
        {
            get
            {
                return storedValue;
            }
        }

        public void SetValue(BuildContext context, object obj)
        {
            if (storedValue != null)
            {
                throw new InvalidOperationException("Recreating singletone "+obj.GetType());
            }
            storedValue = obj;
        }
    }
}
