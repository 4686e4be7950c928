/*
 * Drives a weapon's legacy Animation component for the info-mode viewer. Reload, single shots,
 * automatic fire, mode switches and partial shots each play named clips, and coroutines chain the
 * clips by polling IsPlaying every frame. A remembered speed is reapplied to every clip, and clips
 * played with alternate speed are also scaled by defaultAnimSpeed. Init must supply the state
 * machine before shooting or switching modes, because those paths read its flags and call it to
 * spawn shots, hide bullets and report automatic fire. Flags shared between the coroutines and the
 * public trigger methods decide when loops end and who plays the finish clips.
 */
using UnityEngine;
using System.Collections;

namespace Talrevan.InfoMode
{
    public class InfoModeAnimations : Clickable
    {
        public Animation Anim;

        /// <summary>
        /// The last speed stored by SetSpeed without alternate speed; PlayAnim reapplies it to each
        /// clip.
        /// </summary>
        public float currentAnimationSpeed { get; protected set; }

        public bool UseInjectionAnim;

        public bool UseShootReverse;

        /// <summary>
        /// Extra multiplier for clips played with useAltSpeed. For example, currentAnimationSpeed
        /// 0.5 with defaultAnimSpeed 2 gives those clips speed 1.
        /// </summary>
        public float defaultAnimSpeed = 1f;
        public bool UseReloadBlending;

        protected InfoModeStateMachine machine;
        /// <summary>
        /// Set by StartPlayingMultyShotAnim and cleared by StopPlayingMultyShotAnim; the automatic
        /// loop checks it at the end of each cycle.
        /// </summary>
        protected bool isShooting;
        /// <summary>
        /// True after SwitchMulty and false after a successful SwitchSingle; it picks the automatic
        /// reload clip when blending is on.
        /// </summary>
        protected bool isMultyShooting;
        /// <summary>
        /// True for the whole of MultyShootLoop, including its finish clip; CheckIfIdle reads it.
        /// </summary>
        protected bool isMultyShotPlaying;
        protected bool isSingleShotPlaying;
        /// <summary>
        /// Set when a prepared single shot starts and cleared by ReleaseIfSingle. It decides
        /// whether the coroutine or the release plays the finish clip.
        /// </summary>
        protected bool isSingleTriggerOn;
        protected const string reloadAnimName = "Reload";
        protected const string reload2AnimName = "Reload2";
        protected const string reloadAutoAnimName = "Reload_Automatic";
        protected const string singleShotAnimName = "Single_Shot1";
        protected const string singleShot2AnimName = "Single_Shot2";
        protected const string singleShot3AnimName = "Single_Shot3";
        protected const string multyShotLoopAnimName = "Automatic_Shooting1";
        protected const string multyShotLoop2AnimName = "Automatic_Shooting2";
        protected const string multyShotLoop3AnimName = "Automatic_Shooting3";
        protected const string multyShotStartAnimName = "Automatic_Shooting_Start";
        protected const string multyShotFinishAnimName = "Automatic_Shooting_End";
        protected const string singleShotStartAnimName = "Single_Shot_Start";
        protected const string singleShotFinishAnimName = "Single_Shot_End";
        private const string singleSwitchAnimName = "Switch_Single_Shooting";
        private const string multySwitchAnimName = "Switch_Automatic_Shooting";
        private const string blendingSingleSwitchAnimName = "IdleSwitchSingleShooting";
        private const string blendingMultySwitchAnimName = "IdleSwitchAutomaticShooting";
        private const string isShootingParam = "isShooting";
        private const string isMultyShotParam = "isMulty";
        private const string PartialShotAnimationName = "Single_Shot";


        protected const string EjectionAnimationName = "Ejection_Bullet";
        public bool UseTripleAnimations;
        public bool UseDoubleAnimations;

    


        /// <summary>
        /// The speed that alternate-speed clips end up with.
        /// </summary>
        public float ScaledAnimationSpeed
        {
            get { return currentAnimationSpeed* defaultAnimSpeed;}
        }


        public void Init(InfoModeStateMachine m)
        {
            machine = m;
        }

        /// <summary>
        /// Starts at normal speed: stores 1 in currentAnimationSpeed and applies it to whatever
        /// clip is currently assigned.
        /// </summary>
        void Awake()
        {
            SetSpeed(1, false);
        }

        /// <summary>
        /// Assigns the named state's clip to Anim.clip before playing. This lets SetSpeed, which
        /// changes the state of Anim.clip, reach this clip. A missing name is logged, and the
        /// previously assigned clip plays again.
        /// </summary>
        protected virtual void PlayAnim(string name, bool useAltSpeed)
        {

            if (Anim[name] != null)
            {
                Anim.clip = Anim[name].clip;
            }
            else
            {
                Debug.LogError(name);
            }

            SetSpeed(currentAnimationSpeed, useAltSpeed);

            Anim.Play();
        }

