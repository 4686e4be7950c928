/*
 * Converts a local absolute path into a file URI string, escaping characters such as spaces.
 */
using System;
namespace Talrevan
{
	public static class PathHelper {

		public static string GetFileURL(string path)
		{
			return new Uri(path).AbsoluteUri;
		}	
	}

}
