/*
 * Runs the info-mode weapon: single or automatic fire, reloading, x-ray view and animation speed,
 * keeping the bullet count in step with the UI and optional per-bullet objects. Buttons call the
 * public methods. Coroutines set isActing while a shot or reload animation plays and poll
 * anim.CheckIfIdle, and the input methods return early while it is set. Callbacks such as
 * FinishShot, MultyShotEvent and CompleteReload, forwarded by StateMachineEventsHelper, change the
 * count at the right moment. The static Instance and delegates let other components reach it; in
 * demo mode Update fires and reloads by itself.
 */
using Talrevan.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Daltalia.DependencyInjection;

namespace Talrevan.InfoMode
{
	public class InfoModeStateMachine : ClickableInject {
		public bool isDemo;
		/// <summary>
		/// Seconds since the last demo reload; the value is only logged.
		/// </summary>
		private float demoTime;

		/// <summary>
		/// Set in Awake; with several instances the last one to wake wins.
		/// </summary>
		public static InfoModeStateMachine Instance;
		public int currentBullets { get; private set; }
		public InfoModeUI ui;
		public InfoModeAnimations anim;
		public InfoModePrefabSpawner spawner;
		public InfoModeSoundsPlayer sounds;
		public bool isXray { get; private set; }
		public InfoModeXRaysToggle xRays;
		private InfoModeBullerShooter bulletShooter;

		public bool UseHidingBulletSystem;

		[Inject] private readonly UISettings uiSettings;

		private bool isActing { get { return _isacting; } set { _isacting = value; } }
		private bool _isacting;
		private Coroutine singleShotRoutine;

		public bool UsePrepareSingleShotAnimations;
		public bool UsePartialShootAnimations;
		public bool MustReloadEmpty;

		private bool isMultyShooting;
		/// <summary>
		/// Set by ShootHold even while busy, and cleared by ShootRelease or by MultyShotEvent on an
		/// empty magazine; while true it keeps an automatic burst looping.
		/// </summary>
		private bool isHoldingShoot;
		public GameObject BulletsObject;
		private List<Bullet> bulletsList;

		public delegate  void _speedChangeDelegate(float value);
		public delegate  void _xRaysDelegate(bool isOn);
		/// <summary>
		/// Static, so subscribers must remove themselves on destroy, as SpawnsSpeedAdjuster and
		/// XRaysPrefabHelper do, or the delegate keeps them referenced.
		/// </summary>
		public static _speedChangeDelegate OnSpeedChanged;
		public static _xRaysDelegate OnXRayToggled;

		public ShootingType shootingType = ShootingType.single;

		public bool CanBeMulty = true;
		public bool StartFull = true;
		public int BulletsCount = 1;

		protected override void Awake() {
			base.Awake();
			bulletShooter = GetComponent<InfoModeBullerShooter>();
			Instance = this;

			Init();
			isXray = false;
			// Starts with a full magazine, or empty so that the first action must be a reload.
			if (StartFull) {
				currentBullets = BulletsCount;
			} else {
				currentBullets = 0;
			}

			// Created here so that Start's InitBullets has a list to fill.
			bulletsList = new List<Bullet>();
		}

		void Start() {
			if (UseHidingBulletSystem) {
				InitBullets();
			}

			setBullets();
			// Without CanBeMulty the fire mode stays whatever shootingType was set to in the
			// inspector.
			if (CanBeMulty) {
				if (isDemo) {
					SetMultyShot();
				} else {
					SetSingleShot();
				}
			}

			if (MustReloadEmpty) {
				ui.HideReloadButton();
			}
		}

		void Init() {
			if (ui != null) {
				ui.Init(this);
			}

			if (anim != null) {
				anim.Init(this);
			}

			if (spawner != null) {
				spawner.Init(this);
			}

			if (sounds != null) {
				sounds.Init(this);
			}
		}

		private void setBullets() {
			if (ui != null) {
				ui.SetBullets(currentBullets, BulletsCount);
			}
		}

		public void ToggleXRays() {
			if (xRays == null) {
				return;
			}
			if (isXray) {
				isXray = false;
				xRays.SetNormal();
			} else {
				isXray = true;
				xRays.SetXRay();
			}

			if (OnXRayToggled != null) {
				OnXRayToggled(isXray);
			}

		    if (AchievementProgressHandler.Instance != null)
		    {
		        AchievementProgressHandler.Instance.HasXRays();
		    }
		}

