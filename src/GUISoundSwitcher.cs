/*
 * Connects a three-state toggle to the saved sound mode. Start reads the stored mode into the
 * toggle and subscribes to its changes; each change applies the mode to the music player and saves
 * it to user settings.
 */
using UnityEngine;
using Talrevan.Audio;
using Daltalia;
using Daltalia.UserSettings;
using Daltalia.DependencyInjection;

public class GUISoundSwitcher : MonoBehaviourInject {

    [Inject]
    readonly UserSettingsManager userSettingsManager;

    AnyWayToggle toggle;

    private void Start() {
        toggle = GetComponent<AnyWayToggle> ();
        toggle.onChangeState += OnValueChanged;
        var settings = userSettingsManager.GetSettings<SoundSettings> ();
        toggle.SetState (settings.mode);
    }

    /// <summary>
    /// The mode is applied before it is saved, so playback changes even if saving fails later.
    /// </summary>
    private void OnValueChanged(int mode)
    {
        EnableSound (mode);
        var settings = userSettingsManager.GetSettings<SoundSettings> ();
        settings.mode = mode;
        settings.Save ();
    }

    private void EnableSound(int mode)
    {
        // 0 stops music and keeps sound effects, 1 plays both, 2 stops both; any other value
        // changes nothing but is still saved.
        switch (mode) {
        case 0:
            MusicPlayer.Instance.StopMusic ();
            MusicPlayer.Instance.PlayAudioAgain ();
            break;
        case 1:
            MusicPlayer.Instance.PlayAudioAgain ();
            MusicPlayer.Instance.PlayMusicAgain ();
            break;
        case 2:
            MusicPlayer.Instance.StopMusic ();
            MusicPlayer.Instance.StopAudio ();
            break;
        default:
            break;
        }
    }
}
