// Part of the stand-in for the Unity engine: Resources (reads the Resources folder shipped next to the assemblies),
// TextAsset and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className)
        {
            Type t = Resources.FindType(className);
            return t != null ? CreateInstance(t) : null;
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Cloner.New(type);
            Awaken(so);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        internal static void Awaken(ScriptableObject so)
        {
            Messages.Call(so, "Awake");
            Messages.Call(so, "OnEnable");
        }

        public void SetDirty() { }
    }

    public sealed class Resources
    {
        // Other parts of the stand-in add loaders here for their asset types: (file path, asked type) -> asset or null.
        internal static readonly List<Func<string, Type, Object>> Loaders = new List<Func<string, Type, Object>>();

        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly JsonDocumentOptions s_JsonOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static string Root { get { return EngineHost.ResourcesFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static IEnumerable<Object> Loaded() { return s_Cache.Values.Where(Object.IsAlive).ToArray(); }

        internal static void Reset() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string file in Files(path))
            {
                Object o = LoadFile(file, systemTypeInstance);
                if (o != null) return o;
            }
            return null;
        }

        // Files whose path without extension is the asked path (the engine's Resources paths have no extension).
        private static IEnumerable<string> Files(string path)
        {
            if (string.IsNullOrEmpty(path)) yield break;
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) yield break;
            foreach (string f in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)
                    && string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                    yield return f;
        }

        private static Object LoadFile(string file, Type type)
        {
            string key = file + "|" + type.FullName;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && Object.IsAlive(cached)) return cached;
            Object o = null;
            foreach (Func<string, Type, Object> loader in Loaders)
                if ((o = loader(file, type)) != null) break;
            if (o == null) o = LoadScriptable(file, type);
            // Any file that no loader took becomes a TextAsset here, whatever its extension, while
            // Unity imports only text files and .bytes files as TextAsset.
            if (o == null && (type == typeof(TextAsset) || type == typeof(Object))) o = new TextAsset(File.ReadAllBytes(file));
            if (o == null || !type.IsInstanceOfType(o)) return null;
            if (string.IsNullOrEmpty(o.name)) o.name = Path.GetFileNameWithoutExtension(file);
            s_Cache[key] = o;
            return o;
        }

        // A ScriptableObject from JSON: the asked type, or the one named by "m_Script" in the file.
        private static Object LoadScriptable(string file, Type type)
        {
            if (!file.EndsWith(".json", StringComparison.OrdinalIgnoreCase) && !file.EndsWith(".asset", StringComparison.OrdinalIgnoreCase)) return null;
            if (!typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(Object)) return null;
            JsonDocument doc;
            try { doc = JsonDocument.Parse(File.ReadAllText(file), s_JsonOptions); }
            catch (JsonException) { return null; }
            using (doc)
            {
                JsonElement root = doc.RootElement, script;
                if (root.ValueKind != JsonValueKind.Object) return null;
                Type t = type;
                if (root.TryGetProperty("m_Script", out script) && script.ValueKind == JsonValueKind.String)
                {
                    Type named = FindType(script.GetString());
                    if (named != null && type.IsAssignableFrom(named)) t = named;
                }
                if (t.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(t)) return null;
                ScriptableObject so = (ScriptableObject)Cloner.New(t);
                Json.Fill(so, t, root);
                so.name = Path.GetFileNameWithoutExtension(file);
                ScriptableObject.Awaken(so);
                return so;
            }
        }

        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null) return t;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                Type t = types.FirstOrDefault(x => x.Name == name);
                if (t != null) return t;
            }
            return null;
        }
    }

    // Fills serialized fields (public or [SerializeField]) from JSON, the way the engine reads its own asset files.
    internal static class Json
    {
        internal static void Fill(object target, Type type, JsonElement e)
        {
            for (Type t = type; t != null && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    JsonElement v;
                    if (f.IsStatic || f.IsInitOnly || ((int)f.Attributes & 0x80) != 0 || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!e.TryGetProperty(f.Name, out v)) continue;
                    f.SetValue(target, Convert(v, f.FieldType));
                }
        }

        private static object Convert(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            // Here a field that refers to an object holds a Resources path and is loaded by it,
            // while Unity's own asset files refer to objects by file and GUID ids.
            if (typeof(Object).IsAssignableFrom(t)) return v.ValueKind == JsonValueKind.String ? Resources.Load(v.GetString(), t) : null;
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                JsonElement[] items = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().ToArray() : new JsonElement[0];
                Array a = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], et), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in v.EnumerateArray()) l.Add(Convert(item, t.GetGenericArguments()[0]));
                return l;
            }
            if (v.ValueKind != JsonValueKind.Object) return t.IsValueType ? Activator.CreateInstance(t) : null;
            // Any other class or struct is built and filled here, marked [Serializable] or not,
            // while Unity's serializer fills only custom types marked [Serializable].
            object o = Cloner.New(t);
            Fill(o, t, v);
            return o;
        }
    }
}