		public void SetSpeed(float value) {
			anim.SetSpeed(value, false, true);

			if (OnSpeedChanged != null) {
                OnSpeedChanged(value);
			}

		    if (AchievementProgressHandler.Instance != null)
		    {
                AchievementProgressHandler.Instance.HasSlowed();
		    }
		}

		public void SpeedEvent() {
      Debug.LogWarning("speed event");
      anim.SetSpeed(1, false, false);
		}

		void InitBullets() {
			// Child order is bullet order. HideBullet hides index currentBullets - 1, so the last
			// child goes first, and there must be at least BulletsCount children.
			foreach (Transform transform in BulletsObject.transform.Children()) {

				var behaviour = transform.transform.GetComponent<Bullet>();
				if (behaviour == null) {
					behaviour = transform.gameObject.AddComponent<Bullet>();
				}
				bulletsList.Add(behaviour);
			}
		}

		/// <summary>
		/// Only starts the reload animation; the count is refilled when CompleteReload is called.
		/// </summary>
		public virtual void Reload() {
			if (uiSettings.UiLocked || isActing) {
				return;
			}
			OnClick();

			StartCoroutine(Reloading());
		    if (AchievementProgressHandler.Instance != null)
		    {
                AchievementProgressHandler.Instance.HasReloaded();
		    }
		}

		IEnumerator Reloading() {
			isActing = true;
			anim.ReloadStart();
			anim.PlayReloadAnim();

			// Waits one frame before polling so the just-started animation is not read as idle.
			yield return null;

			while (!anim.CheckIfIdle) {
				yield return null;
			}

			isActing = false;

			if (MustReloadEmpty) {
				ui.HideReloadButton();
			}
			demoTime = 0;
		}

		public void CompleteReload() {
			StopCoroutine(Reloading());
			// Refills to the full magazine regardless of how many were left.
			currentBullets = BulletsCount;

			if (UseHidingBulletSystem) {
				ShowAllBullets();
			}

			anim.Reload();
			setBullets();
		}

		public virtual void ShootClick() {
			if (uiSettings.UiLocked || isActing) {
				return;
			}
      // Clicks on an empty magazine are ignored; reloading is the only way back.
      if (currentBullets <= 0) {
        return;
      }

			if (shootingType == ShootingType.single) {
				singleShotRoutine = StartCoroutine(SingleShot());

			}
			if (shootingType == ShootingType.multy) {
				StartCoroutine(MultyShot());
			}
            if (AchievementProgressHandler.Instance != null)
            {
                AchievementProgressHandler.Instance.HasFired();
            }            
		}

		public virtual void ShootHold() {
			isHoldingShoot = true;
			if (isActing) {
				return;
			}
			ShootClick();
		}

		public virtual void ShootRelease() {
			isHoldingShoot = false;
			if (shootingType == ShootingType.single && anim != null) {
				anim.ReleaseIfSingle();
			}
		}

		/// <summary>
		/// In demo mode it reloads when empty and idle, and otherwise holds fire every frame. In
		/// automatic mode a held trigger re-calls ShootClick each frame. The isActing check makes
		/// that a no-op while a burst runs, so the next burst starts as soon as the current one
		/// ends.
		/// </summary>
		private void Update() {
			if (isDemo) {
				demoTime += Time.deltaTime;
				if (currentBullets <= 0) {
					if (!isActing) {
						Debug.Log(demoTime);
						demoTime = 0;
						Reload();
					}
				} else {
					ShootHold();
				}
			}

			if (isHoldingShoot) {
				if (shootingType == ShootingType.multy) {
					ShootClick();
				}
			}
		}

		IEnumerator SingleShot() {
			isActing = true;
			if (!UsePartialShootAnimations) {
				// The animation number is shots already fired plus one: with 5 max and 5 left it
				// is 1, and with 2 left it is 4.
				anim.PlaySingleShotAnim(BulletsCount - currentBullets + 1);
			} else {
				anim.PlayPartialShotAnim(BulletsCount - currentBullets + 1);
			}
			
			yield return null;
			while (!anim.CheckIfIdle) {
				yield return null;
			}

			// The bullet is spent only once the animation returns to idle, unless FinishShot ended
			// the coroutine earlier.
			DecreaseBullets();
			setBullets();

			isActing = false;
		}

