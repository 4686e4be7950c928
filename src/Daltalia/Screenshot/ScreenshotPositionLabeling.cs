/*
 * Draws the camera's position and rotation as one text line in the bottom 50 pixels of the screen
 * from an OnGUI handler, as white text with a black outline. Rotation is shown either as
 * quaternion components or as Euler angles, depending on the settings, and None turns drawing off.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Screenshot
{
	[System.Serializable]
    public class PositionLabelingSettings 
    {
		public ScreenshotPositionLabel positionLabel;

		public GUIStyle labelStyle;
    }

	public class ScreenshotPositionLabelingImpl : ScreenshotPositionLabeling
    {

        private PositionLabelingSettings settings;

        private ScreenshotPositionLabelingImpl()
        {
            settings = new PositionLabelingSettings();
            settings.labelStyle = GUIStyle.none;
        }

        public PositionLabelingSettings Settings { get { return settings; } set { settings = value; } }

        public void OnGUIHandler(Camera cam)
        {
            if (settings.positionLabel == ScreenshotPositionLabel.None)
            {
                return;
            }

            // The style in the settings is changed in place: black for the four outline passes,
            // then white for the last pass, so it ends each call white.
            settings.labelStyle.normal.textColor = Color.black;

            Rect labelRect = new Rect(0, Screen.height - 50, Screen.width, 50);
            // Quaternion appends the x y z w components; any other value that is not None appends
            // Euler angles in degrees.
            string textToDraw = "Position: " + cam.transform.position.x + " "
                + cam.transform.position.y + " " + cam.transform.position.z + " "
                + (settings.positionLabel == ScreenshotPositionLabel.Quaternion ? "Rotation (Q): " + cam.transform.rotation.x + " " + cam.transform.rotation.y + " " + cam.transform.rotation.z + " " + cam.transform.rotation.w : "Rotation (A): " + cam.transform.eulerAngles.x + " " + cam.transform.eulerAngles.y + " " + cam.transform.eulerAngles.z);
            
            // Four draws at x−1, x+1, y−1 and y+1 form a one-pixel black outline, and the net
            // shifts bring the rect back to its origin before the white pass.
            labelRect.x --;
            GUI.Label(labelRect, textToDraw, settings.labelStyle);
            labelRect.x += 2 ;
            GUI.Label(labelRect, textToDraw, settings.labelStyle);
            labelRect.x --;
            labelRect.y--;
            GUI.Label(labelRect, textToDraw, settings.labelStyle);
            labelRect.y += 2;
            GUI.Label(labelRect, textToDraw, settings.labelStyle);
            settings.labelStyle.normal.textColor = Color.white;
            labelRect.y--;
            GUI.Label(labelRect, textToDraw, settings.labelStyle);
        }
    }
}
