// Part of the stand-in for the Unity engine: an AssetBundle here is a text file of the stand-in's own format, one entry
// a line: "scene: <scene path>" or "asset: <asset name>" (blank lines and lines starting with '#' are skipped). Its
// scenes load by name through SceneManager; an asset loads as a blank object of the type asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly List<string> scenes = new List<string>();
        readonly List<string> assets = new List<string>();
        readonly List<Object> loaded = new List<Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            byte[] data = null;
            try { data = File.ReadAllBytes(path); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException) { }
            if (data == null)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle bundle = FromBytes(data, path);
            if (bundle == null) Debug.LogError("Failed to read data for the AssetBundle '" + path + "'.");
            return bundle;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

        // Null when the data is not a bundle of this format.
        internal static AssetBundle FromBytes(byte[] data, string source)
        {
            if (data == null) return null;
            string text;
            try { text = new UTF8Encoding(false, true).GetString(data); }
            catch (ArgumentException) { return null; }
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(source ?? "");
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("scene:")) bundle.scenes.Add(line.Substring(6).Trim());
                else if (line.StartsWith("asset:")) bundle.assets.Add(line.Substring(6).Trim());
                else return null;
            }
            return bundle;
        }

        public string[] GetAllScenePaths() { return scenes.ToArray(); }
        public string[] GetAllAssetNames() { return assets.ToArray(); }

        // An asset is found by its full name or by its file name without extension, in any case.
        public bool Contains(string name) { return Find(name) != null; }

        string Find(string name)
        {
            return assets.Find(a => string.Equals(a, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(a), name, StringComparison.OrdinalIgnoreCase));
        }

        internal Object LoadAsset(string name, Type type)
        {
            string found = Find(name);
            if (found == null || type == null || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            string assetName = Path.GetFileNameWithoutExtension(found);
            Object asset;
            if (type == typeof(GameObject)) asset = new GameObject(assetName, typeof(Transform), false);
            else if (typeof(Component).IsAssignableFrom(type)) asset = new GameObject(assetName, typeof(Transform), false).AddComponent(type);
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = assetName;
            }
            loaded.Add(asset);
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }

        // The bundle is gone after this (it compares equal to null); with true, the assets loaded from it go too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in loaded)
                    DestroyImmediate(o is Component ? ((Component)o).gameObject : o);
            loaded.Clear();
            DestroyImmediate(this);
        }
    }
}