		/// <summary>
		/// Ends a single shot early; stopping the coroutine first keeps it from decrementing the
		/// count a second time.
		/// </summary>
		public void FinishShot() {
			if (singleShotRoutine != null) {
				StopCoroutine(singleShotRoutine);
				singleShotRoutine = null;
			}
			isActing = false;
			DecreaseBullets();
			setBullets();
		}

		private void DecreaseBullets() {
			currentBullets--;
			if (MustReloadEmpty) {
				if (currentBullets > 0) {
					ui.HideReloadButton();
				} else {
					ui.ShowReloadButton();
				}
			}
		}

		public void PlayDetachSound() {
			if (sounds != null) {
				sounds.PlayDetach();
			}
		}

		public void PlayCapsulSound() {
			if (sounds != null) {
				sounds.PlayCapsul();
			}
		}

		public void PlayTrombovkaSound() {
			if (sounds != null) {
				sounds.PlayTrombovka();
			}
		}

		public void PlayRotateSound() {
			if (sounds != null) {
				sounds.PlayRotate();
			}
		}

		public void PlayInsertSound() {
			if (sounds != null) {
				sounds.PlayInsert();
			}
		}

		public void PlayAccessionSound() {
			if (sounds != null) {
				sounds.PlayAccession();
			}
		}

		public void PlayShootSound() {
			if (sounds != null) {
				sounds.PlayShot();
			}
		}

		public void PlaySwitchSound() {
			if (sounds != null) {
				sounds.PlaySwitch();
			}
		}

		public void PlayBoltSound() {
			if (sounds != null) {
				sounds.PlayBolts();
			}
		}

		IEnumerator MultyShot() {
			isActing = true;
			isMultyShooting = true;
			anim.StartPlayingMultyShotAnim();
			anim.PlayMultyShotAnim();
			yield return null;
			// Loops while the burst is on or the trigger is held, and only while the animation is
			// busy and bullets remain.
			while ((isMultyShooting || isHoldingShoot) && (!anim.CheckIfIdle && currentBullets>0)) {
				yield return null;
			}
			anim.StopPlayingMultyShotAnim();
			isActing = false;
		}

		/// <summary>
		/// Called once per automatic shot. HideBullet runs before the decrement, so the index it
		/// uses is the bullet being fired. Releasing the trigger stops the animation and clears
		/// isMultyShooting, which ends MultyShot's loop on its next check.
		/// </summary>
		public void MultyShotEvent() {
      if (currentBullets <= 0) {
        isHoldingShoot = false;
        return;
      }

			if (isMultyShooting) {
				HideBullet();
				DecreaseBullets();
				setBullets();
				anim.MultyShotAdditionalEvent();
			}
			if (!isHoldingShoot) {
				anim.StopPlayingMultyShotAnim();
				isMultyShooting = false;
      }
		}

		public void SpawnShoot() {
			spawner.Spawn(false);
			if (bulletShooter != null) {
				bulletShooter.Shoot();
			}
		}

		public void SpawnBullets() {
			spawner.Spawn(true);
		}

		/// <summary>
		/// With 3 bullets left it hides index 2; with 0 left nothing is hidden.
		/// </summary>
		public void HideBullet() {
			if (UseHidingBulletSystem) {
				var num = currentBullets - 1;
				if (num >= 0) {
					bulletsList[num].HideMe();
				}
			}
		}

		private void ShowAllBullets() {
			foreach (var bullet in bulletsList) {
				bullet.ShowMe();
			}
		}

		public void SetSingleShot() {
			if (uiSettings.UiLocked || isActing) {
				return;
			}
			PlaySwitchSound();
			shootingType = ShootingType.single;
			if (ui != null) {
				ui.ShowSingleShot();
			}

			anim.SwitchSingle();			
		}

		public void SetMultyShot() {
			if (uiSettings.UiLocked || isActing) {
				return;
			}
			PlaySwitchSound();
			shootingType = ShootingType.multy;
			ui.ShowMultyShot();

			anim.SwitchMulty();
		}		
	}
}
