/*
 * A camera whose action subscription also depends on a shared locker. Actions stay unsubscribed
 * while the locker reports them as blocked, and the locker is activated and deactivated together
 * with this component's enable state.
 */
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	public class ActionsLockableCamera : DaltaliaCameraImpl
	{
		[Inject]
		readonly CameraActionsLocker cameraActionsLocker;

		protected override bool IsNeedSubscribeActions()
		{
			// The locker's blocked flag is checked first, so a blocked locker turns the
			// subscription off whatever the base class decides.
			return !cameraActionsLocker.IsActionsBlocked && base.IsNeedSubscribeActions();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// Subscribing before Activate means the state change raised inside Activate already
			// reaches UpdateActionsSubscription.
			cameraActionsLocker.OnStateChanged += UpdateActionsSubscription;
			cameraActionsLocker.Activate();
		}

		protected override void OnDisable()
		{
			cameraActionsLocker.Deactivate();
			cameraActionsLocker.OnStateChanged -= UpdateActionsSubscription;
			base.OnDisable();
		}
	}
}
