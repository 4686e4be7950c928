/*
 * Forwards the scene-path lookup for a GameObject to the UI helper of the same name.
 */
using UnityEngine;

namespace Daltalia.ScriptingLan
{
    public static class HelpersExtensions
    {
        public static string GetPathInScene(GameObject go)
        {
            return Daltalia.UI.HelpersExtensions.GetPathInScene(go);
        }
    }
}
