/*
 * Drives a step-by-step assembly or disassembly of a model built from numbered BasicAction steps,
 * in player, demo and timed game modes chosen by GameSettings.gamePlayType. Start hands control to
 * one of the Start methods, which set currentDetailNumber and CurrentAction. Taps arrive through
 * OnTap: a first correct tap selects the detail and a second one performs it. Each action's
 * OnActionEnd returns to FinishActionHandle, which moves on through NextAction until the sequence
 * ends. StepBack undoes one step in the plain Assemble and Dissasemble modes. The shared flags
 * isActing, ActivatedAction and IncorrectAction keep taps, hints and step-backs from overlapping a
 * running action.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Daltalia.DependencyInjection;

using Talrevan.UI;
using Talrevan.InfoMode;
using Talrevan.Controllers;
using Talrevan.StateSystem.UI;

namespace Talrevan.StateSystem
{
    /// <summary>
    /// Controls actions order;
    /// </summary>
    public class ActionStarter : ClickableInject, IActionStarter
    {
        /// <summary>
        /// Set in Awake, so AnimAction and other callers reach the starter that woke most recently.
        /// </summary>
        public static ActionStarter Instance;

        /// <summary>
        /// Handed to every action's Init together with its 1-based step number.
        /// </summary>
        public Transform ModelOverlay;

        /// <summary>
        /// Ordered steps: index 0 is the first detail removed in disassembly and the last one
        /// attached in assembly.
        /// </summary>
        public List<BasicAction> ActionsList;

        /// <summary>
        /// Detail chosen by the first correct tap; while it is set, the next correct tap runs the
        /// action. It is cleared when an action finishes, on a wrong tap and on a step-back.
        /// </summary>
        public BasicAction ActivatedAction { get; set; }
        /// <summary>
        /// Last detail tapped out of order. It keeps the bad material until a correct tap or
        /// another wrong tap replaces it.
        /// </summary>
        public BasicAction IncorrectAction { get; set; }

        /// <summary>
        /// Position in the step list, read by direction. In disassembly modes it is the 0-based
        /// index of CurrentAction. In assembly modes it is 1-based, so CurrentAction is
        /// currentActionsList[currentDetailNumber - 1]. With 5 steps, disassembly runs 0..4 and
        /// assembly runs 5..1.
        /// </summary>
        private int currentDetailNumber;
        private float currentDemoTimeScale;
        /// <summary>
        /// The step that taps, hints and demo playback act on. StartActions, NextAction and the
        /// step-back handlers set it, and it is set to null when a game or demo ends.
        /// </summary>
        public BasicAction CurrentAction;

        /// <summary>
        /// Arrows shown right now, kept so the next LightArrow or HideArrow can switch them off.
        /// </summary>
        private List<Arrow> CurrentArrow;

        /// <summary>
        /// Legacy Animation whose clips are looked up by step number as a string ("1", "2", ...),
        /// plus an "IdleDiss" clip played when assembly starts.
        /// </summary>
        private Animation Anim;

        [Inject]
        private readonly GameSettings settings;
        [Inject]
        private readonly UISettings uiSettings;

        /// <summary>
        /// Speed multiplier for ForwardAction and RewindAction; RewindAction negates it to play
        /// clips backwards.
        /// </summary>
        public float AnimationsSpeed = 0.75f;

        /// <summary>
        /// Seconds a demo waits before each step after the first; the first step waits a fixed 1
        /// second instead.
        /// </summary>
        public float DemoWaitNextTime = 1.5f;

        /// <summary>
        /// Seconds a demo pauses between selecting a detail and performing its action.
        /// </summary>
        public float demoDelay = 1.5f;
        bool isDemoFirst = true;

        /// <summary>
        /// Shortcut property for game play type.
        /// </summary>
        public GamePlayType CurrentGame
        {
            get
            {
                return settings.gamePlayType;
            }
        }

        public bool IsDemo
        {
            get
            {
                return CurrentGame == GamePlayType.DemoAssemble || CurrentGame == GamePlayType.DemoDissasemble;
            }
        }

        /// <summary>
        /// True while an action runs. It blocks taps, clicks, hints and step-backs until
        /// FinishActionHandle, ForwardFinish or RewindFinish clears it.
        /// </summary>
        bool isActing;

        /// <summary>
        /// When StartActions finds this set, it clears it and skips the Assemble backward
        /// animation. StartAssemble sets it before calling StartActions, so the clip is skipped
        /// there. StartDissAssemble and StartDemo set it afterwards, so it only affects the next
        /// StartActions call.
        /// </summary>
        bool isReinited;

        bool hasBacked;
        bool hasMultyBacked;

        /// <summary>
        /// Set by HelpClick. If it is still false when GameAssemble ends, the no-hint achievements
        /// are reported.
        /// </summary>
        bool usedHints = false;

        /// <summary>
        /// Set by every out-of-order tap. Together with usedHints it gates the no-hint-no-miss
        /// achievement.
        /// </summary>
        bool missClicked = false;

        /// <summary>
        /// Init runs here, before Start, so every action has its step number and the counter its
        /// maximum before WaitAndStart picks a mode.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            Instance = this;
            Init();
        }

        void GetActionsList()
        {
            for (int var = 0; var <= ActionsList.Count; var++)
            {
                Transform des = transform.Find(var.ToString());
                if (des == null)
                {
                    Debug.LogError("No object called " + var + " found!");
                }
                else
                {
                    BasicAction action = des.GetComponent<BasicAction>();
                    if (action == null)
                    {
                        action = des.gameObject.AddComponent<AnimAction>();
                    }
                    ActionsList.Add(action);
                }
            }
        }

        void Init()
        {
            Anim = GetComponent<Animation>();

            
            if (settings.gamePlayType == GamePlayType.Dissasemble)
            {
                for (int var = 0; var < ActionsList.Count; var++)
                {
                    // Step numbers start at 1, matching the clip names used by ForwardAction,
                    // RewindAction and GetCurrentAnimTime.
                    ActionsList[var].Init(this, ModelOverlay, var + 1);
                }
            } 
            else
            {
                for (int var = 0; var < ActionsList.Count; var++)
                {
                    ActionsList[var].Init(this, ModelOverlay, var + 1);
                }
            }

            if (DetailsCounter.Instance != null)
			{
				// The counter's maximum is the number of steps.
				DetailsCounter.Instance.SetMaxDetails (ActionsList.Count);
			}
            missClicked = false;
            usedHints = false;
        }

        /// <summary>
        /// Time.time when Assemble or Dissasemble began; NextAction reports the seconds elapsed
        /// since then when that mode finishes.
        /// </summary>
        private float UATimerAssembly;

        /// <summary>
        /// Marks the game unfinished and clears the detail name, then leaves mode selection to
        /// WaitAndStart.
        /// </summary>
        void Start()
        {
            settings.IsGameFinished = false;
            StartCoroutine(WaitAndStart());
            DetailsCounter.Instance.SetDetailName(string.Empty);
        }

        private void OnDestroy()
        {
            // Puts the global time scale back to 1 so a changed scale does not outlast this
            // object.
            TimeScaleManager.SetTimeScale(1.0f);
        }

        /// <summary>
        /// Waits one frame, then runs the Start method for the current game type. GameDissasemble
        /// begins with disassembly, and only plain Assemble and Dissasemble start the analytics
        /// timer. Tutorial and GameAssemble start nothing here.
        /// </summary>
        IEnumerator WaitAndStart()
        {
            yield return null;
            if (settings.gamePlayType == GamePlayType.DemoDissasemble)
            {
                StartDemo();
            }
            if (settings.gamePlayType == GamePlayType.DemoAssemble)
            {
                StartDemoAssemble();
            }
            if (settings.gamePlayType == GamePlayType.Assemble)
            {
                StartAssemble();
                UATimerAssembly = Time.time;
            }
            if (settings.gamePlayType == GamePlayType.Dissasemble)
            {
                StartDissAssemble();
                UATimerAssembly = Time.time;
            }
            if (settings.gamePlayType == GamePlayType.GameDissasemble)
            {
                StartDissAssemble();
            }
        }

        List<BasicAction> currentActionsList;

        /// <summary>
        /// Fills currentActionsList with the steps in reverse order.
        /// </summary>
        void FormReverseQueue()
        {
            currentActionsList = new List<BasicAction>();
            for (int var = ActionsList.Count - 1; var >= 0; var--)
            {
                currentActionsList.Add(ActionsList [var]);
            }
        }

        /// <summary>
        /// Copies ActionsList into currentActionsList and points CurrentAction and the counter at
        /// currentDetailNumber, read as 1-based in assembly modes and 0-based otherwise. Callers
        /// set currentDetailNumber first. For example, StartAssemble sets it to the step count, so
        /// with 5 steps CurrentAction becomes index 4. The back button starts hidden.
        /// </summary>
        void StartActions()
        {
            // Clears any earlier running flag so the first tap of the new sequence is accepted.
            isActing = false;
            currentActionsList = new List<BasicAction> (ActionsList);
            if (isAssembleMode)
            {
                CurrentAction = currentActionsList [currentDetailNumber - 1];
                if (DetailsCounter.Instance != null)
                {
                    DetailsCounter.Instance.SetCurrentDetail (currentDetailNumber - 1);
                }
            }
            else
            {
                CurrentAction = currentActionsList [currentDetailNumber];
                if (DetailsCounter.Instance != null)
                {
                    DetailsCounter.Instance.SetCurrentDetail (currentDetailNumber);
                }
            }

            if (isReinited)
            {
                isReinited = false;
            }
            else
            {
                if (settings.gamePlayType == GamePlayType.Assemble)
                {
                    PlayBackwardAnimation();
                }
            }
            UIHelper.Instance.HideBackButton ();
        }

        /// <summary>
        /// Runs the current action at once, skipping OnTap's select-then-confirm, but only when the
        /// UI is unlocked and no action is running. Dissasemble and GameDissasemble use DoAction;
        /// Assemble and GameAssemble use AltAction.
        /// </summary>
        void ClickHandle()
        {
            if (uiSettings.UiLocked == false && isActing == false)
            {
                // Unsubscribes itself so more clicks on this action cannot start it again;
                // FinishActionHandle takes over through OnActionEnd.
                CurrentAction.OnClick -= ClickHandle;

                CurrentAction.SetMotionMaterial();
                CurrentAction.OnActionEnd += FinishActionHandle;
                if (settings.gamePlayType == GamePlayType.Dissasemble || settings.gamePlayType == GamePlayType.GameDissasemble)
                {
                    CurrentAction.DoAction ();
                }

                if (settings.gamePlayType == GamePlayType.Assemble || settings.gamePlayType == GamePlayType.GameAssemble)
                {
                    CurrentAction.AltAction ();
                }

                isActing = true;
            }
        }

        /// <summary>
        /// Runs once per finished step through OnActionEnd. It clears the running flag and
        /// refreshes collision meshes, and plays the dispatch sound in assembly. It then restores
        /// the detail's look, hides the arrows and the name, deselects the detail and unsubscribes
        /// before NextAction.
        /// </summary>
        void FinishActionHandle()
        {
            isActing = false;
            SendRecalculateEvent();
            if (settings.gamePlayType == GamePlayType.Assemble ||
                    settings.gamePlayType == GamePlayType.GameAssemble)
            {
                if (Audio.DispatchSounds.Instance != null)
                {
                    Audio.DispatchSounds.Instance.PlayNow ();
                }
            }
            CurrentAction.SetOldMaterial();
            HideArrow();

            DetailsCounter.Instance.SetDetailName(string.Empty);

            ActivatedAction = null;
            
            // This has to come before NextAction, which replaces CurrentAction. Done afterwards,
            // it would unsubscribe from the next step and leave this one subscribed.
            CurrentAction.OnActionEnd -= FinishActionHandle;
            NextAction();
        }

        /// <summary>
        /// Calls UpdateCollisionMesh on every active SkinnedCollisionHelper on this object and its
        /// children.
        /// </summary>
        private void SendRecalculateEvent()
        {
            SkinnedCollisionHelper[] helpers = GetComponentsInChildren<SkinnedCollisionHelper>();
            foreach (SkinnedCollisionHelper hlp in helpers)
            {
                hlp.UpdateCollisionMesh();
            }
        }

        /// <summary>
        /// Selects the 1-based, counting-down reading of currentDetailNumber used by StartActions,
        /// NextAction and DoDetailAction.
        /// </summary>
        private bool isAssembleMode
        {
            get
            {
                return settings.gamePlayType == GamePlayType.DemoAssemble ||
                settings.gamePlayType == GamePlayType.Assemble ||
                settings.gamePlayType == GamePlayType.GameAssemble;
            }
        }

        public void PlayDispatchSound()
        {
            if (Audio.DispatchSounds.Instance != null)
            {
                Audio.DispatchSounds.Instance.PlayNow ();
            }
        }
        
        /// <summary>
        /// Ends the sequence if the finished step was the last one; otherwise moves to the next
        /// step. The last step is reached in disassembly when currentDetailNumber is at least Count
        /// - 1, and in assembly when it is 1 or less. With 5 steps, disassembly ends after index 4
        /// and assembly after step 1, which is index 0.
        /// </summary>
        private void NextAction()
        {
            if ((currentDetailNumber >= currentActionsList.Count - 1 && isAssembleMode == false) || (currentDetailNumber <= 1 && isAssembleMode == true))
            {
                if (isAssembleMode == true)
                {
                    // Moves assembly one past its last step, so currentDetailNumber ends at 0 and
                    // the counter receives -1.
                    currentDetailNumber--;
                    DetailsCounter.Instance.SetCurrentDetail(currentDetailNumber - 1);
                }
                // Plain Dissasemble finishes: it shows the disassembled view and sends the seconds
                // since UATimerAssembly, keyed by the weapon id. If an achievement handler exists,
                // it also reports the disassembly achievement.
                if (settings.gamePlayType == GamePlayType.Dissasemble)
                {
                    settings.IsGameFinished = true;
                    UIHelper.Instance.DissasembleObjShow();
                    UASendEvent.SendEvent("WeaponDisAssemblyFinishTime", new Dictionary<string, object> () { { UAWeaponID.Instance.id, Time.time - UATimerAssembly } });
                    if (AchievementProgressHandler.Instance != null)
                    {
                        AchievementProgressHandler.Instance.CompleteDissaseble ();
                    }
                }
                else if (settings.gamePlayType == GamePlayType.Assemble)
                {
                    settings.IsGameFinished = true;
                    UIHelper.Instance.AssembleObjShow();
                    // Assemble calls DestroyDetail on the step it just finished before reporting
                    // its time and achievement.
                    CurrentAction.DestroyDetail ();
                    UASendEvent.SendEvent("WeaponAssemblyFinishTime", new Dictionary<string, object> () { { UAWeaponID.Instance.id, Time.time - UATimerAssembly } });
                    if (AchievementProgressHandler.Instance != null)
                    {
                        AchievementProgressHandler.Instance.CompeteAssemble ();
                    }
                }
                else if (settings.gamePlayType == GamePlayType.GameDissasemble)
                {
                    // Game mode chains both halves. After the last detail is removed, it switches
                    // to GameAssemble and restarts from the full step count, without marking the
                    // game finished or stopping the timer.
                    settings.gamePlayType = GamePlayType.GameAssemble;
                    StartAssemble ();
                }
                else if (settings.gamePlayType == GamePlayType.GameAssemble)
                {
                    // GameAssemble ends the whole game. It stops the timer and posts
                    // GameTimer.timer as an integer, then the no-hint achievement. The
                    // no-hint-no-miss achievement follows only if there were also no wrong taps.
                    settings.IsGameFinished = true;
                    GameTimer.Instance.StopTimer ();
                    CurrentAction = null;
                    UIHelper.Instance.GameEndObjectShow();

                    if (AchievementProgressHandler.Instance != null)
                    {
                        long time = Convert.ToInt64(GameTimer.timer);
                        AchievementProgressHandler.Instance.PostResult (time);
                    }

                    if (usedHints == false)
                    {
                        if (AchievementProgressHandler.Instance != null)
                        {
                            AchievementProgressHandler.Instance.CompeteNoHint();
                        }
                        if (missClicked == false)
                        {
                            if (AchievementProgressHandler.Instance != null)
                            {
                                AchievementProgressHandler.Instance.CompeteNoHintNoMissClicks();
                            }
                        }
                    }
                }
                else if (settings.gamePlayType == GamePlayType.DemoDissasemble)
                {
                    // Both demo modes stop on the same end screen and stop the timer.
                    CurrentAction = null;
                    UIHelper.Instance.DemoAssembleObjShow();
                    GameTimer.Instance.StopTimer ();
                }
                else if (settings.gamePlayType == GamePlayType.DemoAssemble)
                {
                    CurrentAction = null;
                    UIHelper.Instance.DemoAssembleObjShow();
                    GameTimer.Instance.StopTimer ();
                }
            }
            else
            {
                if (settings.gamePlayType == GamePlayType.DemoDissasemble ||
                    settings.gamePlayType == GamePlayType.DemoAssemble)
                {
                    // Demo steps restore the finished detail's look here.
                    CurrentAction.SetOldMaterial ();
                }
                if (settings.gamePlayType == GamePlayType.Assemble ||
                    settings.gamePlayType == GamePlayType.DemoAssemble ||
                    settings.gamePlayType == GamePlayType.GameAssemble)
                {
                    // Assembly counts down. With 5 steps and currentDetailNumber 5, finishing
                    // index 4 moves the number to 4 and CurrentAction to index 3. Only plain
                    // Assemble shows the back button.
                    currentDetailNumber--;
                    CurrentAction = currentActionsList [currentDetailNumber - 1];
                    DetailsCounter.Instance.SetCurrentDetail(currentDetailNumber - 1);
                    if (settings.gamePlayType == GamePlayType.Assemble)
                    {
                        UIHelper.Instance.ShowBackButton ();
                    }
                }
                else
                {
                    // Disassembly counts up: finishing index 0 moves to 1 and selects index 1.
                    // Only plain Dissasemble offers the back button.
                    currentDetailNumber++;
                    CurrentAction = currentActionsList [currentDetailNumber];
                    DetailsCounter.Instance.SetCurrentDetail(currentDetailNumber);
                    if (settings.gamePlayType == GamePlayType.Dissasemble)
                    {
                        UIHelper.Instance.ShowBackButton ();
                    }
                }
                if (settings.gamePlayType == GamePlayType.DemoDissasemble ||
                    settings.gamePlayType == GamePlayType.DemoAssemble)
                {
                    // Demos drive themselves: every advance schedules the select and perform taps
                    // for the new step.
                    StartCoroutine(WaitAndDoDemoAction());
                }
            }
        }

        #region StepBack
        /// <summary>
        /// Undoes the latest step, only in plain Dissasemble or Assemble and only while no action
        /// runs; other modes get just the OnClick call. It marks the game unfinished again so taps
        /// work after a completed run. The guards keep indexes in range: Dissasemble needs an
        /// earlier step (currentDetailNumber &gt; 0), and Assemble needs an attached detail above
        /// the current one (currentDetailNumber &lt; Count).
        /// </summary>
        public void StepBack()
        {
            if (uiSettings.UiLocked == false && isActing == false)
            {
                OnClick();

                if (settings.gamePlayType == GamePlayType.Dissasemble && currentDetailNumber > 0)
                {
                    HideArrow();

                    CurrentAction.SetOldMaterial();

                    // In Dissasemble, the step at the current index is driven with AltAction while
                    // the camera moves to the step at currentDetailNumber - 1. RewindFinish then
                    // moves the index back.
                    CurrentAction = currentActionsList [currentDetailNumber];

                    ActivatedAction = null;
                    isActing = true;
                    CurrentAction.OnActionEnd += RewindFinish;
                    CurrentAction.AltAction();

                    BasicAction act = currentActionsList [currentDetailNumber - 1];
                    CameraAnchorController.Instance.SetPosition (act.TargetPosition.transform.position,
                                                                      act.TargetRotation.transform.position);

                    if (settings.IsGameFinished == true)
                    {
                        settings.IsGameFinished = false;
                    }
                }

                if (settings.gamePlayType == GamePlayType.Assemble && currentDetailNumber < ActionsList.Count)
                {
                    HideArrow();

                    CurrentAction.SetOldMaterial();

                    // In Assemble, index currentDetailNumber is the detail attached just before
                    // the current one, which sits at currentDetailNumber - 1. DoAction runs it and
                    // ForwardFinish makes it current. For example, with 5 steps and
                    // currentDetailNumber 3, index 3 is undone and becomes current.
                    CurrentAction = currentActionsList [currentDetailNumber];

                    ActivatedAction = null;
                    isActing = true;
                    CurrentAction.OnActionEnd += ForwardFinish;
                    CurrentAction.DoAction();

                    BasicAction act = currentActionsList [currentDetailNumber];
                    CameraAnchorController.Instance.SetPosition (act.TargetPosition.transform.position,
                                                                      act.TargetRotation.transform.position);

                    if (settings.IsGameFinished == true)
                    {
                        settings.IsGameFinished = false;
                    }
                }
            }
        }

        /// <summary>
        /// Completes an Assemble step-back. It calls AddDetails on the undone step and increments
        /// currentDetailNumber, so CurrentAction stays that same step. The back button is hidden
        /// once the number is back at the step count.
        /// </summary>
        void ForwardFinish()
        {
            CurrentAction.AddDetails();
            CurrentAction.OnActionEnd -= ForwardFinish;
            currentDetailNumber++;
            isActing = false;
            CurrentAction = currentActionsList [currentDetailNumber - 1];
            DetailsCounter.Instance.SetCurrentDetail(currentDetailNumber - 1);
            if (currentDetailNumber < ActionsList.Count)
            {
                UIHelper.Instance.ShowBackButton();
            }
            else
            {
                UIHelper.Instance.HideBackButton();
            }
        }

        /// <summary>
        /// Completes a Dissasemble step-back. It calls DestroyDetail on the driven step, decrements
        /// currentDetailNumber, then makes the earlier step current and calls DestroyDetail on it
        /// too. The back button stays only while an earlier step remains.
        /// </summary>
        void RewindFinish()
        {
            CurrentAction.DestroyDetail ();
            CurrentAction.OnActionEnd -= RewindFinish;
            currentDetailNumber--;
            isActing = false;
            CurrentAction = currentActionsList [currentDetailNumber];
            CurrentAction.DestroyDetail();
            DetailsCounter.Instance.SetCurrentDetail(currentDetailNumber);
            if (currentDetailNumber > 0)
            {
                if (settings.gamePlayType == GamePlayType.Dissasemble)
                {
                    UIHelper.Instance.ShowBackButton();
                }
            }
            else
            {
                if (settings.gamePlayType == GamePlayType.Dissasemble)
                {
                    UIHelper.Instance.HideBackButton();
                }
            }
        }
        #endregion

        /// <summary>
        /// Plays one demo step as two taps. The first CorrectDetailHandle selects the detail,
        /// because FinishActionHandle left ActivatedAction null; the second, demoDelay seconds
        /// later, performs it. The first step waits 1 second and later ones wait DemoWaitNextTime.
        /// Arrows point forward for DemoDissasemble and backward for DemoAssemble.
        /// </summary>
        IEnumerator WaitAndDoDemoAction()
        {
            if (isDemoFirst)
            {
                isDemoFirst = false;
                yield return new WaitForSeconds (1.0f);
            }
            else
            {
                yield return new WaitForSeconds(DemoWaitNextTime);
            }

            if (settings.gamePlayType == GamePlayType.DemoDissasemble)
            {
                CorrectDetailHandle(CurrentAction, CurrentAction.ForwardArrow, true);
            } else
            {
                CorrectDetailHandle(CurrentAction, CurrentAction.BackwardArrow, true);
            }
            yield return new WaitForSeconds(demoDelay);
            if (settings.gamePlayType == GamePlayType.DemoDissasemble)
            {
                CorrectDetailHandle(CurrentAction, CurrentAction.ForwardArrow, true);
            }
            else
            {
                CorrectDetailHandle(CurrentAction, CurrentAction.BackwardArrow, true);
            }
        }

        #region animHandle
        public void PlayForwardAnimation()
        {
            StartCoroutine(ForwardAction());
        }

        /// <summary>
        /// Plays clip currentDetailNumber + 1 from its start at AnimationsSpeed. In disassembly
        /// this is the current step's 1-based number, so index 2 plays clip "3".
        /// </summary>
        IEnumerator ForwardAction()
        {
            string animName = (currentDetailNumber + 1).ToString();
            Anim[animName].speed = 1.0f * AnimationsSpeed;
            Anim[animName].normalizedTime = 0.0f;
            Anim.Play(animName);
            if (Audio.DispatchSounds.Instance != null)
            {
                Audio.DispatchSounds.Instance.PlayNow ();
            }
            yield return null;
        }

        public void PlayBackwardAnimation()
        {
            StartCoroutine(RewindAction());
        }

        /// <summary>
        /// Returns the length in seconds of the current step's clip. It turns currentDetailNumber
        /// into the 1-based clip name, unchanged in assembly and plus one in disassembly modes. If
        /// no clip has that name it returns 1 second. AnimAction waits this long before finishing
        /// an action.
        /// </summary>
        public float GetCurrentAnimTime()
        {
            int index = currentDetailNumber;
            if (settings.gamePlayType == GamePlayType.DemoDissasemble || settings.gamePlayType == GamePlayType.Dissasemble || settings.gamePlayType == GamePlayType.GameDissasemble)
            {
                index++;
            }
            string name = index.ToString();
            var animState = Anim [name];
            return animState != null ? animState.length : 1.0f;
        }

        /// <summary>
        /// Plays clip currentDetailNumber backwards: negative speed with normalizedTime 1 starts at
        /// the clip's end. In assembly this is the current step's clip, so currentDetailNumber 5
        /// plays "5".
        /// </summary>
        IEnumerator RewindAction()
        {
            string curAnim = currentDetailNumber.ToString();
            Anim[curAnim].speed = -1.0f * AnimationsSpeed;
            Anim[curAnim].normalizedTime = 1.0f;
            Anim.Play(curAnim);

            yield return null;
        }
        #endregion

        #region Start methods

        /// <summary>
        /// Resets to a fully assembled model. It detaches the previous step's click handler and
        /// look, calls AddDetails on every action, plays "IdleDiss" and counts down from Count. It
        /// runs for Assemble and after a finished GameDissasemble.
        /// </summary>
        public void StartAssemble()
        {
            if (CurrentAction != null)
            {
                CurrentAction.OnClick -= ClickHandle;
                CurrentAction.SetOldMaterial ();
            }
            foreach (BasicAction action in ActionsList)
            {
                action.AddDetails();
            }
            Anim.Play("IdleDiss");
            isReinited = true;
            this.currentDetailNumber = ActionsList.Count;
            StartActions ();
        }

        /// <summary>
        /// Starts disassembly from whatever currentDetailNumber holds, which is 0 on first start.
        /// </summary>
        public void StartDissAssemble()
        {
            if (CurrentAction != null)
            {
                CurrentAction.OnClick -= ClickHandle;
                CurrentAction.SetOldMaterial ();
            }
            StartActions ();
            isReinited = true;
        }

        /// <summary>
        /// Forces DemoDissasemble and schedules the first demo step; currentDetailNumber is not
        /// reset here.
        /// </summary>
        public void StartDemo()
        {
            if (CurrentAction != null)
            {
                CurrentAction.OnClick -= ClickHandle;
                CurrentAction.SetOldMaterial ();
            }
            settings.gamePlayType = GamePlayType.DemoDissasemble;
            StartActions();

            isReinited = true;
            StartCoroutine(WaitAndDoDemoAction());
        }
        #endregion

        #region arrow

        /// <summary>
        /// Switches off the arrows shown before and shows arr instead; a null arr only clears them.
        /// </summary>
        void LightArrow(List<Arrow> arr)
        {
            if (CurrentArrow != null)
            {
                foreach (Arrow item in CurrentArrow)
                {
                    item.gameObject.SetActive(false);
                }
            }

            CurrentArrow = null;
            if (arr != null)
            {
                CurrentArrow = arr;
                foreach (Arrow item in CurrentArrow)
                {
                    item.gameObject.SetActive(true);
                }
            }
        }

        void HideArrow()
        {
            if (CurrentArrow != null)
            {
                foreach (Arrow item in CurrentArrow)
                {
                    item.gameObject.SetActive(false);
                }
                CurrentArrow = null;
            }
        }

        #endregion

        #region OnTap
        /// <summary>
        /// Called when detail gets tapped;
        /// </summary>
        /// <param name="b">Tapped detail.</param>
        public void OnTap(BasicAction b)
        {
            // Ignored in Tutorial, in both demo modes and once the game is finished. A tap on the
            // current step goes to CorrectDetailHandle with the arrows for the mode's direction; a
            // tap on any other detail counts as a miss.
            if (settings.gamePlayType != GamePlayType.Tutorial && settings.gamePlayType != GamePlayType.DemoAssemble && settings.gamePlayType != GamePlayType.DemoDissasemble && settings.IsGameFinished == false)
            {
                if (b == CurrentAction)
                {
                    if (settings.gamePlayType == GamePlayType.Assemble || settings.gamePlayType == GamePlayType.GameAssemble)
                    {
                        CorrectDetailHandle(b, b.BackwardArrow, true);
                    }
                    else
                    {
                        CorrectDetailHandle(b, b.ForwardArrow, true);
                    }
                }
                else
                {
                    HideArrow();
                    IncorreсtDetailClick(b);
                }
            }
        }

        /// <summary>
        /// Two-stage confirm: with nothing activated it activates b and highlights it, and with a
        /// detail already activated it performs the step if doAction is true. HelpClick passes
        /// false, so a hint can only select. The method also lights the arrows and clears the
        /// wrong-tap highlight.
        /// </summary>
        void CorrectDetailHandle(BasicAction b, List<Arrow> arr, bool doAction)
        {
            LightArrow(arr);
            if (IncorrectAction != null)
            {
                IncorrectAction.SetOldMaterial();
                IncorrectAction = null;
            }

            if (ActivatedAction == null)
            {
                ActivatedAction = b;
                SetClickable();
            }
            else
            {
                if (doAction == true)
                {
                    // Performs CurrentAction rather than b; OnTap and the demo only pass
                    // CurrentAction as b.
                    DoDetailAction();
                }
            }
        }

        /// <summary>
        /// Detail gets clickable state;
        /// </summary>
        void SetClickable()
        {
            CurrentAction.SetClickableMaterial();

            // Shows the step's name and points the camera at its target position and rotation
            // anchors.
            DetailsCounter.Instance.SetDetailName(CurrentAction.DetailName);
            CameraAnchorController.Instance.SetPosition (CurrentAction.TargetPosition.transform.position,
                                                              CurrentAction.TargetRotation.transform.position);
        }

        /// <summary>
        /// Same camera move as SetClickable for the current step; CurrentAction must not be null.
        /// </summary>
        public void SetCamera()
        {
            CameraAnchorController.Instance.SetPosition(CurrentAction.TargetPosition.transform.position,
                                                             CurrentAction.TargetRotation.transform.position);
        }

        /// <summary>
        /// Called when clickable detail gets tapped;
        /// </summary>
        void DoDetailAction()
        {
            // Ignored while another action runs, so a quick double tap cannot start the step
            // twice.
            if (isActing == false)
            {
                CurrentAction.SetMotionMaterial();
                HideArrow();
                CurrentAction.OnActionEnd += FinishActionHandle;
                if (isAssembleMode == false)
                {
                    CurrentAction.DoAction();
                }
                if (isAssembleMode == true)
                {
                    CurrentAction.AltAction ();
                }
                isActing = true;
            }
        }

        /// <summary>
        /// Called when detail gets tapped out of order;
        /// </summary>
        /// <param name="b">Tapped detail.</param>
        void IncorreсtDetailClick(BasicAction b)
        {
            // Drops any selection, so a later correct tap must select again. It restores the
            // previous wrong detail, marks b instead and shows b's name. The miss flag stays set
            // for the rest of the game.
            if (ActivatedAction != null)
            {
                ActivatedAction.SetOldMaterial();
                ActivatedAction = null;
            }
            if (IncorrectAction != null)
            {
                IncorrectAction.SetOldMaterial();
            }
            IncorrectAction = b;

            this.missClicked = true;

            DetailsCounter.Instance.SetDetailName(b.DetailName);
            b.SetBadMaterial();
        }

        #endregion

        #region Assemble
        /// <summary>
        /// Forces DemoAssemble, resets to the assembled model through StartAssemble and schedules
        /// the first demo step.
        /// </summary>
        public void StartDemoAssemble()
        {
            settings.gamePlayType = GamePlayType.DemoAssemble;
            StartAssemble();
            StartCoroutine(WaitAndDoDemoAction());
        }

        #endregion

        /// <summary>
        /// Hint button. Once the UI is unlocked and the game is unfinished, it counts as hint use
        /// even if nothing else follows. Outside Tutorial and the demos, and while no action runs,
        /// it points the camera at the current step and selects it with arrows without performing
        /// it. In the game modes it also adds a timer penalty.
        /// </summary>
        public void HelpClick()
        {
            if (uiSettings.UiLocked == false)
            {
                if (settings.IsGameFinished == false)
                {
                    OnClick();
                    usedHints = true;
                    if (isActing == false && settings.gamePlayType != GamePlayType.Tutorial && settings.gamePlayType != GamePlayType.DemoAssemble && settings.gamePlayType != GamePlayType.DemoDissasemble)
                    {
                        if (CurrentAction != null)
                        {
                            CameraAnchorController.Instance.SetPosition(CurrentAction.TargetPosition.transform.position,
                                CurrentAction.TargetRotation.transform.position);
                            if (settings.gamePlayType == GamePlayType.Assemble || settings.gamePlayType == GamePlayType.GameAssemble)
                            {
                                CorrectDetailHandle(CurrentAction, CurrentAction.BackwardArrow, false);
                            }
                            else
                            {
                                CorrectDetailHandle(CurrentAction, CurrentAction.ForwardArrow, false);
                            }
                        }
                        if (settings.gamePlayType == GamePlayType.GameAssemble || settings.gamePlayType == GamePlayType.GameDissasemble)
                        {
                            GameTimer.Instance.AddPenalty();
                        }
                    }
                }
            }
        }
    }
}
