/*
 * Declares a lock on camera actions: Activate and Deactivate, the IsActionsBlocked state and an
 * OnStateChanged event.
 */
using System;

namespace Daltalia.Cameras
{
	public interface CameraActionsLocker
	{
		bool IsActionsBlocked { get; }
		event Action OnStateChanged;

		void Activate();
		void Deactivate();
	}
}
