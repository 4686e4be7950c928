// Part of the stand-in for the Unity engine: message methods (Awake, Update, ...) found by name on any visibility, cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name; argCount 0 or 1 asks for that many parameters, -1 takes either (0 first).
        internal static MethodInfo Find(Type type, string name, int argCount = -1)
        {
            MethodInfo found;
            var key = (type, name, argCount);
            if (s_Cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                MethodInfo one = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && argCount != 1) { found = m; break; }
                    if (n == 1 && argCount != 0 && one == null) one = m;
                }
                if (found == null) found = one;
            }
            s_Cache[key] = found;
            return found;
        }

        internal static bool Has(object target, string name) { return Find(target.GetType(), name, 0) != null; }

        // Calls a message if the target has it; a coroutine message (IEnumerator Start) is started as a coroutine.
        internal static bool Call(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null) return false;
            Invoke(target, m, null);
            return true;
        }

        internal static bool Call(object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, -1);
            if (m == null) return false;
            Invoke(target, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            return true;
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(target, args);
                IEnumerator e = r as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                if (e != null && mb != null && mb.gameObject != null) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target as Object);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e, target as Object);
            }
        }
    }
}
