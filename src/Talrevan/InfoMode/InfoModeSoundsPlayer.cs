/*
 * Plays a randomly chosen clip from one of several sound lists on a single AudioSource. The volume
 * comes from the injected GameAudioSettings, and the pitch follows the state machine's current
 * animation speed, so sounds slow down and drop in pitch with the animations. Init must set the
 * machine before anything is played. Only PlayDetach and PlayAccession return early on an empty
 * list; every other list needs at least one clip, because Random.Range(0, 0) returns 0 and
 * indexing an empty list throws.
 */
using System.Collections.Generic;
using Talrevan.Audio;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Talrevan.InfoMode
{
public class InfoModeSoundsPlayer : MonoBehaviourInject
{
    [Inject]
    private readonly GameAudioSettings audioSettings;

    public List<AudioClip> ShotSounds;
    public List<AudioClip> SwitchSounds;
    public List<AudioClip> DetachSounds;
    public List<AudioClip> AccesionSounds;
    public List<AudioClip> BoltSounds;
    public List<AudioClip> CapsulSounds;
    public List<AudioClip> TrombovkaSounds;
    public List<AudioClip> RotateSounds;
    public List<AudioClip> InsertSounds;

    public AudioSource Source;

    private InfoModeStateMachine machine;

    public void Init(InfoModeStateMachine m)
    {
        machine = m;
    }

    public void PlayShot()
    {
        var id = Random.Range(0, ShotSounds.Count);

        var clip = ShotSounds[id];

        PlaySound(clip);
    }

    public void PlaySwitch()
    {
        var id = Random.Range(0, SwitchSounds.Count);

        var clip = SwitchSounds[id];

        PlaySound(clip);
    }

    public void PlayDetach()
    {
        if (DetachSounds.Count == 0) return;

        var id = Random.Range(0, DetachSounds.Count);

        var clip = DetachSounds[id];

        PlaySound(clip);
    }

    public void PlayAccession(){
        if (AccesionSounds.Count == 0) return;

        var id = Random.Range(0, AccesionSounds.Count);

        var clip = AccesionSounds[id];

        PlaySound(clip);
    }

    public void PlayBolts()
    {
        int id = Random.Range(0, BoltSounds.Count);

        var clip = BoltSounds[id];

        PlaySound(clip);
    }

    public void PlayCapsul()
    {
        int id = Random.Range(0, CapsulSounds.Count);

        var clip = CapsulSounds[id];

        PlaySound(clip);
    }

    public void PlayTrombovka()
    {
        int id = Random.Range(0, TrombovkaSounds.Count);

        var clip = TrombovkaSounds[id];

        PlaySound(clip);
    }


    public void PlayRotate()
    {

        int id = Random.Range(0, RotateSounds.Count);

        var clip = RotateSounds[id];

        PlaySound(clip);
    }

    public void PlayInsert()
    {
        int id = Random.Range(0, InsertSounds.Count);

        var clip = InsertSounds[id];

        PlaySound(clip);
    }


	/// <summary>
	/// Each call replaces the clip on the shared source, so a new sound cuts off the one that is
	/// still playing.
	/// </summary>
	private void PlaySound(AudioClip clip)
	{

        // A missing source or settings object is only logged here. The lines below still use both.
        if (Source == null)
        {
            Debug.LogError("No audio source attached!");
        }

        if (audioSettings == null){
            Debug.LogError("injection gone wrong");
        }

		Source.volume = audioSettings.audioVolume;
		Source.clip = clip;
        Source.pitch = calulatePitch();
		Source.Play();
	}

    /// <summary>
    /// AudioSource.pitch also changes playback rate, so an animation speed of 0.5 plays the clip at
    /// half speed and lower pitch.
    /// </summary>
    private float calulatePitch()
    {
        
        return machine.anim.currentAnimationSpeed;
    }
}
}
