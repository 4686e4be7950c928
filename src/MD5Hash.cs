/*
 * Computes a file's MD5 digest as lowercase hex, reading the file through a stream; a missing file
 * makes File.OpenRead throw.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class MD5Hash
{
    public static string GetMD5Hash( string filePath )
    {
        string res = string.Empty;
        using (var md5 = MD5.Create())
        {
            using (var stream = File.OpenRead(filePath))
            {
                var hash = md5.ComputeHash(stream);
                StringBuilder builder = new StringBuilder();
                foreach (byte b in hash)
                {
                    // Two hex digits per byte, so the 16-byte digest becomes a 32-character
                    // string.
                    builder.Append(b.ToString("x2").ToLower());
                }
                res = builder.ToString();
            }
        }
        return res;
    }
}
