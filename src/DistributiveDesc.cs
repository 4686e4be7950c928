/*
 * Reads and writes an XML manifest that lists files by name and MD5 string, using one shared
 * XmlSerializer. Load and LoadFromString parse with DTDs prohibited and no resolver. Save creates
 * the parent directory if needed and writes indented UTF-8.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Collections.Generic;
using Daltalia.IO;

public class DistributiveDesc
{
    /// <summary>
    /// UTF8Encoding(false) writes no byte order mark at the start of saved manifests.
    /// </summary>
    public static readonly System.Text.Encoding Encoding = new System.Text.UTF8Encoding(false);
    private static readonly XmlSerializer XmlSerializer = new XmlSerializer(typeof(DistributiveDesc));
    private static readonly XmlReaderSettings ReaderSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

    /// <summary>
    /// One entry per file; XmlSerializer takes the element names from the type and field names, so
    /// renaming them changes the file format.
    /// </summary>
    public List<FileDesc> Data = new List<FileDesc>();

    public class FileDesc
    {
        public string name = string.Empty;
        public string md5 = string.Empty;
    }

    public static DistributiveDesc Load(string path)
    {
        // A missing file gives null instead of an exception, so callers must check the result.
        if (!Daltalia.IO.File.Exists(path))
            return null;

        var stream = Daltalia.IO.File.FileStream(path, FileMode.Open, FileAccess.Read);
        object obj;
        try
        {
            using (var reader = XmlReader.Create(stream, ReaderSettings))
                obj = XmlSerializer.Deserialize(reader);
        }
        finally
        {
            stream.Close();
        }

        return obj as DistributiveDesc;
    }

    public static DistributiveDesc LoadFromString( string s )
    {
        using ( var sr = new StringReader(s) )
        {
            var obj = XmlSerializer.Deserialize(XmlReader.Create(sr, ReaderSettings));

            return obj as DistributiveDesc;
        }
    }

    public void Save(string path)
    {
        if (!Daltalia.IO.Directory.Exists(Daltalia.IO.Path.GetDirectoryName(path)))
            Daltalia.IO.Directory.CreateDirectory(Daltalia.IO.Path.GetDirectoryName(path));

        // FileMode.Create replaces any manifest already at path.
        var stream = Daltalia.IO.File.FileStream(path, FileMode.Create, FileAccess.Write);

        var writer = new XmlTextWriter(stream, Encoding);
        writer.Formatting = Formatting.Indented;
        
        XmlSerializer.Serialize(writer, this);

        stream.Close();  
    }
}
