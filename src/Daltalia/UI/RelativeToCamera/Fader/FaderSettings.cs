/*
 * Holds two independent fade profiles, one for icons and one for text, each giving alpha bounds
 * and the distance band over which the fade runs. The overridden ApplyLerpToThisImpl blends both
 * profiles field by field between two settings objects, writing the result into this instance.
 */
using Daltalia.UI.RelativeToCamera.Fader;
using System;
using UnityEngine;

namespace Daltalia.UI.RelativeToCamera.Fader
{
    [Serializable]
    public class FaderSettings :CameraDependentSettingsBase<FaderSettings>
    {
        [Serializable]
        public class FadeSettings
        {
            public float minFadeValue;
            public float maxFadeValue;
            public float minDistance = 100;
            public float maxDistance = 250;

            /// <summary>
            /// Overwrites all four fields with values interpolated between from and to;
            /// normalizedTime is passed to Mathf.Lerp, which clamps it to 0..1.
            /// </summary>
            public void ApplyLerpToThis(FadeSettings from, FadeSettings to, float normalizedTime)
            {
                minDistance = Mathf.Lerp(from.minDistance, to.minDistance, normalizedTime);
                maxDistance = Mathf.Lerp(from.maxDistance, to.maxDistance, normalizedTime);
                minFadeValue = Mathf.Lerp(from.minFadeValue, to.minFadeValue, normalizedTime);
                maxFadeValue = Mathf.Lerp(from.maxFadeValue, to.maxFadeValue, normalizedTime);
            }
        }

        public FadeSettings icon;
        public FadeSettings text;

        /// <summary>
        /// Both icon and text must be non-null on this, from and to, or the call throws.
        /// </summary>
        protected override void ApplyLerpToThisImpl(FaderSettings from, FaderSettings to, float normalizedTime)
        {
            icon.ApplyLerpToThis(from.icon, to.icon, normalizedTime);
            text.ApplyLerpToThis(from.text, to.text, normalizedTime);
        }
    }
}
