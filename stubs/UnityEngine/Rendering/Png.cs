// Part of the stand-in for the Unity engine: a small PNG writer and reader (8-bit, not interlaced) for Texture2D.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] crcTable;

        // rows: top row first, each of width * channels bytes (channels 3 = RGB, 4 = RGBA).
        public static byte[] Encode(int width, int height, int channels, Func<int, int, Color32> pixel)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixel(x, y);
                        int i = 1 + x * channels;
                        row[i] = c.r; row[i + 1] = c.g; row[i + 2] = c.b;
                        if (channels == 4) row[i + 3] = c.a;
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(channels == 4 ? 6 : 2);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Gives the pixels top row first, or null when the data is not a PNG this reader handles.
        public static Color32[] Decode(byte[] data, out int width, out int height, out bool hasAlpha)
        {
            width = height = 0;
            hasAlpha = false;
            if (data == null || data.Length < 8) return null;
            for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return null;
            int colorType = -1;
            byte[] palette = null, alphas = null;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            try
            {
                while (pos + 8 <= data.Length)
                {
                    int length = ReadInt(data, pos);
                    string type = Encoding.ASCII.GetString(data, pos + 4, 4);
                    int start = pos + 8;
                    if (length < 0 || start + length > data.Length) return null;
                    if (type == "IHDR")
                    {
                        width = ReadInt(data, start);
                        height = ReadInt(data, start + 4);
                        colorType = data[start + 9];
                        // A PNG with a bit depth other than 8, or an interlaced one, gives null
                        // here, so LoadImage returns false for it. Unity's LoadImage decodes such
                        // files.
                        if (data[start + 8] != 8 || data[start + 12] != 0) return null;
                    }
                    else if (type == "PLTE") { palette = new byte[length]; Array.Copy(data, start, palette, 0, length); }
                    else if (type == "tRNS") { alphas = new byte[length]; Array.Copy(data, start, alphas, 0, length); }
                    else if (type == "IDAT") idat.Write(data, start, length);
                    else if (type == "IEND") break;
                    pos = start + length + 4;
                }
                int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
                if (channels == 0 || width <= 0 || height <= 0 || (colorType == 3 && palette == null)) return null;
                int stride = width * channels;
                byte[] pixels = new byte[stride * height];
                idat.Position = 0;
                using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
                {
                    byte[] prior = new byte[stride], row = new byte[stride];
                    for (int y = 0; y < height; y++)
                    {
                        int filter = z.ReadByte();
                        z.ReadExactly(row, 0, stride);
                        Unfilter(filter, row, prior, channels);
                        Array.Copy(row, 0, pixels, y * stride, stride);
                        byte[] t = prior; prior = row; row = t;
                    }
                }
                hasAlpha = colorType == 4 || colorType == 6 || alphas != null;
                Color32[] result = new Color32[width * height];
                for (int i = 0; i < result.Length; i++)
                {
                    int p = i * channels;
                    switch (colorType)
                    {
                        case 0: result[i] = new Color32(pixels[p], pixels[p], pixels[p], 255); break;
                        case 2: result[i] = new Color32(pixels[p], pixels[p + 1], pixels[p + 2], 255); break;
                        case 3:
                            int k = pixels[p];
                            result[i] = new Color32(palette[3 * k], palette[3 * k + 1], palette[3 * k + 2], alphas != null && k < alphas.Length ? alphas[k] : (byte)255);
                            break;
                        case 4: result[i] = new Color32(pixels[p], pixels[p], pixels[p], pixels[p + 1]); break;
                        default: result[i] = new Color32(pixels[p], pixels[p + 1], pixels[p + 2], pixels[p + 3]); break;
                    }
                }
                return result;
            }
            catch (Exception e) when (e is InvalidDataException || e is EndOfStreamException || e is IndexOutOfRangeException)
            {
                return null;
            }
        }

        static void Unfilter(int filter, byte[] row, byte[] prior, int bpp)
        {
            for (int i = 0; i < row.Length; i++)
            {
                int a = i >= bpp ? row[i - bpp] : 0, b = prior[i], c = i >= bpp ? prior[i - bpp] : 0;
                switch (filter)
                {
                    case 0: break;
                    case 1: row[i] = (byte)(row[i] + a); break;
                    case 2: row[i] = (byte)(row[i] + b); break;
                    case 3: row[i] = (byte)(row[i] + ((a + b) >> 1)); break;
                    case 4:
                        int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                        row[i] = (byte)(row[i] + (pa <= pb && pa <= pc ? a : pb <= pc ? b : c));
                        break;
                    default: throw new InvalidDataException("PNG filter " + filter);
                }
            }
        }

        static void WriteChunk(Stream s, string type, byte[] body)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(body, 0, body.Length);
            uint crc = Crc(Crc(0xffffffffu, head, 4, 4), body, 0, body.Length) ^ 0xffffffffu;
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte[] buf, int offset, int count)
        {
            if (crcTable == null)
            {
                uint[] t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                crcTable = t;
            }
            for (int i = offset; i < offset + count; i++) crc = crcTable[(crc ^ buf[i]) & 0xff] ^ (crc >> 8);
            return crc;
        }

        static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int ReadInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
    }
}
