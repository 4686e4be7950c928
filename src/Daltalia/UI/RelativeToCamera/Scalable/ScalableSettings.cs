/*
 * Stores the scale range and the camera-distance band over which a scalable element is resized;
 * ApplyLerpToThisImpl blends all four values between two settings objects into this one, each with
 * Mathf.Lerp, which clamps normalizedTime to 0..1.
 */
using System;
using UnityEngine;

namespace Daltalia.UI.RelativeToCamera.Scalable
{
	[Serializable]
	public class ScalableSettings : CameraDependentSettingsBase<ScalableSettings> {
        public float minScale;
        public float maxScale;

        public float minScaleDistance;
        public float maxScaleDistance;

        protected override void ApplyLerpToThisImpl(ScalableSettings from, ScalableSettings to, float normalizedTime)
        {
            minScale = Mathf.Lerp(from.minScale, to.minScale, normalizedTime);
            maxScale = Mathf.Lerp(from.maxScale, to.maxScale, normalizedTime);
            minScaleDistance = Mathf.Lerp(from.minScaleDistance, to.minScaleDistance, normalizedTime);
            maxScaleDistance = Mathf.Lerp(from.maxScaleDistance, to.maxScaleDistance, normalizedTime);
        }
	}
}