        /// <summary>
        /// With useAltSpeed the value is multiplied by defaultAnimSpeed and not remembered.
        /// Otherwise it is stored unless rememberSpeed is false. Only the currently assigned clip
        /// changes speed, so later clips get their speed through PlayAnim.
        /// </summary>
        public virtual void SetSpeed(float value, bool useAltSpeed, bool rememberSpeed = true)
        {
            if (useAltSpeed)
            {
                value *= defaultAnimSpeed;
            }
            else if (rememberSpeed)
            {
                currentAnimationSpeed = value;
            }

            var clip = Anim.clip;
            if (clip != null)
            {
                Anim[clip.name].speed = value;
            }
        }

        public virtual void Reload()
        {

        }

        /// <summary>
        /// The automatic reload clip is chosen only when blending is on and the weapon is in
        /// automatic mode.
        /// </summary>
        public virtual void PlayReloadAnim()
        {
            if (!UseReloadBlending)
            {
                PlayAnim(reloadAnimName, false);
            }
            else
            {
                if (!isMultyShooting)
                {
                    PlayAnim(reloadAnimName, false);
                }
                else
                {
                    PlayAnim(reloadAutoAnimName, false);
                }
                
            }
            
        }

        public void PlaySingleShotAnim(int index)
        {
            StartCoroutine(SingleShot(index));
        }

        public virtual void ReloadStart()
        {

        }

        /// <summary>
        /// Has two variants. With bullet hiding or prepared shots, the chain is start, shot,
        /// optional second and third clips, then the finish clip if the trigger is already
        /// released. Otherwise it is shot, optional second and third clips, then optional ejection
        /// and optional reverse pose.
        /// </summary>
        protected virtual IEnumerator SingleShot(int index)
        {
            if (machine.UseHidingBulletSystem || machine.UsePrepareSingleShotAnimations)
            {
                isSingleTriggerOn = true;

                isSingleShotPlaying = true;

                PlayAnim(singleShotStartAnimName, true);

                yield return null;

                while (Anim.IsPlaying(singleShotStartAnimName))
                {
                    yield return null;
                }

                PlayAnim(singleShotAnimName, true);

                while (Anim.IsPlaying(singleShotAnimName))
                {
                    yield return null;
                }
                if (UseDoubleAnimations)
                {
                    PlayAnim(singleShot2AnimName, true);
                    // SpawnShoot is called as the second clip starts, not when it ends.
                    machine.SpawnShoot();

                    while (Anim.IsPlaying(singleShot2AnimName))
                    {
                        yield return null;
                    }
                }

                if (UseTripleAnimations)
                {
                    PlayAnim(singleShot3AnimName, true);

                    while (Anim.IsPlaying(singleShot3AnimName))
                    {
                        yield return null;
                    }
                }
                // The bullet is hidden only after the whole chain has played.
                if (machine.UseHidingBulletSystem)
                {
                    machine.HideBullet();
                }

                // If ReleaseIfSingle ran during the chain, the flag is already clear and the
                // finish clip plays here. If the trigger is still held, ReleaseIfSingle plays it
                // later.
                if (!isSingleTriggerOn)
                {
                    PlayAnim(singleShotFinishAnimName, false);
                }

                isSingleShotPlaying = false;
            }
            else
            {
                PlayAnim(singleShotAnimName, true);

                while (Anim.IsPlaying(singleShotAnimName))
                {
                    yield return null;
                }
                if (UseDoubleAnimations)
                {
                    PlayAnim(singleShot2AnimName, true);
                    machine.SpawnShoot();

                    while (Anim.IsPlaying(singleShot2AnimName))
                    {
                        yield return null;
                    }
                }

                if (UseTripleAnimations)
                {
                    PlayAnim(singleShot3AnimName, true);

                    while (Anim.IsPlaying(singleShot3AnimName))
                    {
                        yield return null;
                    }
                }

                // The ejection clip name carries the index, so index 2 plays "Ejection_Bullet2".
                // It starts without waiting for it to end.
                if (UseInjectionAnim)
                {
                    string name = EjectionAnimationName + index.ToString();
                    PlayAnim(name, true);
                }

                // Rewinds the shot clip and freezes it at speed 0, holding its first frame.
                if (UseShootReverse)
                {
                    Anim[singleShotAnimName].time = 0;
                    Anim[singleShotAnimName].speed = 0;
                    Anim.Play(singleShotAnimName);
                }
            }
        }

