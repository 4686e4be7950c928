/*
 * Loads the build's version description from an XML asset and caches it. Data lazily deserializes
 * the "version" resource on first access with a shared XmlSerializer. LoadFromBytesArray parses
 * the same XML from raw bytes and falls back to a default object.
 */
using UnityEngine;
using System.IO;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Security.Cryptography;

public class VersionDesc 
{
    /// <summary>
    /// UTF-8 without a byte order mark.
    /// </summary>
    public static readonly Encoding Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
    private static readonly XmlSerializer XmlSerializer = new XmlSerializer(typeof(DistributiveDesc));
    private static string xmlName = "version";
    /// <summary>
    /// Stays null while loading fails, so every access to Data retries the load.
    /// </summary>
    private static DistributiveDesc data = null;

    public class DistributiveDesc
    {
        public string version = "1.0.0";
        public string url = string.Empty;
        public string timeStamp;
    }

    public static DistributiveDesc Data
    {
        get
        {
            if (data == null)
            {
                data = LoadFromResources(xmlName);
            }

            return VersionDesc.data;
        }
    }

    /// <summary>
    /// Any failure, including a missing resource or one that is not a TextAsset, is logged and
    /// gives null.
    /// </summary>
    public static DistributiveDesc LoadFromResources(string _name)
    {
        try
        {
            TextAsset text = Resources.Load(_name) as TextAsset;
            MemoryStream memStream = new MemoryStream(text.bytes);
            // A null XmlResolver stops the reader from resolving external resources referenced by
            // the XML.
            object obj = XmlSerializer.Deserialize(XmlReader.Create(memStream, new XmlReaderSettings { XmlResolver = null }));
            memStream.Close();

            return obj as DistributiveDesc;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

        return null;
    }

	public static DistributiveDesc LoadFromBytesArray (byte[] bytes)
	{
		try
		{
			MemoryStream memStream = new MemoryStream(bytes);
			object obj = XmlSerializer.Deserialize(XmlReader.Create(memStream, new XmlReaderSettings { XmlResolver = null }));
			memStream.Close();

			return obj as DistributiveDesc;
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}

		// Unlike LoadFromResources, failure here returns defaults with version "1.0.0".
		return new DistributiveDesc();
	}
}
