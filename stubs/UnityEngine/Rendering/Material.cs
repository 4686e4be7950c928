// Part of the stand-in for the Unity engine: materials, shaders and renderers keep their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            lock (shaders)
            {
                Shader s;
                if (!shaders.TryGetValue(name, out s) || s == null)
                {
                    s = new Shader();
                    s.name = name;
                    shaders[name] = s;
                }
                return s;
            }
        }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; this.color = Color.white; }

        public Material(Material source)
        {
            this.name = source.name;
            this.shader = source.shader;
            this.color = source.color;
            this.mainTexture = source.mainTexture;
        }

        public Shader shader { get; set; }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }

        internal Renderer owner;   // the renderer that made this copy for itself

        public bool SetPass(int pass) { return true; }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];

        public bool enabled { get; set; } = true;

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // Like Unity, the first read gives this renderer its own copies of the materials it shares.
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++)
                {
                    if (shared[i] != null && shared[i].owner != this)
                    {
                        Material copy = new Material(shared[i]);
                        copy.name = shared[i].name + " (Instance)";
                        copy.owner = this;
                        shared[i] = copy;
                    }
                }
                return (Material[])shared.Clone();
            }
            set { sharedMaterials = value; }
        }

        // With no meshes, a renderer covers the unit cube of its transform.
        public Bounds bounds { get { return Physics.WorldBox(transform, Vector3.zero, Vector3.one); } }
    }

    public class MeshRenderer : Renderer
    {
    }
}
