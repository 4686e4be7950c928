// Part of the stand-in for the Unity engine: the object registry, activation, destruction, cloning and the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        private static readonly List<GameObject> s_All = new List<GameObject>();
        private static readonly List<Component> s_Components = new List<Component>();
        private static readonly List<Component> s_PendingStart = new List<Component>();
        private static readonly HashSet<Component> s_PendingSet = new HashSet<Component>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static int s_Order;
        internal static int s_Deferring;
        internal static bool s_QuitRequested;
        internal static bool s_HasQuit;
        private static float s_FixedAccumulator;

        internal static SceneData TargetScene { get { return Scenes.s_Building ?? Scenes.Active; } }

        internal static IEnumerable<GameObject> AllObjects() { return s_All.Where(g => !g.m_Destroyed).ToArray(); }

        internal static void Register(GameObject go) { s_All.Add(go); AddRoot(go); }

        internal static void RegisterComponent(Component c) { c.m_Order = ++s_Order; s_Components.Add(c); }

        internal static void AddRoot(GameObject go) { if (go.m_Scene != null && !go.m_Scene.Roots.Contains(go)) go.m_Scene.Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { if (go.m_Scene != null) go.m_Scene.Roots.Remove(go); }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (go.m_Scene == null) return;
            List<GameObject> roots = go.m_Scene.Roots;
            roots.Remove(go);
            roots.Insert(Mathf.Clamp(index, 0, roots.Count), go);
        }

        // Activation: sends Awake, OnEnable and OnDisable so that each component's state matches its object's.
        internal static void Refresh(Component c)
        {
            if (c.m_Destroyed || c.m_GameObject == null) return;
            if (c.m_GameObject.activeInHierarchy && !c.m_Awoken)
            {
                if (s_Deferring > 0) return;
                c.m_Awoken = true;
                Messages.Call(c, "Awake");
                if (c.m_Destroyed) return;
            }
            bool active = c.m_GameObject.activeInHierarchy;
            Behaviour b = c as Behaviour;
            bool want = active && c.m_Awoken && (b == null || b.m_EnabledSelf);
            if (want && !c.m_Enabled)
            {
                c.m_Enabled = true;
                if (!c.m_Started && s_PendingSet.Add(c)) s_PendingStart.Add(c);
                Messages.Call(c, "OnEnable");
            }
            else if (!want && c.m_Enabled)
            {
                c.m_Enabled = false;
                Messages.Call(c, "OnDisable");
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (!active && mb != null) Coroutines.Stop(mb, x => true);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray()) Refresh(c);
            foreach (Transform t in go.transform.m_Children.ToArray()) RefreshTree(t.gameObject);
        }

        // Objects made while deferring (a scene being built) wake when it ends, in the order they were made.
        internal static void EndDeferring()
        {
            if (--s_Deferring > 0) return;
            foreach (GameObject go in s_All.ToArray())
                if (!go.m_Destroyed && go.m_Components.Any(c => !c.m_Awoken) && go.activeInHierarchy)
                    foreach (Component c in go.m_Components.ToArray()) Refresh(c);
        }

        internal static Component ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.transform;
            if (old.GetType() == type) return old;
            Transform nt = (Transform)Activator.CreateInstance(type, true);
            nt.m_GameObject = go;
            nt.m_Parent = old.m_Parent;
            nt.CopyLocal(old);
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
            foreach (Transform c in old.m_Children) { c.m_Parent = nt; nt.m_Children.Add(c); }
            old.m_Children.Clear();
            go.m_Components[0] = nt;
            old.m_Destroyed = true;
            return nt;
        }

        internal static bool SendToObject(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (!c.m_Destroyed && (value == null ? Messages.Call(c, name, null) : Messages.Call(c, name, value))) any = true;
            return any;
        }

        // Destruction

        internal static void ScheduleDestroy(Object o, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        internal static void ProcessDestroyQueue()
        {
            float now = Time.time;
            KeyValuePair<Object, float>[] due = s_DestroyQueue.Where(p => p.Value <= now).ToArray();
            if (due.Length == 0) return;
            s_DestroyQueue.RemoveAll(p => p.Value <= now);
            foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.IsAlive(o)) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if (go != null) { DestroyGameObjects(new[] { go }); return; }
            if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return; }
            if (comp != null)
            {
                if (comp.m_Enabled) { comp.m_Enabled = false; Messages.Call(comp, "OnDisable"); }
                if (comp.m_Awoken) Messages.Call(comp, "OnDestroy");
                StopAll(comp);
                comp.m_GameObject.m_Components.Remove(comp);
                comp.m_Destroyed = true;
                s_Components.Remove(comp);
                return;
            }
            if (o is ScriptableObject) { Messages.Call(o, "OnDisable"); Messages.Call(o, "OnDestroy"); }
            o.m_Destroyed = true;
        }

        private static void StopAll(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            Coroutines.Stop(mb, x => true);
            Invokes.Cancel(mb, null);
        }

        internal static void DestroyGameObjects(IEnumerable<GameObject> roots)
        {
            List<GameObject> all = roots.Where(Object.IsAlive).SelectMany(GameObject.Descendants).Distinct().ToList();
            HashSet<GameObject> set = new HashSet<GameObject>(all);
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c.m_Enabled && !c.m_Destroyed) { c.m_Enabled = false; Messages.Call(c, "OnDisable"); }
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c.m_Awoken && !c.m_Destroyed) Messages.Call(c, "OnDestroy");
                    StopAll(c);
                }
            foreach (GameObject g in all)
            {
                if (g.m_Destroyed) continue;
                Transform t = g.transform;
                if (t.m_Parent != null && !set.Contains(t.m_Parent.gameObject)) t.m_Parent.m_Children.Remove(t);
                else if (t.m_Parent == null) RemoveRoot(g);
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
            }
            s_All.RemoveAll(g => g.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (!Object.IsAlive(go)) return;
            if (go.transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            RemoveRoot(go);
            go.m_Scene = Scenes.DontDestroy;
            AddRoot(go);
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
                return AllObjects().Where(g => includeInactive || g.activeInHierarchy).Cast<Object>();
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface || type == typeof(Object))
            {
                IEnumerable<Object> comps = AllObjects().Where(g => includeInactive || g.activeInHierarchy)
                    .SelectMany(g => g.m_Components).Where(type.IsInstanceOfType).Cast<Object>();
                if (type.IsInterface || type == typeof(Object)) comps = comps.Concat(Resources.Loaded().Where(type.IsInstanceOfType));
                return comps;
            }
            return Resources.Loaded().Where(type.IsInstanceOfType);
        }

        // Instantiate: the hierarchy is copied, references into it are pointed at the copies, then the copies wake.

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject srcGo = original as GameObject ?? (comp != null ? comp.gameObject : null);
            if (srcGo == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            s_Deferring++;
            GameObject clone;
            try
            {
                clone = CloneTree(srcGo, map);
                foreach (KeyValuePair<object, object> p in map.ToArray())
                    if (p.Key is Component && !(p.Key is Transform)) Cloner.CopyFields(p.Key, p.Value, map);
                clone.name = srcGo.name + "(Clone)";
                Transform t = clone.transform, st = srcGo.transform;
                if (parent != null)
                {
                    RemoveRoot(clone);
                    t.m_Parent = parent;
                    parent.m_Children.Add(t);
                }
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
                else if (parent == null || worldSpace)
                {
                    t.position = st.position;
                    t.rotation = st.rotation;
                    if (parent != null) t.localScale = Vector3.Scale(st.lossyScale, new Vector3(1f / parent.lossyScale.x, 1f / parent.lossyScale.y, 1f / parent.lossyScale.z));
                }
            }
            finally
            {
                s_Deferring--;
            }
            if (s_Deferring == 0) RefreshTree(clone);
            return comp != null ? (Object)map[comp] : clone;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src.transform.GetType(), true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            go.isStatic = src.isStatic;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component n = (Component)Cloner.New(c.GetType());
                n.m_GameObject = go;
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)n).m_EnabledSelf = b.m_EnabledSelf;
                go.m_Components.Add(n);
                RegisterComponent(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                RemoveRoot(cc);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
            }
            return go;
        }

        // The player loop

        internal static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                Component[] batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                s_PendingSet.Clear();
                foreach (Component c in batch.OrderBy(x => x.m_Order))
                {
                    if (c.m_Destroyed || c.m_Started || !c.m_Enabled) continue;
                    c.m_Started = true;
                    Messages.Call(c, "Start");
                }
            }
        }

        private static void Broadcast(string message, bool startedOnly)
        {
            // Components are called in the order they were registered, unlike Unity, where the
            // order across scripts follows the script execution order settings and is otherwise
            // not defined.
            foreach (Component c in s_Components.ToArray())
                if (c.m_Enabled && !c.m_Destroyed && (c.m_Started || !startedOnly)) Messages.Call(c, message);
        }

        internal static void BroadcastAll(string message, object arg)
        {
            foreach (Component c in s_Components.ToArray())
                if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy) Messages.Call(c, message, arg);
        }

        internal static bool RunFrame()
        {
            if (s_HasQuit) return false;
            Application.FlushOtherThreadLogs();
            Time.Advance(EngineHost.FrameTime);
            EngineHost.RaiseFrameStarted();
            Scenes.Tick();
            RunStarts();
            s_FixedAccumulator += Time.deltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate", true);
            }
            Broadcast("Update", true);
            Invokes.Tick();
            Coroutines.Tick(false);
            Broadcast("LateUpdate", true);
            ProcessDestroyQueue();
            EngineHost.RaiseBeforeRender();
            // OnGUI is sent once per frame in this stub; Unity calls it at least twice a frame,
            // once for layout and once for repaint, and again for each input event.
            Broadcast("OnGUI", true);
            Coroutines.Tick(true);
            ProcessDestroyQueue();
            if (s_QuitRequested) Quit();
            return !s_HasQuit;
        }

        private static void Quit()
        {
            BroadcastAll("OnApplicationQuit", null);
            DestroyGameObjects(s_All.Where(g => g.transform.m_Parent == null).ToArray());
            PlayerPrefs.Save();
            s_HasQuit = true;
        }

        internal static void Reset()
        {
            s_Deferring = 0;
            try { DestroyGameObjects(s_All.Where(g => g.transform.m_Parent == null).ToArray()); }
            catch (Exception e) { Console.WriteLine("Reset: " + e); }
            s_All.Clear();
            s_Components.Clear();
            s_PendingStart.Clear();
            s_PendingSet.Clear();
            s_DestroyQueue.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            s_QuitRequested = false;
            s_HasQuit = false;
            s_FixedAccumulator = 0f;
            Time.Reset();
            Scenes.Reset();
            Resources.Reset();
            PlayerPrefs.ResetMemory();
        }
    }

    // Field copies for Instantiate, following what the engine serializes: engine types keep all their fields,
    // project types their public and [SerializeField] fields; arrays, lists and [Serializable] classes are copied,
    // references to objects in the copied hierarchy point at their copies.
    internal static class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly HashSet<Type> s_Core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject), typeof(ScriptableObject) };

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        private static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        private static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || ((int)f.Attributes & 0x80) != 0) return false;
            if (IsEngineType(f.DeclaringType)) return true;
            if (f.IsInitOnly) return false;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);
        }

        private static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map) { CopyFields(src, dst, map, 0); }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && !s_Core.Contains(t) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                    if (Serialized(f)) f.SetValue(dst, CloneValue(f.GetValue(src), map, depth + 1));
        }

        private static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null value stays null in the copy, unlike Unity, whose serializer turns a null
            // string, array, list or [Serializable] class field into an empty string, an empty
            // collection or a new instance.
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
            Array a = v as Array;
            if (a != null)
            {
                if (t.GetElementType().IsPrimitive) return a.Clone();
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CloneValue(e, map, depth + 1));
                return n;
            }
            if (IsEngineType(t) && !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            if (!t.IsDefined(typeof(SerializableAttribute), false)) return v;
            object copy = t.IsValueType ? v : New(t);
            if (t.IsValueType && IsEngineType(t)) return v;
            CopyFields(v, copy, map, depth);
            return copy;
        }
    }
}
