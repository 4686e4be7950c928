/*
 * Loads and saves objects as JSON files through the project's file and Json wrappers. LoadData
 * returns null when the file does not exist, and LoadOrCreate turns that null into a fresh
 * instance. SaveData creates the target directory if needed. SaveData logs any exception instead
 * of throwing, so callers do not learn that a write failed.
 */
using System;
using System.IO;
using Directory = Daltalia.IO.Directory;
using File = Daltalia.IO.File;

namespace Daltalia.Misc
{
public class JsonSerialization
{
	public JsonSerialization()
	{
	}

	public static T LoadData< T >( String fileName) where T : class
	{
		T data = null;
		// Only the missing-file case is handled here; any error from reading or deserializing
		// reaches the caller.
		if( File.Exists(fileName) )
		{
			String jsonString = File.ReadAllText( fileName );
			data = Json.Deserialize< T >( jsonString );
		}
        return data;
	}

	public static T LoadOrCreate< T >( String fileName ) where T : class, new()
	{
		var data = LoadData< T >( fileName );
		// A null from deserialization also falls back to a new default instance.
		if(data == null)
			data = new T();

		return data;
	}


	public static void SaveData< T >( T data, String fileName)
	{
		try
		{
			// The directory is created first because writing into a missing directory would fail.
			var dir_name = Path.GetDirectoryName(fileName);
			if(!Directory.Exists(dir_name))
				Directory.CreateDirectory(dir_name);

			var jsonString = Json.Serialize(data, true);
			File.WriteAllText( fileName, jsonString );
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogError( "Can't write " + fileName + ": " + e);
		}
	}
}
}
