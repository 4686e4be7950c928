/*
 * Draws watermark images as textured quads in pixel coordinates over the current render. It uses
 * only images whose language is empty or matches the current language's short name, compared
 * case-insensitively. Positions up to 1 are fractions of the screenshot size, and larger values
 * are pixels; an offset then shifts every quad. A one-time log notes when images exist but none
 * match the language.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Localization;

namespace Daltalia.Screenshot
{
	public class WatermarkHelper
    {
	    /// <summary>
	    /// Being static, this flag makes the note appear once per run, across all callers and
	    /// languages.
	    /// </summary>
	    private static bool warnedMissedWatermarksForLanguage;

	    public static void PlaceWaterMarks(Camera cam, WatermarkSettings settings, Localization.Localization localization, float screenshotWidth, float screenshotHeight, int screenshotOffsetX, int screenshotOffsetY)
        {
            if (settings.images == null) return;

            if (localization == null || localization.CurrentLanguage == null)
            {
                Debug.LogWarning("Can't place watermark. No localization or current language not set.");
                return;
            }

            GL.PushMatrix();
            GL.LoadPixelMatrix();
            var currentLanguageShortName = localization.CurrentLanguage.shortName.ToLower();
            int numFittedWatermarks = 0;

            foreach (WatermarkImageInfo info in settings.images)
            {
                // An empty language matches every language.
                if (info.language.Length > 0 && info.language.ToLower() != currentLanguageShortName)
                    continue;

                // The count is taken before the texture and enabled checks, so a matching entry
                // that is disabled or has no texture still suppresses the missing-language note.
                ++numFittedWatermarks;

                if (!info.texture || !info.enabled)
                    continue;

                settings.watermarkMaterial.mainTexture = info.texture;
                settings.watermarkMaterial.color = Color.white;
                settings.watermarkMaterial.SetPass(0);
                Vector2 pos;
                // With a width of 1920, x 0.5 gives 960, x 1 gives the full 1920, and x 20 stays
                // 20 pixels.
                pos.x = info.position.x > 1 ? info.position.x : info.position.x * screenshotWidth;
                pos.y = info.position.y > 1 ? info.position.y : info.position.y * screenshotHeight;
                pos.x += screenshotOffsetX;
                // Y is flipped at the vertices, so subtracting the offset here moves the quad up
                // in pixel space when the offset is positive.
                pos.y -= screenshotOffsetY;
                Vector2 textureSize = new Vector2(info.texture.width, info.texture.height);
                // draw the quad
                GL.Begin(GL.TRIANGLE_STRIP);
                GL.Color(Color.white);
                GL.TexCoord2(0, 0);
                GL.Vertex3(pos.x, screenshotHeight - (pos.y + textureSize.y), 0.0f);
                GL.TexCoord2(0, 1);
                GL.Vertex3(pos.x, screenshotHeight - pos.y, 0.0f);
                GL.TexCoord2(1, 0);
                GL.Vertex3(pos.x + textureSize.x, screenshotHeight - (pos.y + textureSize.y), 0.0f);
                GL.TexCoord2(1, 1);
                GL.Vertex3(pos.x + textureSize.x, screenshotHeight - pos.y, 0.0f);
                GL.End();
            }

            GL.PopMatrix();

            if (!warnedMissedWatermarksForLanguage && settings.images.Length > 0 && numFittedWatermarks == 0)
            {
                warnedMissedWatermarksForLanguage = true;
                Debug.Log(string.Format("Watermarks not present for current language ShortName [{0}]", currentLanguageShortName));
            }
        }
    }
}
