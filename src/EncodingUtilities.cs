using System.IO;
using System.Text;

public static class EncodingUtilities
{
	// reads a path string: a 7-bit encoded length, then its UTF-8 bytes
	public static string getString(Stream stream)
	{
		return new BinaryReader(stream, Encoding.UTF8, true).ReadString();
	}
}
