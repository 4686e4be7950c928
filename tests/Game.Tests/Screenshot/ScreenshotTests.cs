/*
 * Takes screenshots through a container-built Screenshot and records each stage's event in order:
 * before capture, captured texture size, save result with file, and completion. It then checks the
 * saved JPEG and PNG files on disk, the watermark, label, sound and sharing hooks, and the two
 * failure paths. The constructor fixes the screen at 37 by 21, so every captured size can be
 * checked exactly, and Dispose removes the output folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daltalia.DependencyInjection;
using Daltalia.Screenshot;
using UnityEngine;
using Xunit;
using File = System.IO.File;

namespace Game.Tests.Screenshot
{
    using Screenshot = Daltalia.Screenshot.Screenshot;

    public class ScreenshotTests : IDisposable
    {
        readonly UnityContainer container = new UnityContainer();
        /// <summary>
        /// Filled by the event handlers in Take; tests read entries by index, so their order
        /// matters.
        /// </summary>
        readonly List<string> events = new List<string>();

        public ScreenshotTests()
        {
            EngineHost.Reset();
            Game.Tests.Localization.BuildDataFolder.Fill();
            EngineHost.SetScreen(37, 21, 96);
            container.Init();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            if (Daltalia.IO.Directory.Exists("($persistent)/Shots"))
                Daltalia.IO.Directory.Delete("($persistent)/Shots", true);
        }

        T Resolve<T>() { return (T)container.Resolve(typeof(T)); }

        void Take(string format)
        {
            var screenshot = Resolve<Func<Screenshot>>()();
            var dev = screenshot.DevSettings;
            dev.localFolder = "($persistent)/Shots/";
            dev.formatName = format;
            // The settings are read, changed and written back as a whole.
            screenshot.DevSettings = dev;
            screenshot.Processor.OnBeforeTakeScreenshot += (p, cam) => events.Add("before " + cam.name);
            screenshot.Processor.OnAfterScreenshotTaken += (p, tex) => events.Add("taken " + tex.width + "x" + tex.height);
            screenshot.Saver.OnSaved += (s, file, ok) => events.Add("saved " + ok + " " + file);
            screenshot.OnComplited += (s, ok) => events.Add("done " + ok);
            screenshot.TakeScreenshot();
            // The save has finished within the two frames run before Release.
            EngineHost.RunFrames(2);
            screenshot.Release();
        }

        // Walks the JFIF segments up to the scan and gives the SOF0 frame size; no marker may stand inside the scan.
        static int[] JpegFrame(byte[] jpg)
        {
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg.Take(2));
            Assert.Equal(new byte[] { 0xFF, 0xD9 }, jpg.Skip(jpg.Length - 2));
            var markers = new List<int>();
            int[] frame = null;
            int i = 2;
            // Each step skips the two marker bytes plus the segment length, which counts its own
            // two length bytes; the step also runs once after SOS, leaving i at the first byte of
            // scan data.
            for (int marker = 0; marker != 0xDA; i += 2 + (jpg[i + 2] << 8 | jpg[i + 3]))
            {
                Assert.Equal(0xFF, jpg[i]);
                markers.Add(marker = jpg[i + 1]);
                // Reads SOF0 as width, height, component count and sample precision.
                if (marker == 0xC0)
                    frame = new[] { jpg[i + 7] << 8 | jpg[i + 8], jpg[i + 5] << 8 | jpg[i + 6], jpg[i + 9], jpg[i + 4] };
            }
            // Expected order: APP0, two quantization tables, SOF0, four Huffman tables, then the
            // scan header.
            Assert.Equal(new[] { 0xE0, 0xDB, 0xDB, 0xC0, 0xC4, 0xC4, 0xC4, 0xC4, 0xDA }, markers);
            // In the entropy-coded data a 0xFF must be followed by a stuffed 0x00; the last two
            // bytes, the end marker, are left out.
            for (; i < jpg.Length - 2; i++)
                Assert.False(jpg[i] == 0xFF && jpg[i + 1] != 0, "a marker inside the scan");
            return frame;
        }

        [Fact]
        public void IsTakenWatermarkedLabelledSavedAsJpegAndPngAndShared()
        {
            var camera = new GameObject("Main").AddComponent<Camera>();
            camera.tag = "MainCamera";
            var english = new Texture2D(4, 4);
            var material = new Material(Shader.Find("Unlit/Transparent"));
            Resolve<WatermakrsPlacer>().Settings = new WatermarkSettings
            {
                watermarkMaterial = material,
                images = new[] { new WatermarkImageInfo { texture = english, language = "en" }, new WatermarkImageInfo { texture = new Texture2D(4, 4), language = "ru" } }
            };
            var label = new GUIStyle();
            Resolve<ScreenshotPositionLabeling>().Settings = new PositionLabelingSettings { positionLabel = ScreenshotPositionLabel.Angles, labelStyle = label };
            Resolve<AudioNotification>().Settings.AfterTaken = AudioClip.Create("shutter", 4410, 1, 44100, false);

            Take(FormatNames.Jpeg);
            // The English watermark texture is the one placed on the material.
            Assert.Same(english, material.mainTexture);
            Assert.Equal(Color.white, label.normal.textColor);
            Assert.True(GameObject.Find("AudioNotification").GetComponent<AudioSource>().isPlaying);
            // The capture hook is removed from the camera once the shot is done.
            Assert.Null(camera.GetComponent<ScreenshotCameraHook>());
            Assert.Equal(new[] { "before Main", "taken 37x21" }, events.Take(2));
            Assert.Equal("done True", events[3]);
            string jpg = events[2].Substring("saved True ".Length);
            Assert.StartsWith(Application.persistentDataPath + "/Shots/Screenshot_", jpg);
            // 37 by 21 pixels, three components at 8-bit precision.
            Assert.Equal(new[] { 37, 21, 3, 8 }, JpegFrame(File.ReadAllBytes(jpg)));
            new uScriptAct_ShareTextAndImage().In("Title", "Text", jpg);
            // Sharing hands the saved file path to the sharing service.
            Assert.Equal(jpg, GeneralSharing.Instance.Shared.Last().FilePath);

            events.Clear();
            Take(FormatNames.Png);
            var png = new Texture2D(1, 1);
            // The file name is cut out of the saved event using the same prefix length.
            Assert.True(png.LoadImage(File.ReadAllBytes(events[2].Substring("saved True ".Length))));
            Assert.Equal(new[] { 37, 21 }, new[] { png.width, png.height });
            Assert.EndsWith(".png", events[2]);
        }

        [Fact]
        public void WithoutAMainCameraOrAKnownFormatItCompletesUnsaved()
        {
            var screenshot = Resolve<Func<Screenshot>>()();
            screenshot.OnComplited += (s, ok) => events.Add("done " + ok);
            screenshot.TakeScreenshot();
            // With no main camera it completes at once with false, without capturing, saving or
            // running a frame.
            Assert.Equal(new[] { "done False" }, events);

            events.Clear();
            new GameObject("Main").AddComponent<Camera>().tag = "MainCamera";
            Take("GIF");
            // An unknown format still captures but saves nothing, reporting an empty file name.
            Assert.Equal(new[] { "before Main", "taken 37x21", "saved False ", "done False" }, events);
        }
    }
}
