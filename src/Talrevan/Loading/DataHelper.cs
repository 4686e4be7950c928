/*
 * Treats a content folder as present when the folder and its desc.xml both exist; file contents
 * and hashes are not checked.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using System.IO;

namespace Talrevan.Loading
{
    public static class DataHelper
    {
        public static bool CheckExistence(string savingPath)
        {
            if (Directory.Exists(savingPath) && File.Exists(savingPath + "/desc.xml"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
