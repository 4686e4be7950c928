/*
 * Maps format names to encoder delegates that turn a Texture2D into file bytes. TextureEncoderImpl
 * registers JPEG and PNG when constructed. EncodeTexture looks up a format by its exact,
 * case-sensitive name and calls that format's delegate. Further formats can be added or removed at
 * runtime through the register methods.
 */
using JPEGConverter;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
 
namespace Daltalia.Screenshot
{
	public class FormatNames
    {
	    public const string Jpeg = "Jpeg";
        public const string Png = "PNG";
    }

	public class FormatInfo
    {
        /// <summary>
        /// The format name is the lookup key; the extension is stored without a leading dot, as in
        /// "jpg".
        /// </summary>
        public FormatInfo(string formatName, string defautFormatExt, OnEncodeDelegate encoder)
        {
            FormatName = formatName;
            DefautFormatExt = defautFormatExt;
            Encoder = encoder;
        }

        public readonly string DefautFormatExt;
        public readonly OnEncodeDelegate Encoder;
        public readonly string FormatName;
    }

	public class TextureEncoderImpl : TextureEncoder
    {
        private readonly List<FormatInfo> avaliableFormats = new List<FormatInfo>();

        public TextureEncoderImpl()
        {
            RegisterFormat(new FormatInfo(FormatNames.Jpeg, "jpg", JpegEncoder));
            RegisterFormat(new FormatInfo(FormatNames.Png, "png", PngEncoder));
        }

        public IEnumerable<FormatInfo> AvaliableFormats { get { return avaliableFormats; } }

        public byte[] EncodeTexture(string formatName, Texture2D tex, float quality)
        {
            var formatInfo = FindFormatByName(formatName);

            // An unknown name logs a warning and returns null instead of throwing, so callers must
            // check the result.
            if (formatInfo == null)
            {
                Debug.LogWarning(string.Format("Can't encode texture. Unrecognized format name [{0}]", formatName));
                return null;
            }

            return formatInfo.Encoder(tex, quality);
        }

        public FormatInfo FindFormatByName(string formatName)
        {
            // Returns the first match in registration order, so an earlier entry hides a later one
            // with the same name; returns null when nothing matches.
            return avaliableFormats.FirstOrDefault(entry => entry.FormatName == formatName);
        }

        public void RegisterFormat(FormatInfo formatInfo)
        {
            avaliableFormats.Add(formatInfo);
        }

        public void UnregisterFormat(FormatInfo formatInfo)
        {
            // FormatInfo does not override Equals here, so this removes only that same instance.
            avaliableFormats.Remove(formatInfo);
        }

        private static byte[] JpegEncoder(Texture2D tex, float quality)
        {
            var encoder = new JPGEncoder(tex, quality);

            // Blocks the calling thread, polling every 50 ms until the JPEG encoder reports that
            // it is done.
            while (!encoder.isDone)
                System.Threading.Thread.Sleep(50);

            return encoder.GetBytes();
        }

        private static byte[] PngEncoder(Texture2D tex, float quality)
        {
            return tex.EncodeToPNG();
        }
    }
}
