/*
 * Holds per-capture watermark state. Init records the camera to watermark and the output size,
 * SetShift sets an offset, and CameraPostRender draws through WatermarkHelper only for that
 * camera. Done clears the camera, so later renders draw nothing. Localization is supplied by
 * injection.
 */
using UnityEngine;
using Daltalia.Localization;
using Daltalia.DependencyInjection;

namespace Daltalia.Screenshot
{
    [System.Serializable]
    public class WatermarkSettings
    {
        public WatermarkImageInfo[] images;

        public Material watermarkMaterial;
    }

    [System.Serializable]
    public class WatermarkImageInfo
    {
        public Texture2D texture;
        /// <summary>
        /// Empty means the image is used for any language.
        /// </summary>
        public string language = string.Empty;
        public bool enabled = true;
        /// <summary>
        /// Values up to 1 are fractions of the screenshot size; larger values are pixels.
        /// </summary>
        public Vector2 position = Vector2.zero;
    }

    public class WatermakrsPlaserImpl : WatermakrsPlacer
    {
	    [Inject]
        private readonly Localization.Localization localization;

        private Camera screenshotCamera;

        private int screenshotHeight;

        private int screenshotOffsetX;

        private int screenshotOffsetY;

        private int screenshotWidth;

        private WatermarkSettings settings = new WatermarkSettings();

        public WatermarkSettings Settings { get { return settings; } set { settings = value; } }

        public void CameraPostRender(Camera cam)
        {
            // Post-render may fire for any camera, so only the one given to Init is watermarked;
            // after Done, none match.
            if (cam != screenshotCamera) 
            {
                return;
            }

            if (settings == null) 
            {
                return;
            }

            WatermarkHelper.PlaceWaterMarks(cam, settings, localization, screenshotWidth, screenshotHeight, screenshotOffsetX, screenshotOffsetY);
        }

        public void Done()
        {
            screenshotCamera = null;
        }

        public void Init(Camera cam, int screenshotWidth, int screenshotHeight)
        {
            screenshotCamera = cam;
            screenshotOffsetX = 0;
            screenshotOffsetY = 0;
            this.screenshotWidth = screenshotWidth;
            this.screenshotHeight = screenshotHeight;
        }

        /// <summary>
        /// Uses the current display size for captures at screen resolution.
        /// </summary>
        public void Init(Camera camera)
        {
            screenshotCamera = camera;
            screenshotOffsetX = 0;
            screenshotOffsetY = 0;
            screenshotWidth = Screen.width;
            screenshotHeight = Screen.height;
        }

        public void SetShift(int offsetX, int offsetY)
        {
            // The values are negated here, then the helper adds x and subtracts y, so SetShift(10,
            // 10) moves the quads 10 px left and 10 px down in pixel space.
            screenshotOffsetX = -offsetX;
            screenshotOffsetY = -offsetY;
        }
    }
}
