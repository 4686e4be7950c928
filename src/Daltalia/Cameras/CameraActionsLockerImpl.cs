/*
 * Derives an "actions blocked" flag from the cursor lock state. Actions are blocked exactly when
 * the cursor is unlocked. Activate seeds the flag and starts listening to the cursor locker, and
 * Deactivate stops listening. OnStateChanged fires only on real flag transitions.
 */
using System;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
using Daltalia.ScreenMouseLockerSystem;

namespace Daltalia.Cameras
{
	public class CameraActionsLockerImpl : CameraActionsLocker
	{
		[Inject]
		readonly CursorLocker cursorLocker;

		/// <summary>
		/// Actions start blocked, so nothing acts before Activate reads the cursor state.
		/// </summary>
		bool isActionsBlocked = true;
		
		public event Action OnStateChanged;

		public CameraActionsLockerImpl()
		{
		}

		public bool IsActionsBlocked
		{
			get { return isActionsBlocked; }
			set
			{
				// Setting the same value is a no-op, so listeners never see duplicate
				// notifications.
				if (isActionsBlocked == value)
					return;

				isActionsBlocked = value;
				if(OnStateChanged != null)
					OnStateChanged();
			}
		}

		public void Activate()
		{
			// The flag is seeded from the current cursor state before subscribing, so it is
			// correct even if the cursor locker never raises a change afterwards.
			IsActionsBlocked = !cursorLocker.CursorLocked;
			cursorLocker.CursorStateChanged += OnCursorStateChanged;
			cursorLocker.Activate();
		}

		public void Deactivate()
		{
			cursorLocker.Deactivate();
			cursorLocker.CursorStateChanged -= OnCursorStateChanged;
		}

		private void OnCursorStateChanged(bool newState)
		{
			IsActionsBlocked = !newState;
		}
	}
}
