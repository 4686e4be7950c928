/*
 * Components that hold a settings object on a GameObject; ElementsManagerBase finds them under the
 * camera and reads Settings through the non-generic base.
 */
using UnityEngine;
using Daltalia.Cameras;

namespace Daltalia.UI.RelativeToCamera
{
    public abstract class CameraDependentSettingsMonoBehaviorBase : MonoBehaviour
    {
        public CameraDependentSettings Settings { get { return GetSettings(); } }
        protected abstract CameraDependentSettings GetSettings();
    }

    public abstract class CameraDependentSettingsMonoBehavior<T> : CameraDependentSettingsMonoBehaviorBase where T : CameraDependentSettings
    {
        /// <summary>
        /// May be null if not assigned, and the manager then moves on to the next component.
        /// </summary>
        public T settings;
        protected override CameraDependentSettings GetSettings()
        {
            return settings;
        }
    }
}
