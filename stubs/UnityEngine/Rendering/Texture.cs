// Part of the stand-in for the Unity engine: textures keep their pixels (nothing is drawn); sprites keep their rect.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    public class Texture2D : Texture
    {
        int w, h;
        Color32[] pixels;   // bottom row first, as Unity numbers them

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipmap)
        {
            this.w = width;
            this.h = height;
            this.format = textureFormat;
            this.pixels = new Color32[width * height];
        }

        public TextureFormat format { get; private set; }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.pixels = (Color32[])pixels.Clone();
            return copy;
        }
        public override int width { get { return w; } }
        public override int height { get { return h; } }

        Color32 Store(Color c) { if (format == TextureFormat.RGB24) c.a = 1f; return c; }

        public void SetPixel(int x, int y, Color color)
        {
            // Coordinates outside the texture are dropped here. Unity clamps or repeats them,
            // depending on the texture's wrap mode.
            if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = Store(color);
        }

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        // Nothing is drawn, so what is read from the screen is blank: opaque black.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        public byte[] EncodeToPNG()
        {
            return Png.Encode(w, h, format == TextureFormat.RGB24 ? 3 : 4, (x, y) => pixels[(h - 1 - y) * w + x]);
        }

        // Takes a PNG (other data gives false and leaves the texture as it was).
        public bool LoadImage(byte[] data)
        {
            int iw, ih;
            bool alpha;
            Color32[] top = Png.Decode(data, out iw, out ih, out alpha);
            // JPEG data, which Unity's LoadImage also decodes, fails here and returns false.
            if (top == null) return false;
            w = iw;
            h = ih;
            format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            pixels = new Color32[w * h];
            for (int y = 0; y < h; y++) Array.Copy(top, (h - 1 - y) * w, pixels, y * w, w);
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) throw new ArgumentException("Sprite.Create: texture is null");
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.pixelsPerUnit = pixelsPerUnit;
            return s;
        }
    }
}
