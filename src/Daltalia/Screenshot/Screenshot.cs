/*
 * Takes one screenshot of the main camera. The processor tells its listeners first (they hide what must not be
 * captured), lets the watermarks and the position label draw over the next rendered frame, reads the screen into
 * ExternalTexture (or a new screen-sized texture) at the end of that frame and hands it on. Then the sound plays,
 * the saver encodes the texture in the format of DevSettings and writes it into DevSettings.localFolder, and
 * OnComplited tells whether it was saved.
 */
using System;
using System.Collections;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.IO;

namespace Daltalia.Screenshot
{
    public struct ScreenshotDevSettings
    {
        public string localFolder;
        public string formatName;
        public float quality;
    }

    public interface Screenshot
    {
        event Action<Screenshot, bool> OnComplited;

        ScreenshotProcessor Processor { get; }

        ScreenshotSaver Saver { get; }

        ScreenshotDevSettings DevSettings { get; set; }

        void TakeScreenshot();

        void Release();
    }

    public interface ScreenshotProcessor
    {
        event Action<ScreenshotProcessor, Camera> OnBeforeTakeScreenshot;

        event Action<ScreenshotProcessor, Texture2D> OnAfterScreenshotTaken;

        Texture2D ExternalTexture { set; }

        void TakeScreenshot(Camera cam, Action<Texture2D> taken);

        void Release();
    }

    public interface ScreenshotSaver
    {
        event Action<ScreenshotSaver, string, bool> OnSaved;

        bool Save(Texture2D tex, ScreenshotDevSettings settings);
    }

    public class ScreenshotImpl : Screenshot
    {
        [Inject]
        private readonly ScreenshotProcessor processor;

        [Inject]
        private readonly ScreenshotSaver saver;

        [Inject]
        private readonly AudioNotification audioNotification;

        private ScreenshotDevSettings devSettings = new ScreenshotDevSettings { localFolder = "($persistent)/Screenshots/", formatName = FormatNames.Jpeg, quality = 90 };

        public event Action<Screenshot, bool> OnComplited;

        public ScreenshotProcessor Processor { get { return processor; } }

        public ScreenshotSaver Saver { get { return saver; } }

        public ScreenshotDevSettings DevSettings { get { return devSettings; } set { devSettings = value; } }

        public void TakeScreenshot()
        {
            Camera cam = Camera.main;
            if (cam == null)
            {
                Debug.LogWarning("Can't take screenshot. No main camera.");
                if (OnComplited != null)
                    OnComplited(this, false);
                return;
            }

            processor.TakeScreenshot(cam, OnScreenshotTaken);
        }

        public void Release()
        {
            processor.Release();
        }

        private void OnScreenshotTaken(Texture2D tex)
        {
            // The sound of the previous screenshot is let play until this one.
            audioNotification.Release();
            audioNotification.NotifyComplited();

            bool saved = saver.Save(tex, devSettings);
            if (OnComplited != null)
                OnComplited(this, saved);
        }
    }

    public class ScreenshotProcessorImpl : ScreenshotProcessor
    {
        [Inject]
        private readonly WatermakrsPlacer watermakrsPlacer;

        [Inject]
        private readonly ScreenshotPositionLabeling positionLabeling;

        private Texture2D externalTexture;

        private ScreenshotCameraHook hook;

        public event Action<ScreenshotProcessor, Camera> OnBeforeTakeScreenshot;

        public event Action<ScreenshotProcessor, Texture2D> OnAfterScreenshotTaken;

        public Texture2D ExternalTexture { set { externalTexture = value; } }

        public void TakeScreenshot(Camera cam, Action<Texture2D> taken)
        {
            if (OnBeforeTakeScreenshot != null)
                OnBeforeTakeScreenshot(this, cam);

            hook = cam.gameObject.AddComponent<ScreenshotCameraHook>();
            hook.StartCoroutine(Capture(cam, taken));
        }

        public void Release()
        {
            UnityEngine.Object.Destroy(hook);
            hook = null;
        }

        private IEnumerator Capture(Camera cam, Action<Texture2D> taken)
        {
            Texture2D tex = externalTexture != null ? externalTexture : new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

            // The frame after the listeners have hidden what must not be captured is the one read.
            yield return null;
            watermakrsPlacer.Init(cam, tex.width, tex.height);
            hook.PostRender = watermakrsPlacer.CameraPostRender;
            hook.GUIHandler = positionLabeling.OnGUIHandler;

            yield return new WaitForEndOfFrame();
            tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
            tex.Apply();
            watermakrsPlacer.Done();
            Release();

            if (OnAfterScreenshotTaken != null)
                OnAfterScreenshotTaken(this, tex);
            taken(tex);
        }
    }

    public class ScreenshotSaverImpl : ScreenshotSaver
    {
        private const string FileNamePrefix = "Screenshot_";

        [Inject]
        private readonly TextureEncoder textureEncoder;

        public event Action<ScreenshotSaver, string, bool> OnSaved;

        public bool Save(Texture2D tex, ScreenshotDevSettings settings)
        {
            string fileName = null;
            bool saved = false;
            byte[] bytes = textureEncoder.EncodeTexture(settings.formatName, tex, settings.quality);

            if (bytes != null)
            {
                string name = FileNamePrefix + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "." + textureEncoder.FindFormatByName(settings.formatName).DefautFormatExt;
                fileName = Path.ConvertPath(Path.Combine(settings.localFolder, name));
                try
                {
                    Directory.CreateDirectory(settings.localFolder);
                    File.WriteAllBytes(fileName, bytes);
                    saved = true;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            if (OnSaved != null)
                OnSaved(this, fileName, saved);
            return saved;
        }
    }

    /// <summary>
    /// Sits on the screenshot camera while it is captured: the camera's post-render draws the watermarks, OnGUI the
    /// position label.
    /// </summary>
    public class ScreenshotCameraHook : MonoBehaviour
    {
        public Action<Camera> PostRender;

        public Action<Camera> GUIHandler;

        void OnPostRender()
        {
            if (PostRender != null)
                PostRender(GetComponent<Camera>());
        }

        void OnGUI()
        {
            if (GUIHandler != null)
                GUIHandler(GetComponent<Camera>());
        }
    }
}
