// Part of the stand-in for the Unity engine: prefabs for Resources.Load, in a plain JSON form of the stand-in's own
// ({"prefab": {"name", "active", "rect": {"anchorMin", "anchorMax", "pivot", "sizeDelta", "anchoredPosition"},
// "components": [full type names], "children": [...]}}). The prefab is an asset outside every scene: its components
// never wake; Instantiate makes the live copy.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// When the module loads, Load joins Resources.Loaders. It answers only for .json paths when a
    /// GameObject is acceptable, and returns null on malformed JSON or a missing prefab key. Build
    /// then creates each object with its rect values, missing components and children depth first,
    /// and sets active last.
    /// </summary>
    internal static class Prefab
    {
        [ModuleInitializer]
        internal static void Hook() { Resources.Loaders.Add(Load); }

        private static Object Load(string file, Type type)
        {
            if (!file.EndsWith(".json", StringComparison.OrdinalIgnoreCase) || !type.IsAssignableFrom(typeof(GameObject))) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    JsonElement prefab;
                    if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty("prefab", out prefab)) return null;
                    Engine.s_Deferring++;
                    try { return Build(prefab, null); }
                    finally { Engine.s_Deferring--; }
                }
            }
            catch (JsonException) { return null; }
        }

        private static GameObject Build(JsonElement e, Transform parent)
        {
            JsonElement v;
            GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", typeof(RectTransform), false);
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            RectTransform rt = (RectTransform)go.transform;
            if (e.TryGetProperty("rect", out v))
            {
                JsonElement p;
                if (v.TryGetProperty("anchorMin", out p)) rt.anchorMin = Vec(p);
                if (v.TryGetProperty("anchorMax", out p)) rt.anchorMax = Vec(p);
                if (v.TryGetProperty("pivot", out p)) rt.pivot = Vec(p);
                if (v.TryGetProperty("sizeDelta", out p)) rt.sizeDelta = Vec(p);
                if (v.TryGetProperty("anchoredPosition", out p)) rt.anchoredPosition = Vec(p);
            }
            if (e.TryGetProperty("components", out v))
                foreach (JsonElement c in v.EnumerateArray())
                {
                    Type t = Resources.FindType(c.GetString());
                    if (t == null) Debug.LogError("Prefab " + go.name + ": unknown component " + c.GetString());
                    else if (go.GetComponent(t) == null) go.AddComponent(t);
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform);
            if (e.TryGetProperty("active", out v)) go.m_ActiveSelf = v.GetBoolean();
            return go;
        }

        private static Vector2 Vec(JsonElement a) { return new Vector2(a[0].GetSingle(), a[1].GetSingle()); }
    }
}
