/*
 * Drives the settings screen's volume sliders. Start copies the stored volumes into the sliders
 * and locks the UI, and OnDestroy unlocks it, so the lock lasts as long as this screen exists.
 * Each slider change handler writes the new value to the injected audio settings and to the player
 * preferences saver.
 */
using UnityEngine;
using Talrevan.Audio;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Daltalia.DependencyInjection;

namespace Talrevan.UI 
{
    public class SettingsUI : MonoBehaviourInject {

        public Slider AudioSlider;
        public Slider MusicSlider;
        [Inject]
        readonly UISettings uiSettings;
        [Inject]
        readonly GameAudioSettings settings;
        void Start()
        {
            // normalizedValue maps 0..1 onto the slider's own range, so stored volumes stay 0..1.
            AudioSlider.normalizedValue = settings.audioVolume;
            MusicSlider.normalizedValue = settings.musicVolume;
            uiSettings.UiLocked = true;
        }

        void OnDestroy()
        {
            uiSettings.UiLocked = false;
        }

        /// <summary>
        /// Meant to be wired to the slider's change event; reads the slider rather than taking an
        /// argument.
        /// </summary>
        public void ChangeAudioValue()
        {
            settings.audioVolume = AudioSlider.normalizedValue;           
            PlayerPrefsSaver.SetAudio(settings.audioVolume);    
        }

        public void ChangeMusicValue()
        {            
            settings.musicVolume = MusicSlider.normalizedValue;
            PlayerPrefsSaver.SetMusic(settings.musicVolume);
        }
    }
}
