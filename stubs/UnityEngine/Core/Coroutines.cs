// Part of the stand-in for the Unity engine: yield instructions, coroutines, Invoke and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Coroutines treats this like any object it has no rule for, so a routine yielding it resumes
    /// on the next frame's tick, as after null, not after the next fixed step as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float m_WaitUntil = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_WaitUntil) return true;
                m_WaitUntil = -1f;
                return false;
            }
        }
        public override void Reset() { m_WaitUntil = -1f; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_YieldFrame;
        internal float m_YieldTime;
        internal bool m_Done;

        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_Completed;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            if (isDone) return;
            progress = 1f;
            isDone = true;
            Action<AsyncOperation> c = m_Completed;
            m_Completed = null;
            if (c != null) c(this);
        }
    }

    // Runs coroutines: waits are met by null (next frame), WaitForSeconds, WaitForEndOfFrame, a Coroutine, a nested
    // IEnumerator, a CustomYieldInstruction (keepWaiting), an AsyncOperation (isDone), or any object with a bool
    // keepWaiting or isDone property (so other parts, e.g. WWW, plug in without more code).
    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();
        private static readonly Dictionary<Type, Func<object, bool>> s_Waits = new Dictionary<Type, Func<object, bool>>();

        internal static void Clear() { foreach (Coroutine c in s_Running) c.m_Done = true; s_Running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in s_Running)
                if (c.m_Owner == (object)owner && !c.m_Done && match(c)) Finish(c);
        }

        private static void Finish(Coroutine c) { c.m_Done = true; c.m_Stack.Clear(); }

        private static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0)
                {
                    // A routine waiting on this one goes on at once, as in the engine.
                    Finish(c);
                    foreach (Coroutine w in s_Running.ToArray())
                        if (w.m_Wait == (object)c && !w.m_Done) { w.m_Wait = null; Step(w); }
                    return;
                }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, c.m_Owner); Finish(c); return; }
                if (c.m_Done) return;
                if (!moved) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                // Unity runs every yielded IEnumerator as a nested routine; here one with a bool
                // keepWaiting or isDone property is instead polled through that property by Ready.
                if (y is IEnumerator && !(y is CustomYieldInstruction) && !HasWaitProperty(y.GetType()))
                {
                    c.m_Stack.Push((IEnumerator)y);
                    continue;
                }
                CustomYieldInstruction cy = y as CustomYieldInstruction;
                if (cy != null)
                {
                    // The engine runs a yielded instruction like a nested routine: no wait when it needs none.
                    bool keep;
                    try { keep = cy.keepWaiting; }
                    catch (Exception e) { Debug.LogException(e, c.m_Owner); Finish(c); return; }
                    if (!keep) continue;
                }
                c.m_Wait = y;
                c.m_YieldFrame = Time.frameCount;
                c.m_YieldTime = Time.time;
                return;
            }
        }

        private static bool HasWaitProperty(Type t) { return WaitOf(t) != null; }

        private static Func<object, bool> WaitOf(Type t)
        {
            Func<object, bool> f;
            if (s_Waits.TryGetValue(t, out f)) return f;
            PropertyInfo keep = t.GetProperty("keepWaiting", BindingFlags.Public | BindingFlags.Instance);
            PropertyInfo done = t.GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
            if (keep != null && keep.PropertyType == typeof(bool)) f = o => !(bool)keep.GetValue(o);
            else if (done != null && done.PropertyType == typeof(bool)) f = o => (bool)done.GetValue(o);
            s_Waits[t] = f;
            return f;
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= c.m_YieldFrame) return false;
            if (w == null) return true;
            WaitForSeconds s = w as WaitForSeconds;
            if (s != null) return Time.time >= c.m_YieldTime + s.m_Seconds;
            Coroutine co = w as Coroutine;
            if (co != null) return co.m_Done;
            // Unity waits one frame on a yielded object it does not know; here an object with a
            // bool keepWaiting or isDone property is waited on until it reports done, and only the
            // rest resume on the next frame.
            Func<object, bool> f = WaitOf(w.GetType());
            return f == null || f(w);
        }

        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done) continue;
                if (!Object.IsAlive(c.m_Owner) || !c.m_Owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                bool ready;
                try { ready = Ready(c, endOfFrame); }
                catch (Exception e) { Debug.LogException(e, c.m_Owner); Finish(c); continue; }
                if (ready) Step(c);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }
    }

    internal static class Invokes
    {
        private sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
        }

        private static readonly List<Entry> s_List = new List<Entry>();

        internal static void Clear() { s_List.Clear(); }

        internal static void Add(MonoBehaviour owner, string method, float delay)
        {
            s_List.Add(new Entry { Owner = owner, Method = method, Time = UnityEngine.Time.time + delay });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            s_List.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static void Tick()
        {
            float now = UnityEngine.Time.time;
            foreach (Entry e in s_List.OrderBy(x => x.Time).ToArray())
            {
                if (!s_List.Contains(e)) continue;
                if (!Object.IsAlive(e.Owner)) { s_List.Remove(e); continue; }
                if (now < e.Time) continue;
                s_List.Remove(e);
                MethodInfo m = Messages.Find(e.Owner.GetType(), e.Method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                else Messages.Invoke(e.Owner, m, null);
            }
        }
    }
}
