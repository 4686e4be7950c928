/*
 * Exposes injected services as graph nodes. Two nodes look up an action through the actions
 * manager by type name and action name, then invoke it. Two nodes read the camera manager's active
 * camera. One node forwards lock and unlock calls to the cursor locker. Services arrive through
 * fields marked for injection, so those fields must be filled before any node method runs.
 */
using Daltalia;
using Daltalia.DependencyInjection;
using Daltalia.Cameras;
using Daltalia.ActionsSystem;
using UnityEngine.UI;
using System;
using Daltalia.Input;
using static Daltalia.Input.Mouse;
using UnityEngine;
using System.Linq;
using Daltalia.ApplicationStates;
using static Daltalia.ApplicationStates.ApplicationFSM;
using Daltalia.ContentStates;
using Daltalia.FSM;

[NodePath("Actions/Actions System")]
[FriendlyName("Call Action","")]
public class uScriptAct_CallAction : uScriptLogicInject 
{
    [Inject]
	private Daltalia.ActionsSystem.ActionsManager actionsManager;
	public uScriptAct_CallAction()
	{
	}

	/// <summary>
	/// True only after the last Call both resolved the action and invoked it without an exception;
	/// it is reset at the start of each call.
	/// </summary>
	public bool Out
	{
		get;
		private set;
	}

    public void Call(string typeName, string actionName, object[] paramList)
    {
	    this.Out = false;
	    
	    // Type.GetType needs an assembly-qualified name for types outside the calling assembly and
	    // mscorlib; otherwise it returns null, the error below is logged, and Out stays false.
	    var type = Type.GetType(typeName);

        if (type == null)
        {
            Debug.LogError(string.Format("Type [{0}] not found, while looking for action [{1}]", typeName, actionName));
            return;
        }

	    var action = this.actionsManager.FindAction(type, actionName);

        if (action == null)
        {
            Debug.LogError(string.Format("Action [{0}] inside type [{1}] not found", actionName, typeName));
            return;
        }

	    // An exception from the action is logged rather than propagated, so Out stays false and
	    // the graph carries on.
	    try
	    {
            action.Invoke(paramList);
            this.Out = true;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }
}

[NodePath("Actions/Actions System")]
[FriendlyName("Call Action With Float Param","")]
public class uScriptAct_CallActionWithFloatParam : uScriptLogicInject 
{
    [Inject]
    private readonly ActionsManager actionsManager;
    private bool success;

    public bool Out
	{
        get { return success; }
	}

	/// <summary>
	/// Wraps the float in a one-element argument array, so the action it finds must take a single
	/// float parameter.
	/// </summary>
	public void Call(string typeName, string actionName, float value)
	{
	    success = false;

	    var type = Type.GetType(typeName);

	    if (type == null)
	    {
	        UnityEngine.Debug.LogError(string.Format("Type [{0}] not found, while looking for action [{1}]", typeName, actionName));
	        return;
	    }

	    var action = actionsManager.FindAction(type, actionName);

	    if (action == null)
	    {
	        UnityEngine.Debug.LogError(string.Format("Action [{0}] inside type [{1}] not found", actionName, typeName));
	        return;
	    }

        // Set before invoking, so Out reports that the action was found; an exception from Invoke
        // is not caught in this method.
        success = true;

        action.Invoke(new object[] { value });
	}
}

[NodePath("Actions/Cameras")]
[FriendlyName("Get Active Camera")]
public class uScriptAct_GetActiveCamera : uScriptLogicInject 
{
	[Inject]
	private readonly Daltalia.Cameras.CameraManager cameraManager;
	public uScriptAct_GetActiveCamera()
	{
	}

    public bool Out
    {
        get { return true; }
    }

	/// <summary>
	/// Yields the GameObject that holds the active camera's Transform, or null when the camera
	/// manager has no active camera.
	/// </summary>
	public void In(out GameObject camera)
	{
		DaltaliaCamera activeCamera = cameraManager.ActiveCamera;

		if (activeCamera == null)
		{
			camera = null;
			return;
		}

		camera = activeCamera.FindComponent<Transform>().gameObject;
	}
}

[NodePath("Actions/Cameras")]
[FriendlyName("Get Active Camera Component", "Get Active Camera Component for camerasManager current camera")]
public class uScriptAct_GetActiveCameraComponent : uScriptLogicInject 
{
	[Inject]
	private readonly Daltalia.Cameras.CameraManager cameraManager;
	public uScriptAct_GetActiveCameraComponent()
	{
	}

    public bool Out
    {
        get { return true; }
    }

    /// <summary>
    /// Unlike Get Active Camera, a missing active camera is logged as an error here, and the output
    /// is null in that case.
    /// </summary>
    public void In([FriendlyName("Camera", "The Camera GameObject to cast the ray from.")] out Camera Camera)
    {
        DaltaliaCamera activeCamera = cameraManager.ActiveCamera;

        if (activeCamera == null)
        {
            UnityEngine.Debug.LogError("No camera component found");
            Camera = null;
            return;
        }

        Camera = activeCamera.FindComponent<Camera>();
    }
}

[NodePath("Actions/Cameras")]
[FriendlyName("Cursor  Locker", "")]
public class uScript_CursorLocker : uScriptLogicInject 
{
    [Inject]
    private readonly CursorLocker cursorLocker;
	public uScript_CursorLocker()
	{
	}

	/// <summary>
	/// Both calls go straight to the injected cursor locker, so the lock state is kept there rather
	/// than in this node.
	/// </summary>
	public void Lock()
	{
		this.cursorLocker.Lock();
	}

	public void Unlock()
	{
		this.cursorLocker.Unlock();
	}
}
