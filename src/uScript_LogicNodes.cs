/*
 * Collects standalone graph nodes for quality settings, object instantiation, the cursor,
 * per-frame driving, cameras, float helpers, content states and application state transitions.
 * Most nodes act once when their input is called and report an Out that is always true. The
 * content state nodes search every state's substates by name and act on the first match. The two
 * application state nodes ask ApplicationFSM to transit to Navigation or its Fly substate, passing
 * a UnityCamera for Fly and logging failed transitions.
 */
using Daltalia;
using Daltalia.DependencyInjection;
using Daltalia.Cameras;
using UnityEngine.UI;
using System;
using Daltalia.Input;
using UnityEngine;
using System.Linq;
using Daltalia.ApplicationStates;
using static Daltalia.ApplicationStates.ApplicationFSM;
using Daltalia.ContentStates;
using Daltalia.FSM;

[NodePath("Actions/Application/Quality Settings")]
[FriendlyName("Set Shadow Distance", "Sets the Shadow Distance on the current Quality Settings.")]
public class uScriptAct_QualitySettingsSetShadowDistance : uScriptLogic
{
	public bool Out
	{
		get 
		{ 
			return true;
		}
	}

	/// <summary>
	/// Applies to the quality level active at call time; switching quality levels afterwards can
	/// replace the value.
	/// </summary>
	public void In([FriendlyName("Value", "")] float Value)
	{
		UnityEngine.QualitySettings.shadowDistance = Value;
	}
}

[NodePath("Actions/Game Object/Instantinate")]
[FriendlyName("Instantinate","")]
public class uScriptAct_Instantinate : uScriptLogicInject 
{
	public uScriptAct_Instantinate()
	{
	}

	public bool Out
	{
		get;
		private set;
	}

    /// <summary>
    /// Out turns true whenever a template was given; a null template logs an error and leaves the
    /// instance null and Out false.
    /// </summary>
    public void Instantinate(GameObject template, out GameObject instance, bool activateItem)
    {
	    this.Out = false;

        if (template == null)
        {
            Debug.LogError("Can't instantinate object, no template specified");
            instance = null;
            return;
        }
	    
	    instance = GameObject.Instantiate(template);

	    if (instance == null)
	    {
            Debug.LogError(string.Format("Can't instantinate object via template [{0}]", template));
	    }
	    else if (activateItem)
        {
            // Instantiate copies the template's active state, so with activateItem false a clone
            // of an inactive template stays inactive.
            instance.SetActive(true);
        }

	    this.Out = true;
	}
}

[NodePath("Actions/Screen")]
[FriendlyName("Set Cursor", "Sets cursor to the defined texture.")]
public class uScriptAct_SetCursor : uScriptLogic 
{
	public uScriptAct_SetCursor()
	{
	}

	public bool Out
	{
		get 
		{ 
			return true;
		}
	}

	public void In (
		Texture2D cursorImage, 
		Vector2 hotSpot
	)
	{
		// CursorMode.Auto uses a hardware cursor where the platform supports it and a software
		// cursor otherwise; hotSpot is the click point offset in texture pixels.
		Cursor.SetCursor(cursorImage, hotSpot, CursorMode.Auto);
	}
}

[NodePath("Actions/Utilities")]
[FriendlyName("Updater")]
public class uScriptAct_Updater : uScriptLogic 
{
	/// <summary>
	/// Shared by OnUpdate and Driven: Begin sets it and End clears it, so the node reports updating
	/// only between those two calls.
	/// </summary>
	private bool updating = false;

	public uScriptAct_Updater()
	{
	}

	public bool Out
	{
		get 
		{ 
			return true;
		}
	}

	public bool OnUpdate
	{
		get 
		{ 
			return updating;
		}
	}




	public void Begin()
	{
		updating = true;
	}
	
	public void End()
	{
		updating = false;
	}

	/// <summary>
	/// Returns the same flag as OnUpdate, so the node stays driven from Begin until End.
	/// </summary>
	[Driven]
	public bool Driven()
	{
		return updating;
	}

}

[NodePath("Actions/Cameras")]
[FriendlyName("Camera Teleport")]
public class uScriptAct_CameraTeleport : uScriptLogic 
{
	public uScriptAct_CameraTeleport()
	{
	}

	public bool Out
	{
		get
		{ 
			return true;
		}
	}

