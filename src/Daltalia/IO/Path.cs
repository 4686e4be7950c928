/*
 * Maps placeholder-prefixed paths such as "($persistent)/saves" to real folders and back, and
 * mirrors System.IO.Path with those conversions applied. ConvertPath expands a leading token into
 * its folder and turns backslashes into forward slashes. RevertConvertPath does the opposite by
 * finding the longest folder that prefixes a path. Both use a token-to-folder table that is built
 * lazily from Environment special folders and UnityEngine.Application paths. Wrappers such as
 * Combine and GetDirectoryName expand their input, call System.IO.Path, then revert, so their
 * results come back in token form whenever a folder matches.
 */
using System.IO;
using System.Collections.Generic;
using System;

namespace Daltalia.IO
{
    public static class Path
    {
        /// <summary>
        /// These five are const rather than static readonly so they can appear in other constant
        /// expressions, such as a location built from BuildDataPath plus a subfolder.
        /// </summary>
        public const string CachePath = "($cache)";
        public const string PersistentPath = "($persistent)";
        public const string BuildDataPath = "($builddata)";
        public const string StaticPath = "($static)";     
        public const string StreamingAssetsPath = "($streamingassets)";

        /// <summary>
        /// Every token ends with ")" and contains no other ")", so no token is a prefix of another,
        /// and the first match ConvertPath finds is the only one.
        /// </summary>
        public static readonly string DesktopPath = "($desktop)";
        public static readonly string ProgramsPath = "($programs)";
        public static readonly string PersonalPath = "($personal)";
        public static readonly string MyDocumentsPath = "($mydocuments)";
        public static readonly string FavoritesPath = "($favorites)";
        public static readonly string StartupPath = "($startup)";
        public static readonly string RecentPath = "($recent)";
        public static readonly string SendtoPath = "($sendto)";
        public static readonly string StartMenuPath = "($startmenu)";
        public static readonly string MyMusicPath = "($mymusic)";
        public static readonly string DesktopDirectoryPath = "($desktopdirectory)";
        public static readonly string MyComputerPath = "($mycomputer)";
        public static readonly string TemplatesPath = "($templates)";
        public static readonly string ApplicationDataPath = "($applicationdata)";
        public static readonly string LocalApplicationDataPath = "($localapplicationdata)";
        public static readonly string InternetCachePath = "($internetcache)";
        public static readonly string CookiesPath = "($cookies)";
        public static readonly string HistoryPath = "($history)";
        public static readonly string CommonApplicationDataPath = "($commonapplicationdata)";
        public static readonly string SystemPath = "($system)";
        public static readonly string ProgramFilesPath = "($programfiles)";
        public static readonly string MyPicturesPath = "($mypictures)";
        public static readonly string CommonProgramFilesPath = "($commonprogramfiles)";
        public static readonly string UnityAppDataPath = "($unityappdatapath)";
        public static readonly string TempPathFolder = "($temppath)";

        /// <summary>
        /// Maps each token to its folder and stays null until InitPathTable first runs. Some tokens
        /// share a folder, such as PersonalPath and MyDocumentsPath, or CachePath and
        /// TempPathFolder.
        /// </summary>
        private static Dictionary<string, string> pathsTable ;

        public static char AltDirectorySeparatorChar
        {
            get { return System.IO.Path.AltDirectorySeparatorChar; }
        }

