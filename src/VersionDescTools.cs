/*
 * Replaces the last dot-separated part of a version with 0, so "1.2.3" gives "1.2.0" and "5" gives
 * "0".
 */
using UnityEngine;

public class VersionDescTools
{
    public static string GetBundlesVersion(string version)
    {
        string[] parsedVersion = version.Split(new char[] { '.' });
        parsedVersion[parsedVersion.Length-1] = "0";
        string res = parsedVersion[0];
        for (int i = 1; i < parsedVersion.Length; ++i)
        {
            res += ("." + parsedVersion[i]);
        }

        return res;
    }
}