	/// <summary>
	/// True only when the passed object carries a UnityCamera component and the teleport was
	/// requested.
	/// </summary>
	public bool Success { get; private set; }

	public void In (
		GameObject camera, 
		Vector3 position, 
		Quaternion rotation
		)
	{
		Success = false;

		if (camera == null)
		{
			Debug.LogError("Game object, that contains unity camera must be passed to this socket");
			return;
		}

		// The component must sit on the passed object itself; GetComponent does not search
		// children or parents.
		var cameraComponent = camera.GetComponent<UnityCamera>();

		if (cameraComponent == null)
		{
			Debug.LogError("Game object, passed to this socket must contains UnityCamera component");
			return;
		}

		Success = true;

		cameraComponent.Teleport(position, rotation);
	}
}

[NodePath("Actions/Cameras")]
[FriendlyName("Daltalia Camera Initializer")]
public class uScriptAct_DaltaliaCameraInitializer : uScriptLogicInject 
{
	[Inject]
	private readonly Daltalia.Cameras.CameraManager cameraManager;
	public uScriptAct_DaltaliaCameraInitializer()
	{
	}

	public bool Out
	{
		get
		{
			return true;
		}
	}
	
    /// <summary>
    /// The ref camera is filled only when it arrives null; a non-null reference passes through
    /// unchanged, so repeated calls skip the lookup.
    /// </summary>
    public void In(ref GameObject camera, string cameraName)
    {
	    if (camera == null)
	    {
	        // Takes the first registered camera whose Name matches exactly; with no match the ref
	        // stays null and an error is logged.
	        var cameraComponent = cameraManager.Cameras.FirstOrDefault(item => item.Name == cameraName);
            if (cameraComponent != null)
	        {
                camera = cameraComponent.FindComponent<Transform>().gameObject;
	        }
            else
            {
                Debug.LogError(string.Format("Daltalia Camera Initializer: Camera with name '{0}' not registered in camera manager", cameraName));
            }
        }
    }
	
}

[NodePath("Actions/Variables/Float")]
[FriendlyName("Float Swap")]
public class uScriptAct_FloatSwap : uScriptLogic 
{
	public uScriptAct_FloatSwap()
	{
	}

	public bool Out
	{
		get 
		{ 
			return true;
		}
	}

	/// <summary>
	/// Swaps in place through the refs; for example, 1 and 2 come back as 2 and 1.
	/// </summary>
	public void In(ref float v1, ref float v2)
	{
		float t = v1;
		v1 = v2;
		v2 = t;
	}
}

[NodePath("Actions/Variables/Float")]
[FriendlyName("Float To Time")]
public class uScriptAct_FloatToTime : uScriptLogic 
{
	public uScriptAct_FloatToTime()
	{
	}

	public bool Out
	{
		get 
		{ 
			return true;
		}
	}

	/// <summary>
	/// The format slots are minutes, zero-padded seconds and zero-padded hundredths. For -125.678
	/// the sign becomes "-", t=125, m=2, the fraction gives 67 hundredths, t drops to 5, and the
	/// default format yields -2:05:67. Minutes are never folded into hours, so 7200 gives 120
	/// minutes.
	/// </summary>
	public void In (
		float time, 
		[DefaultValue("{0}:{1}:{2}")] [SocketState(false, false)] string format, 
		out string result
	)
	{
		string sign = string.Empty;

		if (time < 0f)
		{
			sign = "-";
			time = -time;
		}

		// The cast truncates toward zero, which is why a negative input is made positive first.
		int t = (int)time;

		int m = t / 60;
		// Truncates rather than rounds, so a fraction of 0.999 becomes 99 hundredths and never
		// 100.
		int ms = (int)((time - t) * 100f);

		t -= m * 60;
		
		result = sign + string.Format(format, m, t.ToString("00"), ms.ToString("00"));
	}
}

[NodePath("Actions/Content States")]
[FriendlyName("Activate Content State","")]
public class uScriptAct_ActivateContentState : uScriptLogicInject 
{
    [Inject]
    private readonly ContentStatesManager contentStatesManager;
    public uScriptAct_ActivateContentState()
	{
	}

