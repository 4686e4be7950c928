/*
 * Stores one externally supplied instance per manager and tracks each manager that holds a value
 * in a shared static set. Reset clears all those values at once, after which SetValue may store
 * again; a second SetValue before Reset throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Daltalia.DependencyInjection
{
    public class LifetimeExternalControll : LifetimeManager
    {
        static private HashSet<LifetimeExternalControll> managersList = new HashSet<LifetimeExternalControll>();

        static public void Reset()
        {
            foreach (var item in managersList)
            {
                if (item.storedValue != null)
                {
                    item.storedValue = null;
                }
            }
            managersList.Clear();
        }

        private object storedValue;

        public object Value
        {
            get
            {
                return storedValue;
            }
        }

        /// <summary>
        /// Adds this manager to the static set so that Reset can clear it.
        /// </summary>
        public void SetValue(BuildContext context, object obj)
        {
            if (storedValue != null)
            {
                throw new InvalidOperationException("Recreating singletone " + obj.GetType());
            }
            managersList.Add(this);
            storedValue = obj;
        }
    }
}
