/*
 * The parts a screenshot goes through: the encoder of the file formats, the watermarks drawn after the camera
 * renders, the camera position label drawn in OnGUI and the sound played once the screenshot is done.
 */
using UnityEngine;

namespace Daltalia.Screenshot
{
    public delegate byte[] OnEncodeDelegate(Texture2D tex, float quality);

    public enum ScreenshotPositionLabel
    {
        None,
        Quaternion,
        Angles
    }

    public interface TextureEncoder
    {
        byte[] EncodeTexture(string formatName, Texture2D tex, float quality);

        FormatInfo FindFormatByName(string formatName);
    }

    public interface WatermakrsPlacer
    {
        WatermarkSettings Settings { get; set; }

        void Init(Camera cam, int screenshotWidth, int screenshotHeight);

        void CameraPostRender(Camera cam);

        void Done();
    }

    public interface ScreenshotPositionLabeling
    {
        PositionLabelingSettings Settings { get; set; }

        void OnGUIHandler(Camera cam);
    }

    public interface AudioNotification
    {
        AudioNotificationSettings Settings { get; set; }

        void NotifyComplited();

        void Release();
    }
}
