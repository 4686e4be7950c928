/*
 * Checks that a TargetInfo set as the manager's current target comes back with its message keys
 * localized from the build data filled in the constructor, and its sharing image path unchanged.
 * Dispose clears the current target and resets the engine, so no target carries into the next
 * test.
 */
using System;
using Daltalia.DependencyInjection;
using UnityEngine;
using Xunit;

namespace Game.Tests.Screenshot
{
    public class TargetInfoTests : IDisposable
    {
        public TargetInfoTests()
        {
            EngineHost.Reset();
            Game.Tests.Localization.BuildDataFolder.Fill();
            LifetimeExternalControll.Reset();
        }

        public void Dispose()
        {
            TargetInfoManager.Instance.SetCurrentTargetInfo(null);
            EngineHost.Reset();
        }

        [Fact]
        public void TheManagerGivesTheLocalizedTextAndImageOfTheCurrentTarget()
        {
            var go = new GameObject("Target");
            // The object stays inactive while its text and image info are assigned, so the
            // component wakes only after both are set.
            go.SetActive(false);
            var info = go.AddComponent<TargetInfo>();
            info.textInfo = new TargetInfo.TextInfo { titleTextMessage = "##language", textMessage = "##loading", urlInfo = "##exit" };
            info.imageInfo = new TargetInfo.ImageInfo { sharingImagePath = "($builddata)/Info/Collages/target.jpg" };
            go.SetActive(true);
            TargetInfoManager.Instance.SetCurrentTargetInfo(info);

            var current = TargetInfoManager.Instance.GetCurrentTargetInfo();
            Assert.Equal("English\nLoading", current.textInfo.TextMessageForSharing);
            Assert.Equal("Exit", current.textInfo.UrlInfo);
            Assert.Equal("($builddata)/Info/Collages/target.jpg", current.imageInfo.SharingImagePath);
        }
    }
}