        public static char DirectorySeparatorChar
        {
            get { return System.IO.Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Fixed at '/' on every platform, unlike the other separator properties, which forward to
        /// System.IO.Path.
        /// </summary>
        public static char PathSeparator
        {
            get { return '/'; } 
        }

        public static char VolumeSeparatorChar
        {
            get { return System.IO.Path.VolumeSeparatorChar; }
        }

        public static string ChangeExtension(string path, string extension)
        {
            return ConvertSeparators(System.IO.Path.ChangeExtension(path, extension));
        }

        /// <summary>
        /// Both parts are expanded before combining, so System.IO.Path.Combine sees real folders
        /// rather than tokens, and the result is reverted afterwards. When the cache folder uses
        /// forward slashes, Combine("($cache)", "img/a.png") expands to that folder plus
        /// "/img/a.png" and comes back as "($cache)/img/a.png". A rooted path2 replaces path1, as
        /// it does in System.IO.Path.Combine.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            string sPath1 = ConvertPath(path1);
            string sPath2 = ConvertPath((path2));
            string result = System.IO.Path.Combine(sPath1, sPath2);
            string revert_result = RevertConvertPath(result);
            return revert_result;
        }

        /// <summary>
        /// Returns null when System.IO does, as for a root path, and otherwise the parent in token
        /// form.
        /// </summary>
        public static string GetDirectoryName(string path)
        {            
            string directory = System.IO.Path.GetDirectoryName(ConvertPath(path));
            return directory == null ? null : RevertConvertPath(directory);
        }

        public static string GetExtension(string path)
        {
            return System.IO.Path.GetExtension(path);
        }

        /// <summary>
        /// Returns only the last segment, so no revert is needed.
        /// </summary>
        public static string GetFileName(string path)
        {
            return System.IO.Path.GetFileName(ConvertPath(path));
        }

        public static string GetFileNameWithoutExtension(string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(ConvertPath(path));
        }

        /// <summary>
        /// Converts separators only, so the result is an absolute real path and never in token
        /// form.
        /// </summary>
        public static string GetFullPath(string path)
        {
            return ConvertSeparators(System.IO.Path.GetFullPath(ConvertPath(path)));
        }

        public static char[] GetInvalidFileNameChars()
        {
            return System.IO.Path.GetInvalidFileNameChars();
        }

        public static char[] GetInvalidPathChars()
        {
            return System.IO.Path.GetInvalidPathChars();
        }

        public static string GetPathRoot(string path)
        {
            return ConvertSeparators(System.IO.Path.GetPathRoot(ConvertPath(path)));
        }

        public static string GetRandomFileName()
        {
            return ConvertSeparators(System.IO.Path.GetRandomFileName());
        }

        public static string GetTempFileName()
        {
            return ConvertSeparators(System.IO.Path.GetTempFileName());
        }

        public static string GetTempPath()
        {
            return ConvertSeparators(System.IO.Path.GetTempPath());
        }

        public static bool HasExtension(string path)
        {
            return System.IO.Path.HasExtension(path);
        }

        public static bool IsPathRooted(string path)
        {
            return System.IO.Path.IsPathRooted(ConvertPath(path));
        }

        static string ConvertSeparators(string path)
        {
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// A path without a leading "($" only has its backslashes turned into forward slashes, and
        /// an empty path comes back empty. Otherwise the token is replaced by its folder and the
        /// rest is kept: "($persistent)/saves/a.json" becomes the persistent data folder plus
        /// "/saves/a.json". A "($" prefix that matches no token throws FileNotFoundException.
        /// </summary>
        public static string ConvertPath(string path)
        {
            if(string.IsNullOrEmpty(path) || !path.StartsWith("($"))
                return ConvertSeparators(path);

            InitPathTable();

            foreach (KeyValuePair<string, string> entry in pathsTable)
            {
                if (path.StartsWith(entry.Key))
                    return ConvertSeparators(entry.Value + path.Substring(entry.Key.Length, path.Length - entry.Key.Length));
            }

            throw new FileNotFoundException("Can't convert path " + path);
        }

        /// <summary>
        /// Picks the longest folder that prefixes path, so a path under the persistent folder's
        /// "BuildData" subfolder reverts to "($builddata)/..." rather than
        /// "($persistent)/BuildData/...". Empty folder strings, which GetFolderPath can return for
        /// folders a platform lacks, never win, because the match length must exceed 0. When two
        /// tokens share the same folder, the one the enumeration meets first wins. A path that
        /// matches no folder only gets forward slashes.
        /// </summary>
        public static string RevertConvertPath(string path)
        {
            InitPathTable();
            int maxLongestMatch = 0;
            string result = string.Empty;
            
            foreach (KeyValuePair<string, string> entry in pathsTable)
            {
                if(path.StartsWith(entry.Value) && entry.Value.Length > maxLongestMatch)
                {
                    maxLongestMatch = entry.Value.Length;
                    result = entry.Key;
                }

            }

            if(maxLongestMatch > 0)
                return result + path.Substring(maxLongestMatch, path.Length - maxLongestMatch).Replace('\\','/');

            return ConvertSeparators(path);
        }

        /// <summary>
        /// Converts the array in place and returns that same array.
        /// </summary>
        public static string[] RevertConvertPath(string[] paths)
        {
            for (int i = 0; i < paths.Length; ++i)
            {
                paths[i] = RevertConvertPath(paths[i]);
            }
            
            return paths;
        }

        static void InitPathTable()
        {
            if (pathsTable != null)
                return;

            pathsTable = new Dictionary<string, string>
                                         {
                                             {DesktopPath, Environment.GetFolderPath(Environment.SpecialFolder.Desktop)},
                                             {ProgramsPath, Environment.GetFolderPath(Environment.SpecialFolder.Programs)},
                                             {PersonalPath, Environment.GetFolderPath(Environment.SpecialFolder.Personal)},
                                             {MyDocumentsPath, Environment.GetFolderPath(Environment.SpecialFolder.Personal)},
                                             {FavoritesPath, Environment.GetFolderPath(Environment.SpecialFolder.Favorites)},
                                             {StartupPath, Environment.GetFolderPath(Environment.SpecialFolder.Startup)},
                                             {RecentPath, Environment.GetFolderPath(Environment.SpecialFolder.Recent)},
                                             {SendtoPath, Environment.GetFolderPath(Environment.SpecialFolder.SendTo)},
                                             {StartMenuPath, Environment.GetFolderPath(Environment.SpecialFolder.StartMenu)},
                                             {MyMusicPath, Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)},
                                             {MyComputerPath, Environment.GetFolderPath(Environment.SpecialFolder.MyComputer)},
                                             {DesktopDirectoryPath, Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)},
                                             {TemplatesPath, Environment.GetFolderPath(Environment.SpecialFolder.Templates)},
                                             {ApplicationDataPath, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)},
                                             {
                                                 LocalApplicationDataPath,
                                                 Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                                                 },
                                             {InternetCachePath, Environment.GetFolderPath(Environment.SpecialFolder.InternetCache)},
                                             {CookiesPath, Environment.GetFolderPath(Environment.SpecialFolder.Cookies)},
                                             {HistoryPath, Environment.GetFolderPath(Environment.SpecialFolder.History)},
                                             {
                                                 CommonApplicationDataPath,
                                                 Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                                                 },
                                             {SystemPath, Environment.GetFolderPath(Environment.SpecialFolder.System)},
                                             {ProgramFilesPath, Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)},
                                             {MyPicturesPath, Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)},
                                             {
                                                 CommonProgramFilesPath,
                                                 Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)
                                                 },
                                             {UnityAppDataPath, UnityEngine.Application.dataPath},                        
                                             {PersistentPath, UnityEngine.Application.persistentDataPath},
                                             {BuildDataPath, UnityEngine.Application.persistentDataPath + "/BuildData"},
                                             {CachePath, UnityEngine.Application.temporaryCachePath},
                                             {StaticPath, "jar:file://"+UnityEngine.Application.dataPath+"!/assets"},
                                             {StreamingAssetsPath, "jar:file://"+UnityEngine.Application.dataPath+"!/assets"},
                                             {TempPathFolder, UnityEngine.Application.temporaryCachePath},
                                         };
        }

    }
}
