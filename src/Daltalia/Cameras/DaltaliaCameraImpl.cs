using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	/// <summary>
	/// A camera whose parts take actions while the camera is on: subclasses name them in UpdateActionsSubscription.
	/// </summary>
	public class DaltaliaCameraImpl : UnityCamera
	{
		[Inject]
		readonly ActionsManager actionsManager;

		private bool enabledForActions;

		protected virtual bool IsNeedSubscribeActions()
		{
			return enabledForActions;
		}

		protected virtual void UpdateActionsSubscription()
		{
		}

		protected void SubscribeUnsubscribeActions(params object[] instances)
		{
			actionsManager.Subscribe(IsNeedSubscribeActions(), instances);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			enabledForActions = true;
			UpdateActionsSubscription();
		}

		protected override void OnDisable()
		{
			enabledForActions = false;
			UpdateActionsSubscription();
			base.OnDisable();
		}
	}
}
