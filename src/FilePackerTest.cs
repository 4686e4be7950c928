/// <summary>
/// File packer test.
/// </summary>
using UnityEngine;
using Daltalia.Launcher;

public class FilePackerTest: MonoBehaviour
{
	private string srcFile = "f:/project/svn/LauncherWeb/AssetBundles/sample/pc/data.bin";
	private string destFolder = "f:/project/svn/LauncherWeb/AssetBundles/sample/pc/test";
	
	/// <summary>
	/// Unpacks synchronously on the main thread at Start, then logs the seconds taken.
	/// </summary>
	void Start()
	{
		System.DateTime time = System.DateTime.Now;
		FilePacker.UnPackAll(srcFile, destFolder);
		Debug.Log( string.Format("Unpack OK time={0}", System.DateTime.Now.Subtract(time).TotalSeconds));
	}
}
