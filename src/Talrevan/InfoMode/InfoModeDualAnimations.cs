/*
 * Drives a weapon's info-mode shot and reload sequences on three layers of legacy Animation: the
 * main Anim, an AdditionalAnimation whose clips are named after a shot counter, and a list of
 * sub-animators that get the same clip name. The coroutines play a clip and yield each frame until
 * it stops before they start the next, so the steps run strictly in order. currentSubAnim cycles
 * between MinAnimationShoot and MaxAnimationShoot, and near the top of that range two lists of
 * objects are switched off. Reloading resets the counter, clears hasShotBefore and switches those
 * objects back on.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace Talrevan.InfoMode
{
public class InfoModeDualAnimations : InfoModeAnimations
{
    public Animation AdditionalAnimation;
    /// <summary>
    /// When true, Reloading waits for the reload clip on AdditionalAnimation to finish and then
    /// plays reload2AnimName on it.
    /// </summary>
    public bool AdditionalAnimationUsesDoubleReload = false;
    /// <summary>
    /// When true, each numbered additional clip is followed by one named with a "_2" suffix, and by
    /// a "_3" one as well if UseTripleAdditionalAnimations is also set.
    /// </summary>
    public bool UseDualAdditionalAnimations = false;
    public bool UseTripleAdditionalAnimations = false;
    /// <summary>
    /// Inclusive range of the shot counter. The additional and sub-animator clips are looked up by
    /// the counter's number as a string, so with these defaults they are named "4" to "39".
    /// </summary>
    public int MinAnimationShoot = 4;
    public int MaxAnimationShoot = 39;
    public List<GameObject> HideOnBeforeLastFrame;
    public List<GameObject> HideOnLastFrame;
    public GameObject AdditionalCapsule;
    public GameObject ObjectToHideOnLastBullet;
    public List<InfoModeSubAnimators> SubAnimators;

    /// <summary>
    /// True hides HideOnBeforeLastFrame before clip MaxAnimationShoot - 1 plays. False hides it
    /// only after the counter has advanced to MaxAnimationShoot.
    /// </summary>
    public bool isBeforeLastBeforeFrame = true;
    /// <summary>
    /// True hides HideOnLastFrame before clip MaxAnimationShoot plays. False hides it once the
    /// counter has gone past MaxAnimationShoot.
    /// </summary>
    public bool isLastBeforeFrame = true;

    /// <summary>
    /// When true, a multi-shot burst that follows an earlier shot skips waiting for the multi-shot
    /// start clip and goes straight into the loop.
    /// </summary>
    public bool PrepareFirstShoot = true;


    /// <summary>
    /// Multiplier used instead of defaultAnimSpeed when a clip is played with UseSpecialSpeed, as
    /// the start and finish clips are.
    /// </summary>
    public float SpecialAnimationsSpeed = 1;

    private void Start()
    {
        currentSubAnim = MinAnimationShoot;
        SwitchAddCapulse(false);
    }

    private void SwitchAddCapulse(bool isActive)
    {
        if (AdditionalCapsule != null)
        {
            AdditionalCapsule.SetActive(isActive);
        }
    }

    public override void SetSpeed(float value, bool useAltSpeed, bool rememberSpeed = true)
    {
        SetSpeed(value, useAltSpeed, false, rememberSpeed);
    }

    /// <summary>
    /// The three modes are exclusive. Alt speed multiplies by defaultAnimSpeed and special speed by
    /// SpecialAnimationsSpeed, and neither is stored. Only a plain call with rememberSpeed stores
    /// value as currentAnimationSpeed. For example, 0.5 with alt speed and defaultAnimSpeed 2 sets
    /// 1.0 on the clips but leaves currentAnimationSpeed at 0.5.
    /// </summary>
    public void SetSpeed(float value, bool useAltSpeed, bool UseSpecialSpeed, bool rememberSpeed = true){
        if (useAltSpeed){
            value *= defaultAnimSpeed;
        }
        else if( UseSpecialSpeed ){
            value *= SpecialAnimationsSpeed;
        }
        else if (rememberSpeed){
            currentAnimationSpeed = value;
        }

        AnimationClip clip;

        clip = Anim.clip;
        if (clip != null) Anim[clip.name].speed = value;

        clip = AdditionalAnimation.clip;
        if (clip != null){
            // While the reload clip is on AdditionalAnimation, it keeps the stored
            // currentAnimationSpeed rather than the scaled value, so its rate does not depend on
            // which main clip is playing.
            if( clip.name == reloadAnimName ){
                SetAdditionalSpeed(currentAnimationSpeed, false, false);
            }
            else{
                AdditionalAnimation[clip.name].speed = value;
            }
        }

        foreach (var subAnimator in SubAnimators){
            clip = subAnimator.Anim.clip;
            if (clip != null) subAnimator.Anim[clip.name].speed = value;
        }
    }


    /// <summary>
    /// Passes the stored speed to every sub-animator's reload and shows the last-bullet object
    /// again.
    /// </summary>
    public override void Reload()
    {
        foreach (var manActor in SubAnimators)
        {
            manActor.Reload(currentAnimationSpeed);
        }
        LastBullet(true);
    }

    public override void ReloadStart()
    {
        base.ReloadStart();

        foreach (var manActor in SubAnimators){
            manActor.ReloadStart();
        }
    }

    /// <summary>
    /// Has two paths. With the hiding-bullet system or prepared single shots, the shot is wrapped
    /// in start and finish clips and hides objects near the end of the counter range. Otherwise it
    /// plays only the shot clips and an optional ejection clip.
    /// </summary>
    protected override IEnumerator SingleShot(int index)
    {
        if (machine.UseHidingBulletSystem || machine.UsePrepareSingleShotAnimations)
        {
            isSingleTriggerOn = true;
            isSingleShotPlaying = true;
            PlayAnim(singleShotStartAnimName, false, true);

            // The bullet is hidden only from the second shot on, because hasShotBefore is set just
            // below and is cleared only by Reloading.
            if ( hasShotBefore && machine.UseHidingBulletSystem){
                machine.HideBullet();
            }

            if (isBeforeLastBeforeFrame && currentSubAnim == MaxAnimationShoot - 1){
                foreach (var o in HideOnBeforeLastFrame) o.SetActive(false);
            }
            if (isLastBeforeFrame && (currentSubAnim == MaxAnimationShoot)){
                foreach (var o in HideOnLastFrame) o.SetActive(false);
            }

            hasShotBefore = true;

            // Yields at least one frame before checking IsPlaying, then waits until the start clip
            // has stopped.
            yield return null;
            while (Anim.IsPlaying(singleShotStartAnimName)){
                yield return null;
            }

            PlayAnim(singleShotAnimName, true);
            PlayAdditionalAnim(currentSubAnim.ToString(), true, false);
            // Sub-animators get the same speed that useAltSpeed gives the main clip: the stored
            // speed times defaultAnimSpeed.
            PlaySubAnimInSubAnimators(currentSubAnim.ToString(), currentAnimationSpeed * defaultAnimSpeed);
            
            yield return null;
            
            if (UseDualAdditionalAnimations){
                while (AdditionalAnimation.IsPlaying(currentSubAnim.ToString())){
                    yield return null;
                }

                // For example, a counter of 7 chains "7", then "7_2", then "7_3" when triple
                // additional animations are on.
                string toPlay = currentSubAnim + "_2";
                PlayAdditionalAnim(toPlay, true, false);
            
                while (AdditionalAnimation.IsPlaying(toPlay)){
                    yield return null;
                }

                if (UseTripleAdditionalAnimations){

                    toPlay = currentSubAnim + "_3";
                    PlayAdditionalAnim(toPlay, true, false);

                    while (AdditionalAnimation.IsPlaying(toPlay)){
                        yield return null;
                    }
                }
            }
            else{
                while (Anim.IsPlaying(singleShotAnimName)){
                    yield return null;
                }
            }


            if (UseDoubleAnimations){
                PlayAnim(singleShot2AnimName, true);
                machine.SpawnShoot();
                while (Anim.IsPlaying(singleShot2AnimName)){
                    yield return null;
                }
                // Hides the last-bullet object once one bullet or fewer remains.
                if (machine.currentBullets <= 1)
                {
                    LastBullet(false);
                }
            }

            if (UseTripleAnimations){
                PlayAnim(singleShot3AnimName, true);
                while (Anim.IsPlaying(singleShot3AnimName)){
                    yield return null;
                }
            }

            // The reset comes before the increment, so a counter that has gone past
            // MaxAnimationShoot ends this shot at MinAnimationShoot + 1. With the defaults, 40
            // becomes 4 and then 5.
            if (currentSubAnim > MaxAnimationShoot){
                currentSubAnim = MinAnimationShoot;
            }
            
            currentSubAnim++;
            
            if (!isBeforeLastBeforeFrame && (currentSubAnim == MaxAnimationShoot)){
                foreach (var o in HideOnBeforeLastFrame) o.SetActive(false);
            }
            if (!isLastBeforeFrame && (currentSubAnim > MaxAnimationShoot)){
                foreach (var o in HideOnLastFrame) o.SetActive(false);
            }

            // If ReleaseIfSingle has already cleared the trigger during the shot, the finish clip
            // is started here. Otherwise ReleaseIfSingle starts it when the trigger is released.
            if (!isSingleTriggerOn){
                PlayAnim(singleShotFinishAnimName, false, true);
            }

            while (Anim.IsPlaying(singleShotFinishAnimName)){
                yield return null;
            }

            isSingleShotPlaying = false;
            yield break;
        }

        // Plain path: no start or finish clip, no bullet hiding and no hide lists. The counter is
        // advanced without wrapping.
        PlayAnim(singleShotAnimName, true);
        PlayAdditionalAnim(currentSubAnim.ToString(), true, false);
        PlaySubAnimInSubAnimators(currentSubAnim.ToString(), currentAnimationSpeed * defaultAnimSpeed);


        if (UseDualAdditionalAnimations){
            while (AdditionalAnimation.IsPlaying(currentSubAnim.ToString())){
                yield return null;
            }


            string toPlay = currentSubAnim + "_2";
            PlayAdditionalAnim(toPlay, true, false);

            while (AdditionalAnimation.IsPlaying(toPlay)){
                yield return null;
            }

            if (UseTripleAdditionalAnimations){

                toPlay = currentSubAnim + "_3";
                PlayAdditionalAnim(toPlay, true, false);

                while (AdditionalAnimation.IsPlaying(toPlay)){
                    yield return null;
                }
            }
        }
        else{
            while (Anim.IsPlaying(singleShotAnimName)){
                yield return null;
            }
        }

        if (UseDoubleAnimations){

            PlayAnim(singleShot2AnimName, true);

            machine.SpawnShoot();
            while (Anim.IsPlaying(singleShot2AnimName)){
                yield return null;
            }
            // Unlike the prepared path, this hides the last-bullet object only once no bullets
            // remain.
            if (machine.currentBullets <= 0)
            {
                LastBullet(false);
            }
        }

        if (UseTripleAnimations){
            PlayAnim(singleShot3AnimName, true);

            while (Anim.IsPlaying(singleShot3AnimName)){
                yield return null;
            }
        }

        currentSubAnim++;

        if (UseInjectionAnim){
            yield return null;

            while (Anim.IsPlaying(singleShotAnimName)){
                yield return null;
            }
            // The ejection clip name is EjectionAnimationName followed by the index passed in. For
            // example, index 2 appends "2".
            string toPlay = EjectionAnimationName + index.ToString();
            PlayAnim(toPlay, true);
        }

        yield break;
    }

    void PlaySubAnimInSubAnimators(string name, float speed){
        foreach (var subAnimator in SubAnimators){
            subAnimator.PlayAnim(name, speed);
        }
    }

    void LastBullet(bool isActive){
        if (ObjectToHideOnLastBullet != null){
            ObjectToHideOnLastBullet.SetActive(isActive);
        }
    }

    /// <summary>
    /// Lighter variant: it scales only by defaultAnimSpeed, stores value when alt speed is off, and
    /// leaves the sub-animators unchanged.
    /// </summary>
    public void SetSpeed(float value, bool useAltSpeed){
        if (useAltSpeed) value *= defaultAnimSpeed;
        else currentAnimationSpeed = value;


        AnimationClip clip;

        clip = Anim.clip;
        if (clip != null) Anim[clip.name].speed = value;

        clip = AdditionalAnimation.clip;
        if (clip != null) AdditionalAnimation[clip.name].speed = value;
    }




    /// <summary>
    /// Only acts in prepared single-shot mode while the trigger is held. If no shot clip is still
    /// running, the finish clip plays now. Clearing isSingleTriggerOn lets a running SingleShot
    /// play the finish clip itself when it ends.
    /// </summary>
    public override void ReleaseIfSingle(){
        if (machine.UseHidingBulletSystem || machine.UsePrepareSingleShotAnimations){
            if (isSingleTriggerOn){
                if (!Anim.IsPlaying(singleShotAnimName) && !Anim.IsPlaying(singleShot2AnimName) && !Anim.IsPlaying(singleShot3AnimName) && 
                    !Anim.IsPlaying(singleShotStartAnimName))
                {
                    PlayAnim(singleShotFinishAnimName, false, true);
                }



                isSingleShotPlaying = false;
                isSingleTriggerOn = false;
            }
        }
    }

    protected void PlayAnim(string name, bool useAltSpeed, bool UseSpecialSpeed)
    {
        // Selects the named clip as the default clip, so SetSpeed, which adjusts Anim.clip, sets
        // the speed of this clip before Play starts it.
        Anim.clip = Anim[name].clip;
        SetSpeed(currentAnimationSpeed, useAltSpeed, UseSpecialSpeed, true);
        Anim.Play();
    }

    protected void PlayAdditionalAnim(string name, bool useAltSpeed, bool UseSpecialSpeed)
    {
        // A missing clip is only logged. The clip that was already selected on AdditionalAnimation
        // then gets the new speed and is played again.
        if (AdditionalAnimation[name] == null)
        {
            Debug.Log("Animation " + name + " is called but missing");
        }
        else {
            AdditionalAnimation.clip = AdditionalAnimation[name].clip;
        }
        SetAdditionalSpeed(currentAnimationSpeed, useAltSpeed, UseSpecialSpeed);
        AdditionalAnimation.Play();
    }

    /// <summary>
    /// Unlike SetSpeed, both multipliers can apply together and nothing is stored. For example, 0.5
    /// × defaultAnimSpeed 2 × SpecialAnimationsSpeed 1.5 gives 1.5.
    /// </summary>
    public void SetAdditionalSpeed(float value, bool useAltSpeed, bool useSpecialSpeed){
        if (useAltSpeed){
            value *= defaultAnimSpeed;
        }
        if( useSpecialSpeed ){
            value *= SpecialAnimationsSpeed;
        }

        AnimationClip clip;
        

        clip = AdditionalAnimation.clip;
        if (clip != null) AdditionalAnimation[clip.name].speed = value;
    }

    /// <summary>
    /// Number of the next additional and sub-animator clip to play. Start and Reloading reset it to
    /// MinAnimationShoot.
    /// </summary>
    public int currentSubAnim;
    private bool hasShotBefore;
    
    /// <summary>
    /// The capsule is shown only while a burst that follows an earlier shot is starting, and it is
    /// hidden again when the first loop clip plays. The loop checks isShooting only at the end of
    /// each pass, so once bullets remain at least one full shot cycle plays. This loop never
    /// increments currentSubAnim; it advances only through MultyShotAdditionalEvent.
    /// </summary>
    protected override IEnumerator MultyShootLoop()
    {
        isMultyShotPlaying = true;
        PlayAnim(multyShotStartAnimName, false, true);

        if (!hasShotBefore)
        {
            SwitchAddCapulse(false);
        }
        else
        {
            SwitchAddCapulse(true);
        }

        if (!hasShotBefore || !PrepareFirstShoot)
        {
            yield return null;

            while (Anim.IsPlaying(multyShotStartAnimName)){
                yield return null;
            }
        }

        hasShotBefore = true;

        var loop = true;
        while (loop && machine.currentBullets > 0){
            PlayAnim(multyShotLoopAnimName, true);

            // Wrapping before the play means that, with the defaults, a counter of 40 plays clip
            // "4".
            if (currentSubAnim > MaxAnimationShoot){
                currentSubAnim = MinAnimationShoot;
            }

            SwitchAddCapulse(false);
            PlayAdditionalAnim(currentSubAnim.ToString(), true, false);
            PlaySubAnimInSubAnimators(currentSubAnim.ToString(), currentAnimationSpeed * defaultAnimSpeed);

            if (isBeforeLastBeforeFrame && (currentSubAnim == MaxAnimationShoot - 1)){
                foreach (var o in HideOnBeforeLastFrame){
                    o.SetActive(false);
                }
            }
            if (isLastBeforeFrame && (currentSubAnim == MaxAnimationShoot)){
                foreach (var o in HideOnLastFrame) o.SetActive(false);
            }

            yield return null;

            if (UseDualAdditionalAnimations){
                while (AdditionalAnimation.IsPlaying(currentSubAnim.ToString())){
                    yield return null;
                }
                string toPlay = currentSubAnim + "_2";
                PlayAdditionalAnim(toPlay, true, false);

                while (AdditionalAnimation.IsPlaying(toPlay)){
                    yield return null;
                }


                if (UseTripleAdditionalAnimations){
                    toPlay = currentSubAnim + "_3";
                    PlayAdditionalAnim(toPlay, true, false);
                    while (AdditionalAnimation.IsPlaying(toPlay)){
                        yield return null;
                    }
                }
            }
            else{
                while (Anim.IsPlaying(multyShotLoopAnimName)){
                    yield return null;
                }
            }

            if (!isBeforeLastBeforeFrame &&  (currentSubAnim == MaxAnimationShoot))
            {
                foreach (var o in HideOnBeforeLastFrame) o.SetActive(false);
            }
            if (!isLastBeforeFrame && (currentSubAnim > MaxAnimationShoot)) {
                foreach (var o in HideOnLastFrame) o.SetActive(false);
            }

            if (UseDoubleAnimations){
                PlayAnim(multyShotLoop2AnimName, true);
                machine.SpawnShoot();
                while (Anim.IsPlaying(multyShotLoop2AnimName)){
                    yield return null;
                }
                if (machine.currentBullets <= 1){
                    LastBullet(false);
                }
            }

            machine.MultyShotEvent();

            if (UseTripleAnimations){
                PlayAnim(multyShotLoop3AnimName, true);
                while (Anim.IsPlaying(multyShotLoop3AnimName)){
                    yield return null;
                }
            }



            if (!isShooting){
                loop = false;
            }
        }

        PlayAnim(multyShotFinishAnimName, false, true);

        yield return null;

        while (Anim.IsPlaying(multyShotFinishAnimName))
        {
            yield return null;
        }

        isMultyShotPlaying = false;
    }

    public override void MultyShotAdditionalEvent(){
        currentSubAnim++;
    }


    //---------------------------------------------------------------Reload--------------------------------------


    public override void PlayReloadAnim()
    {
        StartCoroutine(Reloading());
    }

    /// <summary>
    /// Puts the shot cycle back to its first state: hides the capsule, clears hasShotBefore, resets
    /// the counter and turns every object in both hide lists back on. The reload clip on
    /// AdditionalAnimation plays at an unscaled speed.
    /// </summary>
    private IEnumerator Reloading()
    {
        SwitchAddCapulse(false);

        if (!UseReloadBlending){
            PlayAnim(reloadAnimName, false);
        }
        else{
            // With reload blending on, a reload that starts during a burst uses the automatic
            // reload clip instead.
            if (!isMultyShooting){
                PlayAnim(reloadAnimName, false);
            }
            else{
                PlayAnim(reloadAutoAnimName, false);
            }
        }

        hasShotBefore = false;

        currentSubAnim = MinAnimationShoot;

        PlayAdditionalAnim(reloadAnimName, false,false);
        SetAdditionalActive(true);

        if (AdditionalAnimationUsesDoubleReload){
            while (AdditionalAnimation.IsPlaying(reloadAnimName)){
                yield return null;
            }

            PlayAdditionalAnim(reload2AnimName, false, false);
        }
        yield break;
    }

    private void SetAdditionalActive(bool isActive){
        foreach (var o in HideOnBeforeLastFrame){
            o.SetActive(true);
        }
        foreach (var o in HideOnLastFrame){
            o.SetActive(true);
        }
    }
}
}
