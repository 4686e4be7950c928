/*
 * Stores the size range and the camera-distance band that drive the scaler elements.
 * ApplyLerpToThisImpl blends both sizes and both distances between two settings objects into this
 * one, so a camera transition can move smoothly between profiles.
 */
using Daltalia.UI.RelativeToCamera.Scaler;
using System;
using UnityEngine;

namespace Daltalia.UI.RelativeToCamera.Scaler
{
	[Serializable]
	public class ScalerSettings : CameraDependentSettingsBase<ScalerSettings> {
		public Vector2 minSize;
		public Vector2 maxSize;
		
		public float minScaleDistance;
		public float maxScaleDistance;

		/// <summary>
		/// Interpolates x and y separately with Mathf.Lerp, so normalizedTime is clamped to 0..1.
		/// </summary>
		protected static Vector2 Lerp(Vector2 from, Vector2 to, float normalizedTime)
		{
			return new Vector2 (Mathf.Lerp(from.x, to.x, normalizedTime), Mathf.Lerp(from.y, to.y, normalizedTime));
		}

		protected override void ApplyLerpToThisImpl(ScalerSettings from, ScalerSettings to, float normalizedTime)
		{
            minSize = Lerp(from.minSize, to.minSize, normalizedTime);
            maxSize = Lerp(from.maxSize, to.maxSize, normalizedTime);
            minScaleDistance = Mathf.Lerp(from.minScaleDistance, to.minScaleDistance, normalizedTime);
            maxScaleDistance = Mathf.Lerp(from.maxScaleDistance, to.maxScaleDistance, normalizedTime);
		}
	}
}
