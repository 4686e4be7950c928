/*
 * Exercises the info-mode features through the engine host: the three-state sound switch and music
 * player, tap and step sounds, sign-in with achievements and leaderboards, the multiplayer menu,
 * and share values. Each test begins with Restart(false) in the constructor and ends with another
 * in Dispose, so no container singleton, scene object or activated sign-in carries from one test
 * to the next. Restart(true) points the data folder back so a test can check what is read again
 * after a restart. Components are built through Inactive so their fields are set before they wake,
 * and frames run only when a test calls EngineHost.RunFrame or RunFrames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Daltalia.DependencyInjection;
using GooglePlayGames;
using Talrevan.Achievements;
using Talrevan.Audio;
using Talrevan.InfoMode;
using Talrevan.MultiPlayer;
using Talrevan.Sharing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Info
{
    // Sounds and music, achievements and leaderboards through the sign-in stand-in, multiplayer, sharing.
    public class InfoTests : IDisposable
    {
        /// <summary>
        /// Resets first, then deletes the saved sound and achievements settings JSON under
        /// persistentDataPath/Settings, so no values written by an earlier test are read back.
        /// </summary>
        public InfoTests()
        {
            Restart(false);
            foreach (var file in new[] { "SoundSettings", "AchievementsSettings" }.Select(name => Path.Combine(Application.persistentDataPath, "Settings", name + ".json")))
                if (File.Exists(file))
                    File.Delete(file);
        }

        /// <summary>
        /// Resets again after each test so its objects and singletons are gone before the next one.
        /// </summary>
        public void Dispose() { Restart(false); }

        // The application stops (every object, container singleton and the activated sign-in service go); a restart reads the saved PlayerPrefs again.
        static void Restart(bool keepPrefs)
        {
            EngineHost.Reset();
            // Nulls RootContext's private static container field through reflection, so the
            // singletons it held are not reused after the restart.
            typeof(RootContext).GetField("container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Clears AchievementsManager's private static init flag so its initialisation can run
            // again.
            typeof(AchievementsManager).GetField("isInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // With keepPrefs the data folder is set to the parent of persistentDataPath, which
            // lets data saved before the restart be found again.
            if (keepPrefs)
                EngineHost.SetDataFolder(Path.GetDirectoryName(Application.persistentDataPath));
        }

        /// <summary>
        /// Resolves from whatever RootContext.GetContainer returns at call time, so after a Restart
        /// it reads the new container.
        /// </summary>
        static T Resolve<T>() { return (T) RootContext.GetContainer().Resolve(typeof(T)); }

        /// <summary>
        /// Creates a one-second mono clip (44100 samples, 1 channel, 44100 Hz, not streamed); the
        /// assertions only look at its name.
        /// </summary>
        static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

        /// <summary>
        /// The platform instance whose recorded unlocks, posted scores and shown UIs the tests
        /// assert on.
        /// </summary>
        static PlayGamesPlatform Games { get { return PlayGamesPlatform.Instance; } }

        // Fields set before Awake, as scene data would be.
        static T Inactive<T>(Action<T> set) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            // Deactivating before AddComponent delays Awake and OnEnable until SetActive(true), so
            // set runs first.
            go.SetActive(false);
            var c = go.AddComponent<T>();
            set(c);
            go.SetActive(true);
            return c;
        }

        static AnyWayToggle SoundScene()
        {
            // The three state buttons are created as children of the toggle and assigned inside
            // Inactive, so they exist when the toggle wakes.
            var toggle = Inactive<AnyWayToggle>(t => t.states = Enumerable.Range(0, 3).Select(i => {
                var b = new GameObject("State" + i).AddComponent<Button>();
                b.transform.SetParent(t.transform);
                return b;
            }).ToArray());
            // The switcher is added once the toggle is awake, with its states already filled.
            toggle.gameObject.AddComponent<GUISoundSwitcher>();
            new GameObject("Scene").AddComponent<SwitchMusic>().NewClip = Clip("Theme");
            // Two frames run so both scene components have started before the toggle is returned.
            EngineHost.RunFrames(2);
            return toggle;
        }

        [Fact]
        public void MusicFollowsTheThreeStateSwitchKeptAcrossARestart()
        {
            var toggle = SoundScene();
            var music = MusicPlayer.Instance.GetComponent<AudioSource>();
            Assert.Equal("Theme", music.clip.name);
            // Before any click the music clip is already assigned, but its volume is still zero.
            Assert.Equal(0f, music.volume);

            // Clicking the first state's button activates the second state and starts the looped
            // music at volume 0.7.
            toggle.states[0].onClick.Invoke();
            Assert.True(toggle.states[1].gameObject.activeSelf);
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal(0.7f, music.volume);
            // Clicking the second state's button stops the music.
            toggle.states[1].onClick.Invoke();
            Assert.False(music.isPlaying);

            // Restarting with saved data: the rebuilt toggle shows only its third state and the
            // audio and music volumes add up to zero, so the choice made before the restart
            // persisted.
            Restart(true);
            toggle = SoundScene();
            Assert.Equal(new[] { false, false, true }, toggle.states.Select(s => s.gameObject.activeSelf));
            var settings = Resolve<GameAudioSettings>();
            Assert.Equal(0f, settings.audioVolume + settings.musicVolume);

            // A player placed in a scene with that scene's own clip starts it.
            Restart(false);
            // A MusicPlayer created with its own Clip named Theme, the same name SwitchMusic asks
            // for.
            var placed = Inactive<MusicPlayer>(p => p.Clip = Clip("Theme"));
            new GameObject("Scene").AddComponent<SwitchMusic>().NewClip = Clip("Theme");
            // Two frames let both components start before the player's AudioSource is checked.
            EngineHost.RunFrames(2);
            Assert.True(placed.GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void TapAndStepSoundsPlayAtTheEffectVolume()
        {
            // UITapSounds gets one clip and DispatchSounds two; each AudioSource is assigned after
            // its component wakes, and playback is checked on those sources.
            var taps = Inactive<UITapSounds>(s => s.Sounds = new List<AudioClip> { Clip("Tap") });
            taps.source = taps.gameObject.AddComponent<AudioSource>();
            var dispatch = Inactive<DispatchSounds>(s => s.Sounds = new List<AudioClip> { Clip("Step1"), Clip("Step2") });
            dispatch.source = dispatch.gameObject.AddComponent<AudioSource>();
            // The effect volume set on the shared settings singleton, expected later on the
            // dispatch source.
            Resolve<GameAudioSettings>().audioVolume = 0.4f;

            // A Clickable's OnClick plays the tap sound. PlayNow plays one of the two step clips,
            // so the test only requires the clip to be one of them.
            new GameObject("Button").AddComponent<Clickable>().OnClick();
            DispatchSounds.Instance.PlayNow();
            Assert.True(taps.source.isPlaying && dispatch.source.isPlaying);
            Assert.Equal("Tap", taps.source.clip.name);
            Assert.Contains(dispatch.source.clip, dispatch.Sounds);
            Assert.Equal(0.4f, dispatch.source.volume);
        }

        [Fact]
        public void SignInOnStartUnlocksOnStartAndShowsTheListAndBoards()
        {
            // With an account set, adding SignInOnStart is expected to make the platform
            // Social.Active and authenticate the local user at once, before any frame runs.
            PlayGamesPlatform.Account = "player";
            new GameObject("Boot").AddComponent<SignInOnStart>();
            Assert.Same(Games, Social.Active);
            Assert.True(Social.localUser.authenticated);

            // The unlock component and the leaderboard button are built inactive so their ids are
            // set; one frame then runs their start-up.
            Inactive<UnlockAchievementOnStart>(u => u.AchievementName = "ACHIEVEMENT_ID_WELCOME");
            var board = Inactive<ShowLeaderBoardOnClick>(b => b.LeaderBoardId = "LEADERBOARD_ID_3");
            var list = new GameObject("List").AddComponent<ShowAchievementsListOnClick>();
            EngineHost.RunFrame();
            Assert.Equal(new[] { "ACHIEVEMENT_ID_WELCOME" }, Games.UnlockedAchievements);
            // The clicks record the leaderboard id shown and a count of achievement-list openings.
            board.OnClick();
            list.OnClick();
            Assert.Equal("LEADERBOARD_ID_3", Games.LeaderboardUIShown);
            Assert.Equal(1, Games.AchievementsUIShown);
        }

        [Fact]
        public void SignedOutTheButtonsHideAndNothingIsReported()
        {
            // No account is set here, so the sign-in fails and one frame is enough for both
            // buttons to deactivate themselves.
            new GameObject("Boot").AddComponent<SignInOnStart>();
            Inactive<UnlockAchievementOnStart>(u => u.AchievementName = "ACHIEVEMENT_ID_WELCOME");
            var board = new GameObject("Board").AddComponent<ShowLeaderBoardOnClick>();
            var list = new GameObject("List").AddComponent<ShowAchievementsListOnClick>();
            EngineHost.RunFrame();
            Assert.False(board.gameObject.activeSelf || list.gameObject.activeSelf);
            // A score submitted while signed out, followed by a frame, is never posted, and the
            // start-up unlock is not recorded either.
            Resolve<LeaderBoardsManager>().SubmitValue(1000, "LEADERBOARD_ID_1");
            EngineHost.RunFrame();
            Assert.Empty(Games.UnlockedAchievements);
            Assert.Empty(Games.PostedScores);
        }

        [Fact]
        public void ProgressUnlocksTheAllWeaponsAchievementsAndScoresReachTheGlobalBoard()
        {
            PlayGamesPlatform.Account = "player";
            // Signs in directly through AchievementsManager instead of through a SignInOnStart
            // component.
            AchievementsManager.SignIn();
            var weapon = Inactive<AchievementProgressHandler>(h => { h.WeaponName = "AK"; h.LeaderBoardId = "LEADERBOARD_ID_1"; });
            var achievements = Resolve<AchievementsSettingsManager>();
            // Disassembling AK and sharing five times unlock only the museum-friend achievement.
            weapon.CompleteDissaseble();
            for (int i = 0; i < 5; i++)
                achievements.MadeSharing();
            Assert.Equal(new[] { "ACHIEVEMENT_ID_MUSEUM_FRIEND" }, Games.UnlockedAchievements);
            // Once SVD is disassembled as well, the all-disassembled achievement is unlocked.
            achievements.CompleteDissaseble("SVD");
            Assert.Contains("ACHIEVEMENT_ID_DISASSEMBLED_ALL", Games.UnlockedAchievements);
            // Firing, reloading and slow mode leave UsedInAllModes false; X-ray mode sets it.
            weapon.HasFired();
            weapon.HasReloaded();
            weapon.HasSlowed();
            Assert.False(achievements.GetOrCreateWeaponData("AK").UsedInAllModes);
            weapon.HasXRays();
            Assert.True(achievements.GetOrCreateWeaponData("AK").UsedInAllModes);

            // 3000 s on a board whose average is 3000 s scores half of 1000 on the global board.
            weapon.PostResult(3000);
            // One frame runs before the posts are read. The weapon board gets 3000 × 1000 =
            // 3000000, and the global board gets 500.
            EngineHost.RunFrame();
            Assert.Equal(new[] { ("LEADERBOARD_ID_1", 3000000L), ("LEADERBOARD_ID_GLOBAL", 500L) }, Games.PostedScores.Select(p => (p.Key, p.Value)));

            // After a restart that keeps the data, SVD's disassembled flag is read back from the
            // saved achievements settings.
            Restart(true);
            Assert.True(Resolve<AchievementsSettingsManager>().GetOrCreateWeaponData("SVD").HasDissasembled);
        }

        [Fact]
        public void TheMultiPlayerMenuStartsAQuickGameAndShowsTheRoomState()
        {
            // The status label is a Text added to the menu's own object before the menu wakes.
            var menu = Inactive<MultiPlayerMenuUI>(m => m.StatusText = m.gameObject.AddComponent<Text>());
            EngineHost.RunFrame();
            // While signed out, the quick game reports that it is not connected to a room.
            menu.StartQuickGameClick();
            Assert.Equal("connected to room: False", menu.StatusText.text);

            PlayGamesPlatform.Account = "player";
            AchievementsManager.SignIn();
            // Once signed in, the quick game opens a room listened to by the MultiPlayerManager
            // singleton, with exactly one opponent, variant 0 and the waiting room shown.
            menu.StartQuickGameClick();
            var room = Games.RealTime.Room;
            Assert.Same(Resolve<MultiPlayerManager>(), room.Listener);
            Assert.Equal((1u, 1u, 0u, true), (room.MinOpponents, room.MaxOpponents, room.Variant, room.WaitingRoomShown));
            // Calling the listener callbacks directly updates the menu's status text.
            room.Listener.OnRoomConnected(true);
            Assert.Equal("connected to room: True", menu.StatusText.text);
            room.Listener.OnLeftRoom();
            Assert.Equal("left room", menu.StatusText.text);
        }

        [Fact]
        public void TheWeaponSetsTheShareValues()
        {
            // GlobalShareValues is static and survives Restart, so the previous values are kept
            // here and put back after the assertions.
            var topic = GlobalShareValues.Topic;
            var text = GlobalShareValues.Text;
            // After one frame, SetGlobalShareValues has copied its Topic and Text into the static
            // values.
            Inactive<SetGlobalShareValues>(s => { s.Topic = "AK-74"; s.Text = "Assault rifle"; });
            EngineHost.RunFrame();
            Assert.Equal(("AK-74", "Assault rifle"), (GlobalShareValues.Topic, GlobalShareValues.Text));
            GlobalShareValues.Topic = topic;
            GlobalShareValues.Text = text;
        }
    }
}
