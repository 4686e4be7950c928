/*
 * Caches one instance until the root of the build context chain is released.
 */
using System;

namespace Daltalia.DependencyInjection
{
    public class LifetimeHierarchical : LifetimeManager
    {
        private object storedValue;

        public object Value
        {
            get
            {
                return storedValue;
            }
        }

        /// <summary>
        /// A null context stores nothing. Otherwise the handler is attached to the topmost parent,
        /// so releasing a child context leaves the value cached; only the root's Release clears it
        /// and allows SetValue again.
        /// </summary>
        public void SetValue(BuildContext context, object obj)
        {
            if(context == null)
            {
               return;
            }
            if (storedValue != null)
            {
                throw new InvalidOperationException("Recreating hierarchical object"+obj.GetType());
            }
            while (context.Parent != null)
            {
                context = context.Parent;
            }
            context.OnRelease += OnContextRelease;
            storedValue = obj;
        }

        void OnContextRelease()
        {
            storedValue = null;
        }
    }
}
