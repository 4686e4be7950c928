// The audio and achievements part of the boot scene "Loading_scene": SignInOnStart, SwitchMusic and
// UITapSounds with its source; the clips are blank placeholders for the missing sounds.
using System.Collections.Generic;
using Talrevan.Achievements;
using Talrevan.Audio;
using UnityEngine;

namespace Start
{
  public static class BootInfo
  {
    public static void Build()
    {
      new GameObject("SignInOnStart").AddComponent<SignInOnStart>();
      new GameObject("SwitchMusic").AddComponent<SwitchMusic>().NewClip = AudioClip.Create("MenuMusic", 44100 * 60, 2, 44100, false);
      var taps = new GameObject("UITapSounds");
      var sounds = taps.AddComponent<UITapSounds>();
      sounds.source = taps.AddComponent<AudioSource>();
      sounds.source.playOnAwake = false;
      sounds.Sounds = new List<AudioClip> { AudioClip.Create("Tap", 4410, 1, 44100, false) };
    }
  }
}
