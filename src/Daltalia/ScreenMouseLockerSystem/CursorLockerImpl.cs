/*
 * Locks the screen cursor only while both a lock request and at least one user exist. Every call
 * recomputes that state, and Apply writes Screen.lockCursor and raises CursorStateChanged only
 * when the state differs. The module registers it as a singleton, so all users share one count.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.ScreenMouseLockerSystem
{
	public class CursorLockerImpl : CursorLocker
	{
		int users;
		bool lockRequested;

		public event Action<bool> CursorStateChanged = a => { };

		public bool CursorLocked
		{
			get { return Screen.lockCursor; }
		}

		public void Activate()
		{
			users++;
			Apply();
		}

		public void Deactivate()
		{
			// An extra Deactivate at zero is ignored, so the count never goes negative.
			if (users > 0)
				users--;
			Apply();
		}

		public void Lock()
		{
			lockRequested = true;
			Apply();
		}

		public void Unlock()
		{
			lockRequested = false;
			Apply();
		}

		void Apply()
		{
			var locked = lockRequested && users > 0;
			if (Screen.lockCursor == locked)
				return;
			Screen.lockCursor = locked;
			CursorStateChanged(locked);
		}
	}

	public class CursorLockerModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<CursorLocker, CursorLockerImpl>(new LifetimeSingleton());
		}
	}
}