	public bool Out
	{
		get
		{
			return true;
		}
	}

	
    /// <summary>
    /// Activates the first substate named stateName across all content states and stops; a substate
    /// that is already active is left untouched. The error is logged only when no substate has that
    /// name.
    /// </summary>
    public void Switch(string stateName)
    {
        foreach (var contentState in contentStatesManager.States)
        {
            foreach (var substate in contentState.Substates)
            {
                if(substate.Name != stateName)
                    continue;

                if (substate.Active == false)
                {
                    substate.Active = true;
                }

                return;
            }
        }

        Debug.LogError(string.Format("State '{0}' not found", stateName));
    }
}

[NodePath("Actions/Content States")]
[FriendlyName("Is Activate Content Sub State", "")]
public class uScriptAct_IsActivateContentSubState : uScriptLogicInject
{
    [Inject]
    private readonly ContentStatesManager contentStatesManager;

    public event EventHandler OnActivated = (a, b) => { };
    public event EventHandler OnDeactivated = (a, b) => { };

    public uScriptAct_IsActivateContentSubState()
	{
	}

	public bool Out
	{
		get
		{
			return true;
		}
	}
	
    public void In(string stateName)
    {
        foreach (var contentState in contentStatesManager.States)
        {
            foreach (var substate in contentState.Substates)
			{
				if(substate.Name != stateName)
					continue;

				// Exactly one of the two events fires per call, and both are raised with null
				// event args.
				if (substate.Active)
					OnActivated(this, null);
				else
					OnDeactivated(this, null);
                return;
            }
        }

        Debug.LogError(string.Format("State '{0}' not found", stateName));
    }
}

[NodePath("Action/Content States")]
[FriendlyName("Content State Active Changed","")]
public class uScriptAction_ContentStateActiveChanged : uScriptLogicInject
{
    [Inject]
    private readonly ContentStatesManager contentStatesManager;

    public event EventHandler OnActivate = (a, b) => { };
    public event EventHandler OnDeactivate = (a, b) => { };

    public uScriptAction_ContentStateActiveChanged()
	{
	}
    
    /// <summary>
    /// Removing the handler before adding it keeps repeated Listen calls on the same substate from
    /// stacking handlers, and the immediate call reports the current state at once. A name with no
    /// match is ignored silently, and listening to another name adds a subscription without
    /// dropping earlier ones.
    /// </summary>
    public void Listen(string stateName)
    {
        foreach (var contentState in contentStatesManager.States)
        {
            foreach (var substate in contentState.Substates)
            {
                if (substate.Name != stateName)
                    continue;

                substate.OnActiveChanged -= SubstateOnOnActiveChanged;
                substate.OnActiveChanged += SubstateOnOnActiveChanged;
                SubstateOnOnActiveChanged(substate);
                return;
            }
        }
    }

    private void SubstateOnOnActiveChanged(ContentState contentState)
    {
        if (contentState.Active)
            OnActivate(this, new EventArgs());
        else
            OnDeactivate(this, new EventArgs());
    }
}

[NodePath("Actions/AppState/Navigation")]
[FriendlyName("Navigation State","")]
public class uScriptAct_NavigationState : uScriptLogicAppState<Navigation>
{
    public uScriptAct_NavigationState()
	{
	}

	public void Activate()
	{
	    try
	    {
            // Navigation is entered with a null argument; an FSMException from the transition is
            // logged instead of thrown.
            ApplicationFSM.Transit<Navigation>(null);
	    }
	    catch (Daltalia.FSM.FSMException e)
	    {
	        Debug.LogException(e);
	    }
    }
}

[NodePath("Actions/AppState/Navigation")]
[FriendlyName("Navigation Fly State", "")]
public class uScriptAct_NavigationFlyState : uScriptLogicAppState<Navigation.Fly>
{
    public uScriptAct_NavigationFlyState()
	{
	}

    /// <summary>
    /// The camera object and its UnityCamera are checked before any transition, so invalid input
    /// never reaches ApplicationFSM. Only TransitException is caught; other exceptions propagate.
    /// </summary>
    public void Activate(UnityEngine.GameObject camera)
    {
        try
        {
            if (camera == null)
            {
                Debug.LogError("Game object, that contains unity camera must be passed to this socket");
                return;
            }

            var cameraComponent = camera.GetComponent<UnityCamera>();

            if (cameraComponent == null)
            {
                Debug.LogError(string.Format("Object {0} must have component UnityCamera", camera.name));
                return;
            }

            ApplicationFSM.Transit<Navigation.Fly>(cameraComponent);
        }
        catch (TransitException e)
        {
            Debug.LogException(e);
        }

    }
}
