/*
 * Turns a texture into JPEG bytes. The constructor prepares the quality-scaled quantization tables
 * and four canonical Huffman tables. Encode writes the headers and walks the image in 8x8 blocks,
 * and WriteBlock, WriteValue and WriteBits turn each block into bits. All output goes through one
 * MemoryStream and one bit buffer, so blocks must be written in order. Callers poll isDone, then
 * call GetBytes; null at that point means Encode threw.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace JPEGConverter
{
    /// <summary>
    /// Baseline JPEG (JFIF) encoder: YCbCr 4:4:4, the standard quantization tables scaled by quality (1..100) and the
    /// standard Huffman tables. The pixels are read at construction; the encoding runs on a worker thread until isDone.
    /// </summary>
    public class JPGEncoder
    {
        /// <summary>
        /// Maps position k of the zigzag scan to a row-major block index (row * 8 + column). It is
        /// used both for the AC scan and for writing the quantization tables.
        /// </summary>
        static readonly int[] ZigZag = {
            0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28,
            35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63 };

        static readonly int[] LuminanceQuantization = {
            16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
            18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99 };

        static readonly int[] ChrominanceQuantization = {
            17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99, 24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };

        // Code counts per length 1..16, then the symbols: DC luminance, DC chrominance, AC luminance, AC chrominance.
        static readonly byte[][] HuffmanCounts = {
            new byte[] { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 },
            new byte[] { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 },
            new byte[] { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d },
            new byte[] { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 } };

        /// <summary>
        /// Both DC tables code the sizes 0 to 11: with coefficients clamped to ±1023, a DC
        /// difference stays within ±2046, which needs at most 11 bits.
        /// </summary>
        static readonly byte[] DCSymbols = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };

        static readonly byte[][] HuffmanSymbols = {
            DCSymbols, DCSymbols,
            Symbols("01 02 03 00 04 11 05 12 21 31 41 06 13 51 61 07 22 71 14 32 81 91 a1 08 23 42 b1 c1 15 52 d1 f0 24 33 62 72 82 09 0a"),
            Symbols("00 01 02 03 11 04 05 21 31 06 12 41 51 07 61 71 13 22 32 81 08 14 42 91 a1 b1 c1 09 23 33 52 f0 15 62 72 d1 0a 16 24 34 e1 25 f1") };

        /// <summary>
        /// Cosines[x, u] is the 1-D DCT basis with its scale folded in: sqrt(1/8) for u = 0 and 1/2
        /// otherwise.
        /// </summary>
        static readonly float[,] Cosines = new float[8, 8];

        readonly int width;
        readonly int height;
        readonly Color32[] pixels;
        readonly int[][] quantization = new int[2][];
        readonly BitString[][] huffman = new BitString[4][];
        readonly MemoryStream stream = new MemoryStream();
        byte[] bytes;
        int bitBuffer;
        int bitCount;
        /// <summary>
        /// Volatile and written after bytes, so a thread that reads true also sees bytes assigned.
        /// </summary>
        volatile bool done;

        static JPGEncoder()
        {
            for (int x = 0; x < 8; x++)
                for (int u = 0; u < 8; u++)
                    Cosines[x, u] = (float)((u == 0 ? Math.Sqrt(0.125) : 0.5) * Math.Cos((2 * x + 1) * u * Math.PI / 16));
        }

        public JPGEncoder(Texture2D texture, float quality)
        {
            width = texture.width;
            height = texture.height;
            pixels = texture.GetPixels32();

            // Example: quality 90 gives scale 200 − 180 = 20, so a base entry of 16 becomes (16 ×
            // 20 + 50) / 100 = 3. Quality 50 gives scale 100 and leaves the base tables unchanged.
            // Quality 10 gives scale 500, and 16 becomes 80.
            int q = Mathf.Clamp(Mathf.RoundToInt(quality), 1, 100);
            int scale = q < 50 ? 5000 / q : 200 - q * 2;
            // The +50 rounds the division. Clamping to 1..255 keeps each entry a nonzero divisor
            // that fits the 8-bit precision declared in WriteHeaders. At quality 100 the scale is
            // 0, so every entry is 1.
            quantization[0] = Array.ConvertAll(LuminanceQuantization, v => Mathf.Clamp((v * scale + 50) / 100, 1, 255));
            quantization[1] = Array.ConvertAll(ChrominanceQuantization, v => Mathf.Clamp((v * scale + 50) / 100, 1, 255));

            for (int i = 0; i < 4; i++)
                huffman[i] = BuildCodes(HuffmanCounts[i], HuffmanSymbols[i]);

            new Thread(Encode) { IsBackground = true, Name = "JPGEncoder" }.Start();
        }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// The whole JFIF file once isDone, else null.
        /// </summary>
        public byte[] GetBytes()
        {
            return done ? bytes : null;
        }

        static byte[] Symbols(string tail)
        {
            // AC tables: the listed head, then every (run, size) pair with size 1..10 not yet listed, in the standard order.
            var list = new System.Collections.Generic.List<byte>(Array.ConvertAll(tail.Split(' '), s => Convert.ToByte(s, 16)));
            for (int run = 0; run < 16; run++)
                for (int size = 1; size <= 10; size++)
                    if (!list.Contains((byte)(run << 4 | size)))
                        list.Add((byte)(run << 4 | size));
            return list.ToArray();
        }

        /// <summary>
        /// Canonical codes: codes of one length are consecutive, and each step to the next length
        /// doubles the next free code. With the DC luminance counts, length 1 gets no code and
        /// length 2 gives symbol 0 the code 00. Length 3 gives symbols 1 to 5 the codes 010 to 110,
        /// and length 4 starts at 1110.
        /// </summary>
        static BitString[] BuildCodes(byte[] counts, byte[] symbols)
        {
            var codes = new BitString[256];
            int code = 0;
            int k = 0;
            for (int length = 1; length <= 16; length++, code <<= 1)
                for (int i = 0; i < counts[length - 1]; i++, code++)
                    codes[symbols[k++]] = new BitString { len = length, val = code };
            return codes;
        }

        void Encode()
        {
            try
            {
                WriteHeaders();
                var blocks = new float[3][] { new float[64], new float[64], new float[64] };
                // Each component's DC is coded as the difference from its own previous block,
                // starting from 0.
                var previousDC = new int[3];
                // Blocks run left to right, then top to bottom, each written as Y, Cb, Cr. A width
                // of 20 gives blocks at 0, 8 and 16, and the last one repeats column 19 into its
                // padding.
                for (int top = 0; top < height; top += 8)
                {
                    for (int left = 0; left < width; left += 8)
                    {
                        for (int i = 0; i < 64; i++)
                        {
                            // Texture rows run bottom-up; the image runs top-down. Edges repeat into the padding.
                            int x = Math.Min(left + (i & 7), width - 1);
                            // Example with height 10: image row 0 reads texture row 9. In the
                            // block at top 8, block rows 1 to 7 are clamped to image row 9 and all
                            // read texture row 0.
                            int y = height - 1 - Math.Min(top + (i >> 3), height - 1);
                            Color32 c = pixels[y * width + x];
                            // Y is shifted by −128 to centre it on zero. The Cb and Cr formulas
                            // leave out the +128 offset that the same shift would remove, so they
                            // come out centred already.
                            blocks[0][i] = 0.299f * c.r + 0.587f * c.g + 0.114f * c.b - 128f;
                            blocks[1][i] = -0.16874f * c.r - 0.33126f * c.g + 0.5f * c.b;
                            blocks[2][i] = 0.5f * c.r - 0.41869f * c.g - 0.08131f * c.b;
                        }

                        for (int component = 0; component < 3; component++)
                        {
                            int table = component == 0 ? 0 : 1;
                            previousDC[component] = WriteBlock(blocks[component], quantization[table], previousDC[component], huffman[table], huffman[table + 2]);
                        }
                    }
                }

                // Pads the last byte with ones, then the end of the image.
                WriteBits(new BitString { len = 7, val = 0x7f });
                WriteMarker(0xD9);
                bytes = stream.ToArray();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                // Set on success and on failure alike, so pollers stop waiting; after an
                // exception, bytes stays null.
                done = true;
            }
        }

        int WriteBlock(float[] block, int[] table, int previousDC, BitString[] dc, BitString[] ac)
        {
            // The 2-D DCT as a pass over the rows, then one over the columns.
            var rows = new float[64];
            for (int y = 0; y < 8; y++)
                for (int u = 0; u < 8; u++)
                    for (int x = 0; x < 8; x++)
                        rows[y * 8 + u] += block[y * 8 + x] * Cosines[x, u];

            var coefficients = new int[64];
            for (int v = 0; v < 8; v++)
            {
                for (int u = 0; u < 8; u++)
                {
                    float sum = 0f;
                    for (int y = 0; y < 8; y++)
                        sum += rows[y * 8 + u] * Cosines[y, v];
                    // Dividing and rounding is the quantization. Example: a flat block of level 10
                    // sums to 8 × 10 = 80 at (0, 0) and zero elsewhere, and with an entry of 16
                    // that becomes 5. The ±1023 clamp keeps AC values within the 10-bit sizes the
                    // AC tables code.
                    coefficients[v * 8 + u] = Math.Clamp((int)Math.Round(sum / table[v * 8 + u]), -1023, 1023);
                }
            }

            // Example: a DC of 5 after a previous DC of 8 gives a diff of −3, written as the
            // size-2 code and then the bits 00.
            int diff = coefficients[0] - previousDC;
            WriteValue(dc, 0, diff);

            int zeros = 0;
            for (int k = 1; k < 64; k++)
            {
                int value = coefficients[ZigZag[k]];
                if (value == 0)
                {
                    zeros++;
                    continue;
                }
                // Runs longer than 15 cannot be coded directly. Each ZRL code (0xF0) stands for 16
                // zeros, so 20 zeros before a value become one ZRL and then run 4.
                for (; zeros > 15; zeros -= 16)
                    WriteBits(ac[0xF0]);
                WriteValue(ac, zeros, value);
                zeros = 0;
            }
            // Trailing zeros become one end-of-block code (0x00); when coefficient 63 is nonzero,
            // the block ends with no code.
            if (zeros > 0)
                WriteBits(ac[0x00]);

            return coefficients[0];
        }

        // The Huffman code of (run, size), then size bits of the value (negative values as value - 1 in size bits).
        void WriteValue(BitString[] codes, int run, int value)
        {
            int magnitude = Math.Abs(value);
            int size = 0;
            while (magnitude >> size != 0)
                size++;
            // The symbol holds run in the high nibble and size in the low one; DC passes run 0, so
            // its symbol is just the size.
            WriteBits(codes[run << 4 | size]);
            if (size > 0)
                WriteBits(new BitString { len = size, val = value < 0 ? value - 1 + (1 << size) : value });
        }

        void WriteBits(BitString bits)
        {
            for (int i = bits.len - 1; i >= 0; i--)
            {
                bitBuffer = bitBuffer << 1 | (bits.val >> i & 1);
                if (++bitCount < 8)
                    continue;

                stream.WriteByte((byte)bitBuffer);
                // A 0xFF data byte is followed by 0, so a decoder does not take it as the start of
                // a marker.
                if (bitBuffer == 0xFF)
                    stream.WriteByte(0);
                bitBuffer = 0;
                bitCount = 0;
            }
        }

        void WriteMarker(int marker)
        {
            stream.WriteByte(0xFF);
            stream.WriteByte((byte)marker);
        }

        void WriteSegment(int marker, params byte[] data)
        {
            WriteMarker(marker);
            // A big-endian length that counts its own two bytes but not the marker: the 14 JFIF
            // bytes give 16.
            stream.WriteByte((byte)((data.Length + 2) >> 8));
            stream.WriteByte((byte)(data.Length + 2));
            stream.Write(data, 0, data.Length);
        }

        void WriteHeaders()
        {
            WriteMarker(0xD8);
            WriteSegment(0xE0, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0);

            for (int t = 0; t < 2; t++)
            {
                var data = new byte[65];
                data[0] = (byte)t;
                for (int k = 0; k < 64; k++)
                    data[k + 1] = (byte)quantization[t][ZigZag[k]];
                WriteSegment(0xDB, data);
            }

            // Baseline start of frame: 8-bit samples, big-endian height and width, and 3
            // components. Each component has an id from 1 to 3, sampling 0x11 (no subsampling),
            // and quantization table 0 for Y or 1 for Cb and Cr.
            WriteSegment(0xC0, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3,
                1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1);

            for (int i = 0; i < 4; i++)
            {
                var data = new byte[17 + HuffmanSymbols[i].Length];
                // The class goes in the high nibble (0 for DC, 1 for AC) and the id in the low
                // one: i = 0 to 3 gives 0x00, 0x01, 0x10 and 0x11.
                data[0] = (byte)((i >> 1) << 4 | (i & 1));
                Array.Copy(HuffmanCounts[i], 0, data, 1, 16);
                Array.Copy(HuffmanSymbols[i], 0, data, 17, HuffmanSymbols[i].Length);
                WriteSegment(0xC4, data);
            }

            // Start of scan: the 3 components, with DC/AC table ids 0/0 for Y and 1/1 for Cb and
            // Cr, then spectral range 0 to 63 and no successive approximation.
            WriteSegment(0xDA, 3, 1, 0x00, 2, 0x11, 3, 0x11, 0, 63, 0);
        }
    }
}
