/*
 * Turns touch drags and two on-screen buttons into calls on a camera-mechanic type, and shows or
 * hides the scene object named VirtualJoystick as fly or walk navigation states activate or
 * deactivate. Start and OnEnable subscribe the Instance_ handlers to a touch component on the
 * parent object and to button-event components on ButtonUp and ButtonDown. Each handler starts a
 * Relay_ chain, and the chain passes values through the paired fields kept beside each node. An
 * accepted touch begin sets local_RotationProcessing_System_Boolean and locks the cursor. Each
 * later move is scaled twice and split into left-right and up-down rotation calls, and the touch
 * end clears the flag and unlocks. Holding a button sends a fixed +1 or -1 to MoveForwardBack
 * between that button's own lock and unlock, and the move coefficients are recomputed from a DPI
 * node whenever the graph-events node raises its enable event.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Linq;

[FriendlyNameAttribute("VirtualJoystick" , "")]
[NodePath("Graphs")]
[System.Serializable]
public class uScript_VirtualJoystick : uScriptLogic
{
	/// <summary>
	/// Value sent to MoveForwardBack on every hold event of ButtonUp, so that button always moves
	/// in the +1 direction.
	/// </summary>
	private float local_37_System_Single = (float) 1;

	/// <summary>
	/// Value sent to MoveForwardBack on every hold event of ButtonDown; its sign is the opposite of
	/// the ButtonUp value, which gives the reverse direction.
	/// </summary>
	private float local_38_System_Single = (float) -1;

	/// <summary>
	/// Rotation vector after both scalings: the touch delta times Touch_Rotation_Multiplier, then
	/// times local_PositiveMoveCoefficient_System_Single. Relay_In_4 splits it into the two
	/// rotation amounts.
	/// </summary>
	private Vector2 local_41_UnityEngine_Vector2 = new Vector2( (float)0, (float)0 );

	/// <summary>
	/// Multiplier handed to the DPI node in Relay_Calc_34; that node's result becomes
	/// local_PositiveMoveCoefficient_System_Single.
	/// </summary>
	private float local_44_System_Single = (float) 1;

	/// <summary>
	/// Touch delta after the first scaling by Touch_Rotation_Multiplier, before the coefficient
	/// scaling in Relay_In_40.
	/// </summary>
	private Vector2 local_8_UnityEngine_Vector2 = new Vector2( (float)0, (float)0 );

	/// <summary>
	/// X component of the final rotation vector, sent to RotateLeftRight by Relay_Call_10.
	/// </summary>
	private float local_5_System_Single = (float) 0;

	/// <summary>
	/// Y component of the final rotation vector, sent to RotateUpDown by Relay_Call_11.
	/// </summary>
	private float local_6_System_Single = (float) 0;

	/// <summary>
	/// True from an accepted touch begin until its touch end. Moves are applied, and ends handled,
	/// only while it is true. A second begin while it is true is ignored, so the cursor is locked
	/// once per drag.
	/// </summary>
	private bool local_RotationProcessing_System_Boolean = (bool) false;

	/// <summary>
	/// Derived in Relay_In_36 from the positive coefficient and the fixed B list {-1}, and
	/// recomputed at each graph enable.
	/// </summary>
	private float local_NegativeMoveCoefficient_System_Single = (float) -1;

	/// <summary>
	/// Second scale factor on the rotation vector. It stays 1 until Relay_Calc_34 first stores the
	/// DPI node's result, so any rotation before that uses only Touch_Rotation_Multiplier.
	/// </summary>
	private float local_PositiveMoveCoefficient_System_Single = (float) 1;

	/// <summary>
	/// Holds the touch event's Delta, not its Position. Every touch relay overwrites it, but only
	/// the move path reads it.
	/// </summary>
	private Vector2 local_TouchPosition_UnityEngine_Vector2 = new Vector2( (float)0, (float)0 );

	/// <summary>
	/// Public sensitivity, applied as the first scale on each touch delta. For example, a delta of
	/// (10, -5) with the default 0.06 becomes (0.6, -0.3).
	/// </summary>
	public float Touch_Rotation_Multiplier = (float) 0.06;

	/// <summary>
	/// Set by SetParent. SyncUnityHooks adopts it as the owner of the touch component, so SetParent
	/// must run before Start, or touch rotation is never wired.
	/// </summary>
	private UnityEngine.GameObject parentGameObject;

	private uScript_GUI thisScriptsOnGuiListener;

	/// <summary>
	/// False until the first OnEnable finishes, and false again after each OnDisable. While it is
	/// false, the hook methods rewire every listener even when the target objects have not changed.
	/// </summary>
	private bool m_RegisteredForEvents = false;
	//pointer to script instanced logic node
	uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_0 = new uScriptAct_SetBool( );
	bool logic_uScriptAct_SetBool_Out_0 = true;
	bool logic_uScriptAct_SetBool_SetTrue_0 = true;
	bool logic_uScriptAct_SetBool_SetFalse_0 = true;
	/// <summary>
	/// Target output of SetBool node 0; Relay_True_0 and Relay_False_0 copy it into the joystick's
	/// desired active state.
	/// </summary>
	bool logic_uScriptAct_SetBool_Target_0 = (bool) false;
	//pointer to script instanced logic node
	uScript_CursorLocker logic_uScript_CursorLocker_uScript_CursorLocker_2 = new uScript_CursorLocker( );
	//pointer to script instanced logic node
	uScriptAct_GetComponentsVector2 logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_4 = new uScriptAct_GetComponentsVector2( );
	Vector2 logic_uScriptAct_GetComponentsVector2_InputVector2_4 = new Vector2(  );
	bool logic_uScriptAct_GetComponentsVector2_Out_4 = true;
	float logic_uScriptAct_GetComponentsVector2_X_4 = (float) 0;
	float logic_uScriptAct_GetComponentsVector2_Y_4 = (float) 0;
	//pointer to script instanced logic node
	uScriptAct_ScaleVector2 logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_7 = new uScriptAct_ScaleVector2( );
	Vector2 logic_uScriptAct_ScaleVector2_v_7 = new Vector2(  );
	float logic_uScriptAct_ScaleVector2_s_7 = (float) 0;
	bool logic_uScriptAct_ScaleVector2_Out_7 = true;
	Vector2 logic_uScriptAct_ScaleVector2_result_7;
	//pointer to script instanced logic node
	uScriptAct_CallActionWithFloatParam logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_10 = new uScriptAct_CallActionWithFloatParam( );
	/// <summary>
	/// The type name and action name go to the call node as strings, together with the float value;
	/// this node receives the X component for left-right rotation.
	/// </summary>
	System.String logic_uScriptAct_CallActionWithFloatParam_typeName_10 = "Daltalia.Cameras.InteractiveCameraMechanic";
	System.String logic_uScriptAct_CallActionWithFloatParam_actionName_10 = "RotateLeftRight";
	bool logic_uScriptAct_CallActionWithFloatParam_Out_10 = true;
	float logic_uScriptAct_CallActionWithFloatParam_value_10 = (float) 0;
	//pointer to script instanced logic node
	uScriptAct_CallActionWithFloatParam logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_11 = new uScriptAct_CallActionWithFloatParam( );
	System.String logic_uScriptAct_CallActionWithFloatParam_typeName_11 = "Daltalia.Cameras.InteractiveCameraMechanic";
	System.String logic_uScriptAct_CallActionWithFloatParam_actionName_11 = "RotateUpDown";
	bool logic_uScriptAct_CallActionWithFloatParam_Out_11 = true;
	float logic_uScriptAct_CallActionWithFloatParam_value_11 = (float) 0;
	//pointer to script instanced logic node
	uScript_CursorLocker logic_uScript_CursorLocker_uScript_CursorLocker_14 = new uScript_CursorLocker( );
	//pointer to script instanced logic node
	uScript_CursorLocker logic_uScript_CursorLocker_uScript_CursorLocker_15 = new uScript_CursorLocker( );
	//pointer to script instanced logic node
	uScriptAct_CallActionWithFloatParam logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_16 = new uScriptAct_CallActionWithFloatParam( );
	System.String logic_uScriptAct_CallActionWithFloatParam_typeName_16 = "Daltalia.Cameras.InteractiveCameraMechanic";
	/// <summary>
	/// Both MoveForwardBack nodes target the same action and differ only in the value they send: +1
	/// from ButtonUp through local_37, and -1 from ButtonDown through local_38.
	/// </summary>
	System.String logic_uScriptAct_CallActionWithFloatParam_actionName_16 = "MoveForwardBack";
	bool logic_uScriptAct_CallActionWithFloatParam_Out_16 = true;
	float logic_uScriptAct_CallActionWithFloatParam_value_16 = (float) 0;
	//pointer to script instanced logic node
	uScriptAct_CallActionWithFloatParam logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_17 = new uScriptAct_CallActionWithFloatParam( );
	System.String logic_uScriptAct_CallActionWithFloatParam_typeName_17 = "Daltalia.Cameras.InteractiveCameraMechanic";
	System.String logic_uScriptAct_CallActionWithFloatParam_actionName_17 = "MoveForwardBack";
	bool logic_uScriptAct_CallActionWithFloatParam_Out_17 = true;
	float logic_uScriptAct_CallActionWithFloatParam_value_17 = (float) 0;
	//pointer to script instanced logic node
	uScriptAct_NavigationFlyState logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_18 = new uScriptAct_NavigationFlyState( );
	UnityEngine.GameObject logic_uScriptAct_NavigationFlyState_camera_18 = default(UnityEngine.GameObject);
	bool logic_uScriptAct_NavigationFlyState_Out_18 = true;
	//pointer to script instanced logic node
	uScriptAct_NavigationWalkState logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_19 = new uScriptAct_NavigationWalkState( );
	UnityEngine.GameObject logic_uScriptAct_NavigationWalkState_camera_19 = default(UnityEngine.GameObject);
	bool logic_uScriptAct_NavigationWalkState_Out_19 = true;
	//pointer to script instanced logic node
	uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_23 = new uScriptCon_CompareBool( );
	/// <summary>
	/// CompareBool node 23 tests the rotation flag at touch begin; only its False branch continues.
	/// </summary>
	bool logic_uScriptCon_CompareBool_Bool_23 = (bool) false;
	bool logic_uScriptCon_CompareBool_True_23 = true;
	bool logic_uScriptCon_CompareBool_False_23 = true;
	//pointer to script instanced logic node
	uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_24 = new uScriptAct_SetBool( );
	bool logic_uScriptAct_SetBool_Out_24 = true;
	bool logic_uScriptAct_SetBool_SetTrue_24 = true;
	bool logic_uScriptAct_SetBool_SetFalse_24 = true;
	bool logic_uScriptAct_SetBool_Target_24 = (bool) false;
	//pointer to script instanced logic node
	uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_27 = new uScriptCon_CompareBool( );
	bool logic_uScriptCon_CompareBool_Bool_27 = (bool) false;
	bool logic_uScriptCon_CompareBool_True_27 = true;
	bool logic_uScriptCon_CompareBool_False_27 = true;
	//pointer to script instanced logic node
	uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_29 = new uScriptCon_CompareBool( );
	bool logic_uScriptCon_CompareBool_Bool_29 = (bool) false;
	bool logic_uScriptCon_CompareBool_True_29 = true;
	bool logic_uScriptCon_CompareBool_False_29 = true;
	//pointer to script instanced logic node
	uScript_CursorLocker logic_uScript_CursorLocker_uScript_CursorLocker_30 = new uScript_CursorLocker( );
	//pointer to script instanced logic node
	uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_31 = new uScriptAct_SetBool( );
	bool logic_uScriptAct_SetBool_Out_31 = true;
	bool logic_uScriptAct_SetBool_SetTrue_31 = true;
	bool logic_uScriptAct_SetBool_SetFalse_31 = true;
	bool logic_uScriptAct_SetBool_Target_31 = (bool) false;
	//pointer to script instanced logic node
	uScriptAct_GetDPIMult logic_uScriptAct_GetDPIMult_uScriptAct_GetDPIMult_34 = new uScriptAct_GetDPIMult( );
	float logic_uScriptAct_GetDPIMult_mult_34 = (float) 0;
	bool logic_uScriptAct_GetDPIMult_Out_34 = true;
	float logic_uScriptAct_GetDPIMult_result_34 = (float) 0;
	/// <summary>
	/// The DPI node is always called with mult taken from local_44 (1) and with inverse false.
	/// </summary>
	bool logic_uScriptAct_GetDPIMult_inverse_34 = (bool) false;
	//pointer to script instanced logic node
	uScriptAct_MultiplyFloat logic_uScriptAct_MultiplyFloat_uScriptAct_MultiplyFloat_36 = new uScriptAct_MultiplyFloat( );
	float[] logic_uScriptAct_MultiplyFloat_A_36 = new float[] {};
	/// <summary>
	/// B stays fixed at {-1}, while A is rebuilt from the positive coefficient on every call to
	/// Relay_In_36; both lists go to the MultiplyFloat node.
	/// </summary>
	float[] logic_uScriptAct_MultiplyFloat_B_36 = new float[] {(float) -1};
	bool logic_uScriptAct_MultiplyFloat_Out_36 = true;
	float logic_uScriptAct_MultiplyFloat_FloatResult_36 = (float) 0;
	int logic_uScriptAct_MultiplyFloat_IntResult_36 = (int) 0;
	//pointer to script instanced logic node
	uScriptAct_ScaleVector2 logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_40 = new uScriptAct_ScaleVector2( );
	Vector2 logic_uScriptAct_ScaleVector2_v_40 = new Vector2(  );
	float logic_uScriptAct_ScaleVector2_s_40 = (float) 0;
	bool logic_uScriptAct_ScaleVector2_Out_40 = true;
	Vector2 logic_uScriptAct_ScaleVector2_result_40;
	//pointer to script instanced logic node
	uScript_GraphEvents logic_uScript_GraphEvents_uScript_GraphEvents_45 = new uScript_GraphEvents( );
	//event nodes
	public UnityEngine.GameObject ButtonDown;
	/// <summary>
	/// ButtonDown and ButtonUp are assigned in the inspector. Each _previous copy records which
	/// object currently carries this script's handlers, so a changed reference can be unhooked from
	/// the old object.
	/// </summary>
	UnityEngine.GameObject ButtonDown_previous;
	public UnityEngine.GameObject ButtonUp;
	UnityEngine.GameObject ButtonUp_previous;
	/// <summary>
	/// Object named VirtualJoystick, looked up in SyncUnityHooks; its active flag is what the fly
	/// and walk state events toggle.
	/// </summary>
	UnityEngine.GameObject local_12_UnityEngine_GameObject;
	UnityEngine.GameObject local_12_UnityEngine_GameObject_previous;

	/// <summary>
	/// Position and Delta of the last touch event, written by the Instance_ touch handlers before
	/// each relay runs; only Delta is read afterwards.
	/// </summary>
	UnityEngine.Vector2 event_UnityEngine_GameObject_Position_1 = new UnityEngine.Vector2(0f, 0f);
	UnityEngine.Vector2 event_UnityEngine_GameObject_Delta_1 = new UnityEngine.Vector2(0f, 0f);
	/// <summary>
	/// Object whose touch component feeds this graph. It is set from parentGameObject, and once it
	/// is non-null, RegisterForUnityHooks can rewire touch after a re-enable.
	/// </summary>
	UnityEngine.GameObject owner_Connection_20;


	/// <summary>
	/// Desired active state of the joystick object, written by Relay_True_0 and Relay_False_0 and
	/// pushed to the object by the setter below.
	/// </summary>
	private bool property_active_Detox_ScriptEditor_Parameter_active_13 = false;
	private bool property_active_Detox_ScriptEditor_Parameter_active_13_Get_Refresh()
	{
		if ( (UnityEngine.Object)(null) != (UnityEngine.Object)( local_12_UnityEngine_GameObject ) )
		{
			return local_12_UnityEngine_GameObject.active;
		}
		return false;
	}
	/// <summary>
	/// Does nothing when the joystick object was not found. A state change that happens before
	/// Start, or while no active object of that name exists, is therefore kept in the field but not
	/// applied to any object.
	/// </summary>
	private void property_active_Detox_ScriptEditor_Parameter_active_13_Set_Refresh()
	{
		if ( (UnityEngine.Object)(null) != (UnityEngine.Object)( local_12_UnityEngine_GameObject ) )
		{
			local_12_UnityEngine_GameObject.active = property_active_Detox_ScriptEditor_Parameter_active_13;
		}
	}


	/// <summary>
	/// Full wiring pass, run once from Start after the first OnEnable. It finds the joystick
	/// object, rewires a button only when its reference changed, and hooks touch on the parent
	/// object, adding the event components where they are missing.
	/// </summary>
	private void SyncUnityHooks()
	{
		SyncEventListeners();
		// Unity's GameObject.Find returns only active objects, so the joystick object must be
		// active when Start runs. Otherwise this reference stays null, and the fly and walk events
		// cannot show or hide it.
		if ( (UnityEngine.Object)null == (UnityEngine.Object)local_12_UnityEngine_GameObject || !m_RegisteredForEvents )
		{
			local_12_UnityEngine_GameObject = GameObject.Find("VirtualJoystick");
		}
		
		
		
		if ( (UnityEngine.Object)local_12_UnityEngine_GameObject_previous != (UnityEngine.Object)local_12_UnityEngine_GameObject || !m_RegisteredForEvents)
		{
			local_12_UnityEngine_GameObject_previous = local_12_UnityEngine_GameObject;
		}
		
		
		// Runs on first wiring or when the inspector reference changed. The old object's handlers
		// are removed before the new object's are added, so an unchanged object still ends up with
		// exactly one subscription.
		if ( ButtonUp_previous != ButtonUp || !m_RegisteredForEvents )
		{
			if ( null != ButtonUp_previous )
			{
				if ( null != ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickDown -= Instance_ClickDown_21;
					ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickHold -= Instance_ClickHold_21;
					ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickUp -= Instance_ClickUp_21;
				}
			}
			
			ButtonUp_previous = ButtonUp;
			
			if ( null != ButtonUp )
			{
				// A button without the event component gets one added, so any GameObject can serve
				// as a button.
				if ( null == ButtonUp.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonUp.AddComponent<uScript_uGUITouchButtonEvents>();
				}

				uScript_uGUITouchButtonEvents u_GUITouchButtonEvents = ButtonUp.GetComponent<uScript_uGUITouchButtonEvents>();

				if ( null != u_GUITouchButtonEvents )
				{
					u_GUITouchButtonEvents.ClickDown += Instance_ClickDown_21;
					u_GUITouchButtonEvents.ClickHold += Instance_ClickHold_21;
					u_GUITouchButtonEvents.ClickUp += Instance_ClickUp_21;
				}
			}
		}
		
		// Same rewiring for the backward button, using the _22 handlers.
		if ( ButtonDown_previous != ButtonDown || !m_RegisteredForEvents )
		{
			if ( null != ButtonDown_previous )
			{
				if ( null != ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickDown -= Instance_ClickDown_22;
					ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickHold -= Instance_ClickHold_22;
					ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickUp -= Instance_ClickUp_22;
				}
			}
			
			ButtonDown_previous = ButtonDown;
			
			if ( null != ButtonDown )
			{
				if ( null == ButtonDown.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonDown.AddComponent<uScript_uGUITouchButtonEvents>();
				}

				uScript_uGUITouchButtonEvents u_GUITouchButtonEvents = ButtonDown.GetComponent<uScript_uGUITouchButtonEvents>();

				if ( null != u_GUITouchButtonEvents )
				{
					u_GUITouchButtonEvents.ClickDown += Instance_ClickDown_22;
					u_GUITouchButtonEvents.ClickHold += Instance_ClickHold_22;
					u_GUITouchButtonEvents.ClickUp += Instance_ClickUp_22;
				}
			}
		}

		// The touch owner is adopted from parentGameObject only while it is unset or before
		// registration. If SetParent has not run yet, the owner stays null and touch is not
		// hooked.
		if ( (UnityEngine.Object)null == (UnityEngine.Object) owner_Connection_20 || !m_RegisteredForEvents )
		{
			owner_Connection_20 = parentGameObject;

			if ( null != owner_Connection_20 )
			{
				if ( null == owner_Connection_20.GetComponent<uScript_HandleFreeTouch>() )
				{
				owner_Connection_20.AddComponent<uScript_HandleFreeTouch>();
				}

				uScript_HandleFreeTouch u_HandleFreeTouch = owner_Connection_20.GetComponent<uScript_HandleFreeTouch>();

				if ( null != u_HandleFreeTouch )
				{
					u_HandleFreeTouch.OnTouchBegin += Instance_OnTouchBegin_1;
					u_HandleFreeTouch.OnTouchMove += Instance_OnTouchMove_1;
					u_HandleFreeTouch.OnTouchEnd += Instance_OnTouchEnd_1;
				}
			}
		}
	}




	/// <summary>
	/// Called from OnEnable, which Unity runs before Start on the first enable. At that point
	/// owner_Connection_20 is still null, so buttons are wired here while touch waits for
	/// SyncUnityHooks; on later re-enables, both are rewired here. The joystick object is not
	/// looked up here.
	/// </summary>
	void RegisterForUnityHooks()
	{
		SyncEventListeners();

		
		
		if ( (UnityEngine.Object)local_12_UnityEngine_GameObject_previous != (UnityEngine.Object)local_12_UnityEngine_GameObject || !m_RegisteredForEvents)
		{
			local_12_UnityEngine_GameObject_previous = local_12_UnityEngine_GameObject;
		}
		
		
		if ( ButtonUp_previous != ButtonUp || !m_RegisteredForEvents )
		{
			if ( null != ButtonUp_previous )
			{
				if ( null != ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickDown -= Instance_ClickDown_21;
					ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickHold -= Instance_ClickHold_21;
					ButtonUp_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickUp -= Instance_ClickUp_21;
				}
			}
			
			ButtonUp_previous = ButtonUp;
			
			if ( null != ButtonUp )
			{
				if ( null == ButtonUp.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonUp.AddComponent<uScript_uGUITouchButtonEvents>();
				}

				uScript_uGUITouchButtonEvents u_GUITouchButtonEvents = ButtonUp.GetComponent<uScript_uGUITouchButtonEvents>();

				if ( null != u_GUITouchButtonEvents )
				{
					u_GUITouchButtonEvents.ClickDown += Instance_ClickDown_21;
					u_GUITouchButtonEvents.ClickHold += Instance_ClickHold_21;
					u_GUITouchButtonEvents.ClickUp += Instance_ClickUp_21;
				}
			}
		}
		
		if ( ButtonDown_previous != ButtonDown || !m_RegisteredForEvents )
		{
			if ( null != ButtonDown_previous )
			{
				if ( null != ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickDown -= Instance_ClickDown_22;
					ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickHold -= Instance_ClickHold_22;
					ButtonDown_previous.GetComponent<uScript_uGUITouchButtonEvents>().ClickUp -= Instance_ClickUp_22;
				}
			}
			
			ButtonDown_previous = ButtonDown;
			
			if ( null != ButtonDown )
			{
				if ( null == ButtonDown.GetComponent<uScript_uGUITouchButtonEvents>() )
				{
					ButtonDown.AddComponent<uScript_uGUITouchButtonEvents>();
				}

				uScript_uGUITouchButtonEvents u_GUITouchButtonEvents = ButtonDown.GetComponent<uScript_uGUITouchButtonEvents>();

				if ( null != u_GUITouchButtonEvents )
				{
					u_GUITouchButtonEvents.ClickDown += Instance_ClickDown_22;
					u_GUITouchButtonEvents.ClickHold += Instance_ClickHold_22;
					u_GUITouchButtonEvents.ClickUp += Instance_ClickUp_22;
				}
			}
		}

		// Touch is rehooked only after a disable has cleared m_RegisteredForEvents, and only if
		// SyncUnityHooks has already set the owner.
		if (!m_RegisteredForEvents && null != owner_Connection_20)
		{
			if ( null == owner_Connection_20.GetComponent<uScript_HandleFreeTouch>() )
			{
				owner_Connection_20.AddComponent<uScript_HandleFreeTouch>();
			}

			uScript_HandleFreeTouch u_HandleFreeTouch = owner_Connection_20.GetComponent<uScript_HandleFreeTouch>();

			if ( null != u_HandleFreeTouch )
			{
				u_HandleFreeTouch.OnTouchBegin += Instance_OnTouchBegin_1;
				u_HandleFreeTouch.OnTouchMove += Instance_OnTouchMove_1;
				u_HandleFreeTouch.OnTouchEnd += Instance_OnTouchEnd_1;
			}
		}
	}
	
	void SyncEventListeners()
	{
	}
	
	/// <summary>
	/// Called from OnDisable; removes the handlers from the current button references and from the
	/// touch owner. Removing a C# event handler that was never added has no effect, so a reference
	/// changed since wiring is left alone here; the old object is unhooked at the next enable
	/// through the _previous fields.
	/// </summary>
	void UnregisterEventListeners()
	{
		if ( null != ButtonUp )
		{
			uScript_uGUITouchButtonEvents u_GUITouchButtonEvents = ButtonUp.GetComponent<uScript_uGUITouchButtonEvents>();
			if ( null != u_GUITouchButtonEvents )
			{
				u_GUITouchButtonEvents.ClickDown -= Instance_ClickDown_21;
				u_GUITouchButtonEvents.ClickHold -= Instance_ClickHold_21;
				u_GUITouchButtonEvents.ClickUp -= Instance_ClickUp_21;
			}
		}
		if ( null != ButtonDown )
		{
			uScript_uGUITouchButtonEvents u_GUITouchButtonEvents = ButtonDown.GetComponent<uScript_uGUITouchButtonEvents>();
			if ( null != u_GUITouchButtonEvents )
			{
				u_GUITouchButtonEvents.ClickDown -= Instance_ClickDown_22;
				u_GUITouchButtonEvents.ClickHold -= Instance_ClickHold_22;
				u_GUITouchButtonEvents.ClickUp -= Instance_ClickUp_22;
			}
		}

		if ( null != owner_Connection_20 )
		{
			uScript_HandleFreeTouch u_HandleFreeTouch = owner_Connection_20.GetComponent<uScript_HandleFreeTouch>();
			if ( null != u_HandleFreeTouch )
			{
				u_HandleFreeTouch.OnTouchBegin -= Instance_OnTouchBegin_1;
				u_HandleFreeTouch.OnTouchMove -= Instance_OnTouchMove_1;
				u_HandleFreeTouch.OnTouchEnd -= Instance_OnTouchEnd_1;
			}
		}
	}

	/// <summary>
	/// Passes the owning GameObject to every node and stores it for the touch hookup; it must run
	/// before Start.
	/// </summary>
	public override void SetParent(UnityEngine.GameObject g)
	{
		parentGameObject = g;
		logic_uScriptAct_SetBool_uScriptAct_SetBool_0.SetParent(g);
		logic_uScript_CursorLocker_uScript_CursorLocker_2.SetParent(g);
		logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_4.SetParent(g);
		logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_7.SetParent(g);
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_10.SetParent(g);
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_11.SetParent(g);
		logic_uScript_CursorLocker_uScript_CursorLocker_14.SetParent(g);
		logic_uScript_CursorLocker_uScript_CursorLocker_15.SetParent(g);
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_16.SetParent(g);
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_17.SetParent(g);
		logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_18.SetParent(g);
		logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_19.SetParent(g);
		logic_uScriptCon_CompareBool_uScriptCon_CompareBool_23.SetParent(g);
		logic_uScriptAct_SetBool_uScriptAct_SetBool_24.SetParent(g);
		logic_uScriptCon_CompareBool_uScriptCon_CompareBool_27.SetParent(g);
		logic_uScriptCon_CompareBool_uScriptCon_CompareBool_29.SetParent(g);
		logic_uScript_CursorLocker_uScript_CursorLocker_30.SetParent(g);
		logic_uScriptAct_SetBool_uScriptAct_SetBool_31.SetParent(g);
		logic_uScriptAct_GetDPIMult_uScriptAct_GetDPIMult_34.SetParent(g);
		logic_uScriptAct_MultiplyFloat_uScriptAct_MultiplyFloat_36.SetParent(g);
		logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_40.SetParent(g);
		logic_uScript_GraphEvents_uScript_GraphEvents_45.SetParent(g);
	}
	/// <summary>
	/// Subscribes to the navigation-state nodes and the graph-events node once for the object's
	/// lifetime; OnDestroy removes exactly these subscriptions.
	/// </summary>
	public void Awake()
	{
		logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_18.OnActivate += uScriptAct_NavigationFlyState_OnActivate_18;
		logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_18.OnDeactivate += uScriptAct_NavigationFlyState_OnDeactivate_18;
		logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_19.OnActivate += uScriptAct_NavigationWalkState_OnActivate_19;
		logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_19.OnDeactivate += uScriptAct_NavigationWalkState_OnDeactivate_19;
		logic_uScript_GraphEvents_uScript_GraphEvents_45.uScriptEnable += uScript_GraphEvents_uScriptEnable_45;
		logic_uScript_GraphEvents_uScript_GraphEvents_45.uScriptDisable += uScript_GraphEvents_uScriptDisable_45;
		logic_uScript_GraphEvents_uScript_GraphEvents_45.uScriptDestroy += uScript_GraphEvents_uScriptDestroy_45;
	}
	public void Start()
	{
		// During this call the flag still holds the true value that OnEnable left, so buttons
		// whose references are unchanged are not wired a second time.
		SyncUnityHooks();
		m_RegisteredForEvents = true;
	}
	/// <summary>
	/// Each enable runs the hook pass with the flag false, then forwards the enable to the
	/// graph-events node. Relay_uScriptEnable_45 answers that node's enable event by recomputing
	/// the move coefficients.
	/// </summary>
	public void OnEnable()
	{
		RegisterForUnityHooks();
		m_RegisteredForEvents = true;
		logic_uScript_GraphEvents_uScript_GraphEvents_45.OnEnable();
	}
	/// <summary>
	/// The graph node is told first. Then listeners are removed and the flag is cleared, so the
	/// next OnEnable rewires everything.
	/// </summary>
	public void OnDisable()
	{
		logic_uScript_GraphEvents_uScript_GraphEvents_45.OnDisable();
		UnregisterEventListeners();
		m_RegisteredForEvents = false;
	}
	public void Update()
	{
		SyncEventListeners();
	}
	/// <summary>
	/// Unsubscribes what Awake subscribed. Touch and button listeners are removed in OnDisable,
	/// which Unity runs before OnDestroy on an enabled object.
	/// </summary>
	public void OnDestroy()
	{
		logic_uScript_GraphEvents_uScript_GraphEvents_45.OnDestroy();
		logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_18.OnActivate -= uScriptAct_NavigationFlyState_OnActivate_18;
		logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_18.OnDeactivate -= uScriptAct_NavigationFlyState_OnDeactivate_18;
		logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_19.OnActivate -= uScriptAct_NavigationWalkState_OnActivate_19;
		logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_19.OnDeactivate -= uScriptAct_NavigationWalkState_OnDeactivate_19;
		logic_uScript_GraphEvents_uScript_GraphEvents_45.uScriptEnable -= uScript_GraphEvents_uScriptEnable_45;
		logic_uScript_GraphEvents_uScript_GraphEvents_45.uScriptDisable -= uScript_GraphEvents_uScriptDisable_45;
		logic_uScript_GraphEvents_uScript_GraphEvents_45.uScriptDestroy -= uScript_GraphEvents_uScriptDestroy_45;
	}
	/// <summary>
	/// The touch handlers copy the event's Position and Delta into the shared event fields, then
	/// start the relay chain; begin, move and end all share these fields.
	/// </summary>
	void Instance_OnTouchBegin_1(object o, uScript_HandleFreeTouch.TouchEventArgs e)
	{
		event_UnityEngine_GameObject_Position_1 = e.Position;
		event_UnityEngine_GameObject_Delta_1 = e.Delta;
		Relay_OnTouchBegin_1();
	}
	void Instance_OnTouchMove_1(object o, uScript_HandleFreeTouch.TouchEventArgs e)
	{
		event_UnityEngine_GameObject_Position_1 = e.Position;
		event_UnityEngine_GameObject_Delta_1 = e.Delta;
		Relay_OnTouchMove_1();
	}
	void Instance_OnTouchEnd_1(object o, uScript_HandleFreeTouch.TouchEventArgs e)
	{
		event_UnityEngine_GameObject_Position_1 = e.Position;
		event_UnityEngine_GameObject_Delta_1 = e.Delta;
		Relay_OnTouchEnd_1();
	}
	/// <summary>
	/// Handlers with suffix 21 belong to ButtonUp and those with suffix 22 to ButtonDown. Each
	/// button maps down, hold and up to lock, move call and unlock.
	/// </summary>
	void Instance_ClickDown_21(object o, System.EventArgs e)
	{
		Relay_ClickDown_21();
	}
	void Instance_ClickHold_21(object o, System.EventArgs e)
	{
		Relay_ClickHold_21();
	}
	void Instance_ClickUp_21(object o, System.EventArgs e)
	{
		Relay_ClickUp_21();
	}
	void Instance_ClickDown_22(object o, System.EventArgs e)
	{
		Relay_ClickDown_22();
	}
	void Instance_ClickHold_22(object o, System.EventArgs e)
	{
		Relay_ClickHold_22();
	}
	void Instance_ClickUp_22(object o, System.EventArgs e)
	{
		Relay_ClickUp_22();
	}
	/// <summary>
	/// The fly state (18) and walk state (19) drive the same joystick visibility: any activation
	/// shows it and any deactivation hides it. When one state's deactivation fires after the
	/// other's activation, the later event decides.
	/// </summary>
	void uScriptAct_NavigationFlyState_OnActivate_18(object o, EventArgs e)
	{
		Relay_OnActivate_18();
	}
	void uScriptAct_NavigationFlyState_OnDeactivate_18(object o, EventArgs e)
	{
		Relay_OnDeactivate_18();
	}
	void uScriptAct_NavigationWalkState_OnActivate_19(object o, EventArgs e)
	{
		Relay_OnActivate_19();
	}
	void uScriptAct_NavigationWalkState_OnDeactivate_19(object o, EventArgs e)
	{
		Relay_OnDeactivate_19();
	}
	void uScript_GraphEvents_uScriptEnable_45(object o, System.EventArgs e)
	{
		Relay_uScriptEnable_45();
	}
	void uScript_GraphEvents_uScriptDisable_45(object o, System.EventArgs e)
	{
		Relay_uScriptDisable_45();
	}
	void uScript_GraphEvents_uScriptDestroy_45(object o, System.EventArgs e)
	{
		Relay_uScriptDestroy_45();
	}
	/// <summary>
	/// Fed by both navigation states. The node's Target output becomes the joystick's active value,
	/// which the setter then applies to the found object.
	/// </summary>
	void Relay_True_0()
	{
		logic_uScriptAct_SetBool_uScriptAct_SetBool_0.True( out logic_uScriptAct_SetBool_Target_0 );
		property_active_Detox_ScriptEditor_Parameter_active_13 = logic_uScriptAct_SetBool_Target_0;
			property_active_Detox_ScriptEditor_Parameter_active_13_Set_Refresh();
	}
	
	void Relay_False_0()
	{
		logic_uScriptAct_SetBool_uScriptAct_SetBool_0.False( out logic_uScriptAct_SetBool_Target_0 );
		property_active_Detox_ScriptEditor_Parameter_active_13 = logic_uScriptAct_SetBool_Target_0;
			property_active_Detox_ScriptEditor_Parameter_active_13_Set_Refresh();
	}
	
	/// <summary>
	/// Begin: records the delta, then Relay_In_23 starts a drag only if none is in progress.
	/// </summary>
	void Relay_OnTouchBegin_1()
	{
		local_TouchPosition_UnityEngine_Vector2 = event_UnityEngine_GameObject_Delta_1;
		Relay_In_23();
	}
	
	/// <summary>
	/// Move: records the delta and, only while a drag is in progress, rotates the camera by it
	/// through Relay_In_7.
	/// </summary>
	void Relay_OnTouchMove_1()
	{
		local_TouchPosition_UnityEngine_Vector2 = event_UnityEngine_GameObject_Delta_1;
		Relay_In_27();
	}
	
	/// <summary>
	/// End: records the delta and, if a drag is in progress, clears the flag and unlocks the
	/// cursor. The end event's own delta is never applied as rotation.
	/// </summary>
	void Relay_OnTouchEnd_1()
	{
		local_TouchPosition_UnityEngine_Vector2 = event_UnityEngine_GameObject_Delta_1;
		Relay_In_29();
	}
	
	void Relay_Lock_2()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_2.Lock();
	}
	
	void Relay_Unlock_2()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_2.Unlock();
	}
	
	/// <summary>
	/// Last step of the rotation chain: splits local_41 into X and Y, then starts the two rotation
	/// calls.
	/// </summary>
	void Relay_In_4()
	{
		logic_uScriptAct_GetComponentsVector2_InputVector2_4 = local_41_UnityEngine_Vector2;
		logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_4.In( logic_uScriptAct_GetComponentsVector2_InputVector2_4, out logic_uScriptAct_GetComponentsVector2_X_4, out logic_uScriptAct_GetComponentsVector2_Y_4 );
		local_5_System_Single = logic_uScriptAct_GetComponentsVector2_X_4;
		local_6_System_Single = logic_uScriptAct_GetComponentsVector2_Y_4;
		// Each step continues only when the previous node reports Out. RotateUpDown is therefore
		// sent only after both the split and the RotateLeftRight call have reported Out.
		if ( logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_4.Out )
		{
			Relay_Call_10();
		}
	}
	
	/// <summary>
	/// First scale, the delta times Touch_Rotation_Multiplier. Example: a delta of (10, -5) at 0.06
	/// gives (0.6, -0.3); a coefficient of 2 in Relay_In_40 then gives (1.2, -0.6), so
	/// RotateLeftRight gets 1.2 and RotateUpDown gets -0.6.
	/// </summary>
	void Relay_In_7()
	{
		logic_uScriptAct_ScaleVector2_v_7 = local_TouchPosition_UnityEngine_Vector2;
		logic_uScriptAct_ScaleVector2_s_7 = Touch_Rotation_Multiplier;
		logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_7.In( logic_uScriptAct_ScaleVector2_v_7, logic_uScriptAct_ScaleVector2_s_7, out logic_uScriptAct_ScaleVector2_result_7 );
		local_8_UnityEngine_Vector2 = logic_uScriptAct_ScaleVector2_result_7;
		if ( logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_7.Out )
		{
			Relay_In_40();
		}
	}
	
	/// <summary>
	/// Sends the X component to the left-right action.
	/// </summary>
	void Relay_Call_10()
	{
		logic_uScriptAct_CallActionWithFloatParam_value_10 = local_5_System_Single;
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_10.Call( logic_uScriptAct_CallActionWithFloatParam_typeName_10, logic_uScriptAct_CallActionWithFloatParam_actionName_10, logic_uScriptAct_CallActionWithFloatParam_value_10 );
		if ( logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_10.Out )
		{
			Relay_Call_11();
		}
	}
	
	/// <summary>
	/// Runs only after the left-right call, so each move applies horizontal rotation before
	/// vertical rotation.
	/// </summary>
	void Relay_Call_11()
	{
		logic_uScriptAct_CallActionWithFloatParam_value_11 = local_6_System_Single;
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_11.Call( logic_uScriptAct_CallActionWithFloatParam_typeName_11, logic_uScriptAct_CallActionWithFloatParam_actionName_11, logic_uScriptAct_CallActionWithFloatParam_value_11 );
	}
	
	void Relay_Lock_14()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_14.Lock();
	}
	
	void Relay_Unlock_14()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_14.Unlock();
	}
	
	void Relay_Lock_15()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_15.Lock();
	}
	
	void Relay_Unlock_15()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_15.Unlock();
	}
	
	/// <summary>
	/// Called on every hold event of ButtonUp and sends +1 each time; how far the camera moves per
	/// second therefore depends on how often the button component raises ClickHold.
	/// </summary>
	void Relay_Call_16()
	{
		logic_uScriptAct_CallActionWithFloatParam_value_16 = local_37_System_Single;
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_16.Call( logic_uScriptAct_CallActionWithFloatParam_typeName_16, logic_uScriptAct_CallActionWithFloatParam_actionName_16, logic_uScriptAct_CallActionWithFloatParam_value_16 );
	}
	
	/// <summary>
	/// Called on every hold event of ButtonDown and sends -1 each time.
	/// </summary>
	void Relay_Call_17()
	{
		logic_uScriptAct_CallActionWithFloatParam_value_17 = local_38_System_Single;
		logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_17.Call( logic_uScriptAct_CallActionWithFloatParam_typeName_17, logic_uScriptAct_CallActionWithFloatParam_actionName_17, logic_uScriptAct_CallActionWithFloatParam_value_17 );
	}
	
	void Relay_OnActivate_18()
	{
		Relay_True_0();
	}
	
	void Relay_OnDeactivate_18()
	{
		Relay_False_0();
	}
	
	void Relay_Activate_18()
	{
		logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_18.Activate( logic_uScriptAct_NavigationFlyState_camera_18 );
	}
	
	void Relay_OnActivate_19()
	{
		Relay_True_0();
	}
	
	void Relay_OnDeactivate_19()
	{
		Relay_False_0();
	}
	
	void Relay_Activate_19()
	{
		logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_19.Activate( logic_uScriptAct_NavigationWalkState_camera_19 );
	}
	
	/// <summary>
	/// A ButtonUp press locks the cursor with its own locker (14), which is separate from the touch
	/// lockers and from ButtonDown's locker (15).
	/// </summary>
	void Relay_ClickDown_21()
	{
		Relay_Lock_14();
	}
	
	void Relay_ClickHold_21()
	{
		Relay_Call_16();
	}
	
	/// <summary>
	/// Releasing ButtonUp unlocks through the same locker (14) that its press used.
	/// </summary>
	void Relay_ClickUp_21()
	{
		Relay_Unlock_14();
	}
	
	void Relay_ClickDown_22()
	{
		Relay_Lock_15();
	}
	
	void Relay_ClickHold_22()
	{
		Relay_Call_17();
	}
	
	void Relay_ClickUp_22()
	{
		Relay_Unlock_15();
	}

	/// <summary>
	/// Begin gate: the chain sets the flag and locks the cursor only when the flag is false, so a
	/// begin during an active drag neither relocks nor resets anything.
	/// </summary>
	void Relay_In_23()
	{
		logic_uScriptCon_CompareBool_Bool_23 = local_RotationProcessing_System_Boolean;
		logic_uScriptCon_CompareBool_uScriptCon_CompareBool_23.In( logic_uScriptCon_CompareBool_Bool_23 );
		if ( logic_uScriptCon_CompareBool_uScriptCon_CompareBool_23.False == true )
		{
			Relay_True_24();
		}
	}
	
	/// <summary>
	/// Marks the drag as active, then locks the cursor through locker 2 when the node reports
	/// SetTrue.
	/// </summary>
	void Relay_True_24()
	{
		logic_uScriptAct_SetBool_uScriptAct_SetBool_24.True( out logic_uScriptAct_SetBool_Target_24 );
		local_RotationProcessing_System_Boolean = logic_uScriptAct_SetBool_Target_24;
		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_24.SetTrue == true )
		{
			Relay_Lock_2();
		}
	}
	
	void Relay_False_24()
	{
		logic_uScriptAct_SetBool_uScriptAct_SetBool_24.False( out logic_uScriptAct_SetBool_Target_24 );
		local_RotationProcessing_System_Boolean = logic_uScriptAct_SetBool_Target_24;
		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_24.SetTrue == true )
		{
			Relay_Lock_2();
		}
	}
	
	/// <summary>
	/// Move gate: a move that arrives while the flag is false, because no begin was accepted or the
	/// drag has ended, is dropped.
	/// </summary>
	void Relay_In_27()
	{
		logic_uScriptCon_CompareBool_Bool_27 = local_RotationProcessing_System_Boolean;
		logic_uScriptCon_CompareBool_uScriptCon_CompareBool_27.In( logic_uScriptCon_CompareBool_Bool_27 );
		if ( logic_uScriptCon_CompareBool_uScriptCon_CompareBool_27.True == true )
		{
			Relay_In_7();
		}
	}
	
	/// <summary>
	/// End gate: only an active drag is ended, so an end without a matching begin leaves the cursor
	/// as it is.
	/// </summary>
	void Relay_In_29()
	{
		logic_uScriptCon_CompareBool_Bool_29 = local_RotationProcessing_System_Boolean;
		logic_uScriptCon_CompareBool_uScriptCon_CompareBool_29.In( logic_uScriptCon_CompareBool_Bool_29 );
		if ( logic_uScriptCon_CompareBool_uScriptCon_CompareBool_29.True == true )
		{
			Relay_False_31();
		}
	}
	
	void Relay_Lock_30()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_30.Lock();
	}
	
	void Relay_Unlock_30()
	{
		logic_uScript_CursorLocker_uScript_CursorLocker_30.Unlock();
	}
	
	void Relay_True_31()
	{
		logic_uScriptAct_SetBool_uScriptAct_SetBool_31.True( out logic_uScriptAct_SetBool_Target_31 );
		local_RotationProcessing_System_Boolean = logic_uScriptAct_SetBool_Target_31;
		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_31.SetFalse == true )
		{
			Relay_Unlock_30();
		}
	}
	
	/// <summary>
	/// Clears the drag flag and, when the node reports SetFalse, unlocks through locker 30; the
	/// lock at begin was taken through locker 2.
	/// </summary>
	void Relay_False_31()
	{
		logic_uScriptAct_SetBool_uScriptAct_SetBool_31.False( out logic_uScriptAct_SetBool_Target_31 );
		local_RotationProcessing_System_Boolean = logic_uScriptAct_SetBool_Target_31;
		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_31.SetFalse == true )
		{
			Relay_Unlock_30();
		}
	}
	
	/// <summary>
	/// Computes the positive move coefficient from the DPI node, then derives the negative one. It
	/// runs only on graph enable, so the coefficient is refreshed per enable and not per touch.
	/// </summary>
	void Relay_Calc_34()
	{
		logic_uScriptAct_GetDPIMult_mult_34 = local_44_System_Single;
		logic_uScriptAct_GetDPIMult_uScriptAct_GetDPIMult_34.Calc( logic_uScriptAct_GetDPIMult_mult_34, out logic_uScriptAct_GetDPIMult_result_34, logic_uScriptAct_GetDPIMult_inverse_34 );
		local_PositiveMoveCoefficient_System_Single = logic_uScriptAct_GetDPIMult_result_34;
		if ( logic_uScriptAct_GetDPIMult_uScriptAct_GetDPIMult_34.Out )
		{
			Relay_In_36();
		}
	}
	
	/// <summary>
	/// Rebuilds A on each call as a one-element array holding the current positive coefficient,
	/// then runs the multiply node with B = {-1}; the node's FloatResult becomes the negative
	/// coefficient.
	/// </summary>
	void Relay_In_36()
	{
	{
			List<System.Single> list = new List<System.Single>();
			list.Add( local_PositiveMoveCoefficient_System_Single );
			logic_uScriptAct_MultiplyFloat_A_36 = list.ToArray();
		}
		logic_uScriptAct_MultiplyFloat_uScriptAct_MultiplyFloat_36.In( logic_uScriptAct_MultiplyFloat_A_36, logic_uScriptAct_MultiplyFloat_B_36, out logic_uScriptAct_MultiplyFloat_FloatResult_36, out logic_uScriptAct_MultiplyFloat_IntResult_36 );
		local_NegativeMoveCoefficient_System_Single = logic_uScriptAct_MultiplyFloat_FloatResult_36;
	}
	
	/// <summary>
	/// Second scale, local_8 times the positive move coefficient, stored into local_41. With the
	/// default coefficient of 1, the vector is unchanged.
	/// </summary>
	void Relay_In_40()
	{
		logic_uScriptAct_ScaleVector2_v_40 = local_8_UnityEngine_Vector2;
		logic_uScriptAct_ScaleVector2_s_40 = local_PositiveMoveCoefficient_System_Single;
		logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_40.In( logic_uScriptAct_ScaleVector2_v_40, logic_uScriptAct_ScaleVector2_s_40, out logic_uScriptAct_ScaleVector2_result_40 );
		local_41_UnityEngine_Vector2 = logic_uScriptAct_ScaleVector2_result_40;
		if ( logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_40.Out )
		{
			Relay_In_4();
		}
	}

	/// <summary>
	/// The graph enable event is the only trigger for the coefficient calculation.
	/// </summary>
	void Relay_uScriptEnable_45()
	{
		Relay_Calc_34();
	}
	
	void Relay_uScriptDisable_45() {}
	
	void Relay_uScriptDestroy_45() {}
}
