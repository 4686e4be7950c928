/*
 * Walks the screenshot button through a full cycle. A click hides the HUD and share objects and
 * signals the uScript graph on the next frame. The preview panel then opens with the share objects
 * back and, when PauseGame is set and the menu is loaded, time stopped. Sharing, followed by the
 * app pausing and resuming, restores the UI and time and raises the stored share count; going back
 * restores the UI without counting.
 */
using System;
using System.Collections.Generic;
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;
using Talrevan.Achievements;
using Talrevan.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.Screenshot
{
    public class ScreenShotUILogicTests : IDisposable
    {
        /// <summary>
        /// The test resolves its achievement settings through the root container that this object
        /// provides.
        /// </summary>
        public ScreenShotUILogicTests()
        {
            EngineHost.Reset();
            new GameObject("root").AddComponent<RootContext>();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            // Removed so the raised share count does not carry into later tests.
            if (Daltalia.IO.File.Exists("($persistent)/Settings/AchievementsSettings.json"))
                Daltalia.IO.File.Delete("($persistent)/Settings/AchievementsSettings.json");
        }

        [Fact]
        public void HidesTheUISignalsTheGraphAndRestoresTheUIAfterShareOrBack()
        {
            var settings = ((UserSettingsManager)RootContext.GetContainer().Resolve(typeof(UserSettingsManager))).GetSettings<AchievementsSettings>();
            // Read as a baseline, since the count may already be above zero.
            int shares = settings.saveData.ShareCount;
            var graph = new GameObject("ScreenshotPanel");
            var signals = new List<string>();
            graph.AddComponent<uScript_ReceiveSignal>().OnReceiveSignal += (o, e) => signals.Add(e.Signal);
            var hud = new GameObject("HUD");
            var share = new GameObject("Share");
            var panel = new GameObject("Panel");
            panel.SetActive(false);
            var menu = new GameObject("Menu").AddComponent<MenuHandler>();
            var button = new GameObject("Screenshot");
            button.SetActive(false);
            var signal = button.AddComponent<SendUScriptSignal>();
            signal.objectToSignal = graph;
            signal.signalName = "Create Screenshot";
            var logic = button.AddComponent<ScreenShotUILogic>();
            logic.ScreenShotPanel = panel;
            logic.ToHide = new[] { hud };
            logic.ToHideAndRestore = new[] { share };
            logic.Signal = signal;
            logic.PauseGame = true;
            // Activated only after every field is set, so the component starts with them filled.
            button.SetActive(true);

            menu.LoadMenu();
            logic.OnClick();
            Assert.False(hud.activeSelf || share.activeSelf);
            Assert.Empty(signals);
            // The signal goes out on the next frame, after the UI is already hidden.
            EngineHost.RunFrame();
            Assert.Equal(new[] { "Create Screenshot" }, signals);
            EngineHost.RunFrames(20);
            Assert.True(panel.activeSelf && share.activeSelf);
            Assert.False(hud.activeSelf);
            // Time is stopped because PauseGame is set and the menu was loaded.
            Assert.Equal(0f, Time.timeScale);

            // The native share sheet takes the app away and gives it back.
            logic.OnShareClick();
            EngineHost.SetPaused(true);
            EngineHost.SetPaused(false);
            // After the resume, a few frames restore the HUD, close the panel, restart time and
            // add one share.
            EngineHost.RunFrames(5);
            Assert.True(hud.activeSelf);
            Assert.False(panel.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(shares + 1, settings.saveData.ShareCount);

            // Without PauseGame and outside the menu, time runs on.
            logic.PauseGame = false;
            logic.OnClick();
            EngineHost.RunFrames(20);
            Assert.True(panel.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            logic.OnBackClick();
            Assert.True(hud.activeSelf);
            Assert.False(panel.activeSelf);
            // Going back counts no share.
            Assert.Equal(shares + 1, settings.saveData.ShareCount);
        }
    }
}
