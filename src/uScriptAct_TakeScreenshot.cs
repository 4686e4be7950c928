/*
 * Takes one screenshot per call of In and reports its progress as node events. In builds a fresh
 * Screenshot from the injected factory and hooks its callbacks. It makes sure a Screenshots folder
 * exists under the persistent data path, points the save folder there and hands over a
 * screen-sized texture before starting. The callbacks only set flags, and UpdateProgress, called
 * repeatedly, turns them into events. During capture, UI graphics under the given object are
 * hidden, and Android calls play a shutter sound and register the saved file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using Daltalia.IO;
using Daltalia.Screenshot;
[NodePath("Actions/Screenshot")]
[FriendlyName("Take Screenshot")]
public class uScriptAct_TakeScreenshot : uScriptLogicInject {

    private Func<Screenshot> screenshotFactory;
    private Screenshot screenshot = null;

    public event Action<object, EventArgs> ScreenCaptured;
    public event Action<object, EventArgs> ScreenSaved;
    public event Action<object, EventArgs> Complete;

    /// <summary>
    /// Holds the folder after In, then the saved file name once OnScreenshotSaved runs;
    /// UpdateProgress returns whichever is current.
    /// </summary>
    private string screenshotFilePath = null;
    private GameObject guiObject;

    /// <summary>
    /// Set by the screenshot callbacks and cleared by UpdateProgress after it raises the matching
    /// event, so each event fires once per set.
    /// </summary>
    private bool screenCaptured;
    private bool screenSaved;
    private bool screenShotComplete;

    private Texture2D tex;
    private List<Graphic> graphicsList = new List<Graphic>();

    private string screenshotName;

    private AndroidJavaObject actionSound;

    [InjectMethod]
    void Init(Func<Screenshot> screenshotFactory) {
        this.screenshotFactory = screenshotFactory;
    }

    public void In(GameObject guiObject, string ScreenshotName, out string filePath, out Texture2D texture) {
        this.tex = null;
        texture = null;

        // Cleared so that flags left from an earlier capture raise no events for this one.
        this.screenCaptured = this.screenSaved = this.screenShotComplete = false;

        screenshotName = ScreenshotName;
        this.guiObject = guiObject;
        screenshot = screenshotFactory();
        screenshot.Processor.OnBeforeTakeScreenshot += OnBeforeTakingScreenshot;
        screenshot.Processor.OnAfterScreenshotTaken += OnScreenshotTaken;

        screenshotFilePath = Application.persistentDataPath + "/Screenshots/";

        if (!Directory.Exists(screenshotFilePath))
            Directory.CreateDirectory(screenshotFilePath);

        filePath = screenshotFilePath;
        // The settings are read into a local, changed and assigned back so that the new folder
        // reaches the screenshot.
        var dev = screenshot.DevSettings;
        dev.localFolder = filePath;
        screenshot.DevSettings = dev;
        screenshot.Saver.OnSaved += OnScreenshotSaved;
        screenshot.OnComplited += OnScreenshotComplited;

        // The caller gets this texture at once. OnScreenshotTaken later replaces the field with
        // the texture the processor delivers, and UpdateProgress returns that one.
        texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        this.tex = texture;
        screenshot.Processor.ExternalTexture = texture;

        screenshot.TakeScreenshot();
    }

    [Driven]
    public bool UpdateProgress(out string filePath, out Texture2D texture) {
        filePath = screenshotFilePath;
        texture = this.tex;

        if (screenCaptured) {
            if (ScreenCaptured != null) ScreenCaptured(this, null);
            screenCaptured = false;
        }

        if (screenSaved) {
            if (ScreenSaved != null) ScreenSaved(this, null);
            screenSaved = false;
        }

        if (screenShotComplete) {
            if (Complete != null) Complete(this, null);

            screenShotComplete = false;
            return false;
        }

        return true;
    }

    private void OnBeforeTakingScreenshot(ScreenshotProcessor screenshotProcessor, Camera cam) {
        graphicsList.Clear();

        if (guiObject != null) {
            Graphic[] graphics = guiObject.GetComponentsInChildren<Graphic>();
            foreach (var g in graphics) {
                // Only enabled graphics on the UI layer are disabled and remembered, so
                // re-enabling the list afterwards restores exactly those.
                if (g.gameObject.layer == LayerMask.NameToLayer("UI") && g.enabled) {
                    g.enabled = false;
                    graphicsList.Add(g);
                }
            }
        }

        PlayShutterSound();
    }

    private void OnScreenshotTaken(ScreenshotProcessor screenshotProcessor, Texture2D tex) {
        if (guiObject != null) {
            foreach (var g in graphicsList) {
                g.enabled = true;
            }
        }

        this.tex = tex;

        screenCaptured = true;
    }

    private void OnScreenshotComplited(Screenshot screenshot, bool succeeded) {
        // Every handler added in In is removed before the Screenshot is released, so none of this
        // node's handlers stays on the released instance.
        screenshot.Processor.OnBeforeTakeScreenshot -= OnBeforeTakingScreenshot;
        screenshot.Processor.OnAfterScreenshotTaken -= OnScreenshotTaken;
        screenshot.Saver.OnSaved -= OnScreenshotSaved;
        screenshot.OnComplited -= OnScreenshotComplited;

        screenshot.Release();
        screenshot = null;

        screenShotComplete = true;
    }

    void OnScreenshotSaved(ScreenshotSaver saver, string filename, bool succeeded) {
        screenSaved = true;        
        screenshotFilePath = filename;
        AddToAlbum(screenshotFilePath);
    }

    private string ScreenshotNameWithTime {
        get {
            // Builds the stored name followed by an underscore and the local time in
            // yyyy-MM-dd_HH-mm-ss form.
            var time = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            return screenshotName + "_" + time;
        }
    }

    private void PlayShutterSound() {
        if (actionSound == null)
            actionSound = new AndroidJavaObject("android.media.MediaActionSound");
        actionSound.Call("play", actionSound.GetStatic<int>("SHUTTER_CLICK"));
    }

    /// <summary>
    /// Broadcasts an Android ACTION_MEDIA_SCANNER_SCAN_FILE intent with a file: URI through the
    /// current Unity activity, so the media scanner picks up the saved image.
    /// </summary>
    private void AddToAlbum(string filePath) {
        var intent = new AndroidJavaClass("android.content.Intent");
        string action = intent.GetStatic<string>("ACTION_MEDIA_SCANNER_SCAN_FILE");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", action);
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
      
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file:" + filePath);
        intentObject.Call<AndroidJavaObject>("setData", uriObject);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("sendBroadcast", intentObject);
    }
}