        /// <summary>
        /// Acts only in prepared mode while the trigger flag is set. If no start or shot clip is
        /// still playing, the chain has ended and the finish clip plays now. Otherwise the
        /// coroutine plays it when the chain ends.
        /// </summary>
        public virtual void ReleaseIfSingle()
        {
            if (machine.UseHidingBulletSystem || machine.UsePrepareSingleShotAnimations)
            {
                if (isSingleTriggerOn)
                {

                    if (!Anim.IsPlaying(singleShotAnimName) && 
                        !Anim.IsPlaying(singleShot2AnimName) && 
                        !Anim.IsPlaying(singleShot3AnimName) && 
                        !Anim.IsPlaying(singleShotStartAnimName))
                    {
                        Debug.LogWarning("too early");

                        PlayAnim(singleShotFinishAnimName, false);
                    }

                    isSingleShotPlaying = false;

                    isSingleTriggerOn = false;
                }
            }
        }

        public virtual void MultyShotAdditionalEvent()
        {
        }

        public void PlayMultyShotAnim()
        {
            StartCoroutine(MultyShootLoop());
        }

        /// <summary>
        /// Plays the start clip, then repeats shot cycles until isShooting is false at the end of a
        /// cycle, then plays the finish clip. A cycle always completes once it has begun, so at
        /// least one cycle runs even if shooting stops at once.
        /// </summary>
        protected virtual IEnumerator MultyShootLoop()
        {
            isMultyShotPlaying = true;

            PlayAnim(multyShotStartAnimName, true);

            yield return null;

            while (Anim.IsPlaying(multyShotStartAnimName))
            {
                yield return null;
            }

            var mustContinue = true;
            while (mustContinue)
            {
                PlayAnim(multyShotLoopAnimName, true);

                yield return null;
                while (Anim.IsPlaying(multyShotLoopAnimName))
                {
                    yield return null;
                }

                if (UseDoubleAnimations)
                {
                    PlayAnim(multyShotLoop2AnimName, true);
                    machine.SpawnShoot();
                    while (Anim.IsPlaying(multyShotLoop2AnimName))
                    {
                        yield return null;
                    }
                }

                // Reported once per cycle, between the second and third clips.
                machine.MultyShotEvent();

                if (UseTripleAnimations)
                {
                    PlayAnim(multyShotLoop3AnimName, true);
                    while (Anim.IsPlaying(multyShotLoop3AnimName))
                    {
                        yield return null;
                    }
                }
                if (!isShooting)
                {
                    mustContinue = false;
                }
            }

            // The finish clip plays at the remembered speed, without the defaultAnimSpeed factor.
            PlayAnim(multyShotFinishAnimName, false);

            yield return null;

            while (Anim.IsPlaying(multyShotFinishAnimName))
            {
                yield return null;
            }

            isMultyShotPlaying = false;
        }

        public void StartPlayingMultyShotAnim()
        {
            isShooting = true;
        }

        public void StopPlayingMultyShotAnim()
        {
            isShooting = false;
        }

        /// <summary>
        /// Switches to single mode only when the state machine reports CanBeMulty; SwitchMulty has
        /// no such check.
        /// </summary>
        public void SwitchSingle()
        {
            if (machine.CanBeMulty)
            {
                isMultyShooting = false;
                PlayAnim(singleSwitchAnimName, false);
            }
        }

        public void PlayPartialShotAnim(int index)
        {
            StartCoroutine(PartialShotAnim(index));
        }

        /// <summary>
        /// Plays "Single_Shot" plus the index (index 1 gives "Single_Shot1") and waits for it. When
        /// enabled, it then starts the matching ejection clip.
        /// </summary>
        private IEnumerator PartialShotAnim(int index)
        {
            string toPlay = PartialShotAnimationName + index.ToString();
            PlayAnim(toPlay, false);

            yield return null;

            while (Anim.IsPlaying(toPlay))
            {
                yield return null;
            }
            if (UseInjectionAnim)
            {
                toPlay = EjectionAnimationName + index.ToString();
                PlayAnim(toPlay, true);
            }
        }

        public void SwitchMulty()
        {
            isMultyShooting = true;
            PlayAnim(multySwitchAnimName, false);
        }

        /// <summary>
        /// Idle means no clip is playing and no automatic loop is active. The loop flag also covers
        /// the frames between the loop's clips.
        /// </summary>
        public bool CheckIfIdle
        {
            get { return !Anim.isPlaying && !isMultyShotPlaying; }
            
        }
    }
}
