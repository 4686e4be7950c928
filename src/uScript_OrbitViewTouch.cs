/*
 * Turns touch drags on the parent object into orbit-camera rotation calls. Start and OnEnable get
 * or add a uScript_HandleFreeTouch component on the parent and subscribe three touch handlers,
 * OnDisable removes them, and m_RegisteredForEvents keeps the two subscribe paths from attaching
 * twice. Each handler copies the touch delta into shared fields, and a move event then runs a
 * chain of nodes: a bool gate, the ScaleVector2 node with factor 0.1, a component splitter and two
 * named float actions for horizontal and vertical rotation. Each step runs the next only when its
 * node reports Out, or False for the gate.
 */
using System;

using UnityEngine;
[Serializable]
[NodePath("Graphs")]
[FriendlyName("Untitled","")]
public class uScript_OrbitViewTouch : uScriptLogic
{
    /// <summary>
    /// Tells OnEnable whether the handlers are already attached; Start and OnEnable set it and
    /// OnDisable clears it.
    /// </summary>
    private bool m_RegisteredForEvents = false;

    /// <summary>
    /// Set by SetParent; SyncUnityHooks copies it into owner_Connection_14, so it has to be
    /// assigned before Start runs or no handlers get attached.
    /// </summary>
    private GameObject parentGameObject;

    /// <summary>
    /// Gate for the move chain: rotation continues only while this is false, and it starts false.
    /// Relay_True_8 and Relay_False_8 write it.
    /// </summary>
    private bool local_9_System_Boolean;

    /// <summary>
    /// The object whose touch component holds our handlers; null until Start finds a parent, and
    /// kept after OnDisable so a later OnEnable resubscribes on the same object.
    /// </summary>
    private GameObject owner_Connection_14 = null;

    private float logic_uScriptAct_ScaleVector2_s_0 = (float) 0;
    Vector2 logic_uScriptAct_ScaleVector2_v_0 = default(Vector2);
    private Vector2 logic_uScriptAct_ScaleVector2_result_0;
    float logic_uScriptAct_GetComponentsVector2_X_7 = (float) 0;
    float logic_uScriptAct_GetComponentsVector2_Y_7 = (float) 0;
    Vector2 logic_uScriptAct_GetComponentsVector2_InputVector2_7 = default(Vector2);
    bool logic_uScriptAct_SetBool_Target_8 = (bool) false;
    bool logic_uScriptAct_SetBool_SetTrue_8 = true;
    bool logic_uScriptAct_SetBool_SetFalse_8 = true;
    private bool logic_uScriptCon_CompareBool_Bool_10 = (bool) false;
    bool logic_uScriptCon_CompareBool_True_10 = true;
    bool logic_uScriptCon_CompareBool_False_10 = true;
    private string logic_uScriptAct_CallActionWithFloatParam_typeName_11 = "Daltalia.Cameras.OrbitViewCameraMechanicImplementation";
    private string logic_uScriptAct_CallActionWithFloatParam_actionName_11 = "RotateLeftRight";
    private float logic_uScriptAct_CallActionWithFloatParam_value_11 = (float) 0;
    private string logic_uScriptAct_CallActionWithFloatParam_typeName_12 = "Daltalia.Cameras.OrbitViewCameraMechanicImplementation";
    private string logic_uScriptAct_CallActionWithFloatParam_actionName_12 = "RotateUpDown";
    private float logic_uScriptAct_CallActionWithFloatParam_value_12 = (float) 0;
    Vector2 event_UnityEngine_GameObject_Position_5 = new Vector2(0.0f, 0.0f);
    /// <summary>
    /// Latest delta from the touch component, copied into local_13 by all three relay methods.
    /// </summary>
    Vector2 event_UnityEngine_GameObject_Delta_5 = default(Vector2);
    private float local_1_System_Single = (float) 0;
    private float local_2_System_Single = (float) 0;
    private Vector2 local_6_UnityEngine_Vector2 = new Vector2(0.0f, 0.0f);
    private Vector2 local_13_UnityEngine_Vector2 = new Vector2(0.0f, 0.0f);
    /// <summary>
    /// Scale factor handed to the ScaleVector2 node together with the latest delta.
    /// </summary>
    private float local_4_System_Single = (float) 0.1;
    private bool logic_uScriptAct_ScaleVector2_Out_0 = true;
    private bool logic_uScriptAct_GetComponentsVector2_Out_7 = true;
    private bool logic_uScriptAct_SetBool_Out_8 = true;
    private bool logic_uScriptAct_CallActionWithFloatParam_Out_11 = true;
    private bool logic_uScriptAct_CallActionWithFloatParam_Out_12 = true;
    private uScript_GUI thisScriptsOnGuiListener;
    uScriptAct_ScaleVector2 logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_0 = new uScriptAct_ScaleVector2( );
    uScriptAct_GetComponentsVector2 logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_7 = new uScriptAct_GetComponentsVector2( );
    uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_8 = new uScriptAct_SetBool( );
    uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_10 = new uScriptCon_CompareBool( );
    uScriptAct_CallActionWithFloatParam logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_11 = new uScriptAct_CallActionWithFloatParam( );
    uScriptAct_CallActionWithFloatParam logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_12 = new uScriptAct_CallActionWithFloatParam( );
    public void Awake()
    {
    }

    //here we setup our event listeners
    private void SyncEventListeners()
    {

    }

    /// <summary>
    /// Finds the touch component on the stored owner and removes the three handlers. New delegates
    /// built from the same instance methods compare equal to the ones added, so removal matches
    /// them. Nothing happens if the owner or its component is null.
    /// </summary>
    private void UnregisterEventListeners()
    {
        if ( null != owner_Connection_14 )
        {
            uScript_HandleFreeTouch component = owner_Connection_14.GetComponent<uScript_HandleFreeTouch>();
            if ( null != component )
            {
                component.OnTouchBegin -= new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchBegin_5);
                component.OnTouchMove -= new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchMove_5);
                component.OnTouchEnd -= new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchEnd_5);
            }
        }
    }

    /// <summary>
    /// Forwards the parent to every node so all of them work against the same object.
    /// </summary>
    public override void SetParent(GameObject g)
    {
       parentGameObject = g;
       logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_0.SetParent(g);
       logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_7.SetParent(g);
       logic_uScriptAct_SetBool_uScriptAct_SetBool_8.SetParent(g);
       logic_uScriptCon_CompareBool_uScriptCon_CompareBool_10.SetParent(g);
       logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_11.SetParent(g);
       logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_12.SetParent(g);
    }

    //our start hooks up our unity triggers
    public void Start()
    {
        SyncUnityHooks( );
        m_RegisteredForEvents = true;

    }

    /// <summary>
    /// Subscribes only when no owner is set yet or the flag is false. If the parent lacks a touch
    /// component one is added, so the events have a source. A null parent leaves
    /// owner_Connection_14 null and nothing subscribes.
    /// </summary>
    private void SyncUnityHooks()
    {
        SyncEventListeners( );
        if ( null == owner_Connection_14 ||
           false == m_RegisteredForEvents )
        {
            owner_Connection_14 = parentGameObject;
            if ( null != owner_Connection_14 )
            {
                uScript_HandleFreeTouch component = owner_Connection_14.GetComponent<uScript_HandleFreeTouch>();
                if ( null == component )
                {
                    component = owner_Connection_14.AddComponent<uScript_HandleFreeTouch>();
                }
                if ( null != component )
                {
                    //if we add more than one of the same event listener on the same object, it will duplicate the events
                    component.OnTouchBegin += new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchBegin_5);
                    component.OnTouchMove += new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchMove_5);
                    component.OnTouchEnd += new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchEnd_5);
                }
            }      
        }
    }

    //register for events here
    void RegisterForUnityHooks()
    {
        SyncEventListeners( );
        // Unity calls OnEnable before Start, so on the first enable owner_Connection_14 is still
        // null and this does nothing; Start then subscribes. After OnDisable clears the flag, the
        // next OnEnable finds the owner set and subscribes once, matching the single removal in
        // UnregisterEventListeners.
        if (m_RegisteredForEvents == false && null != owner_Connection_14)
        {
            uScript_HandleFreeTouch component4 = owner_Connection_14.GetComponent<uScript_HandleFreeTouch>();
            if ( null == component4 )
            {
                component4 = owner_Connection_14.AddComponent<uScript_HandleFreeTouch>();
            }
            if ( null != component4 )
            {
                //if we add more than one of the same event listener on the same object, it will duplicate the events
                component4.OnTouchBegin += new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchBegin_5);
                component4.OnTouchMove += new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchMove_5);
                component4.OnTouchEnd += new System.Action<System.Object,uScript_HandleFreeTouch.TouchEventArgs>(Instance_OnTouchEnd_5);
            }
        }
    }

    /// <summary>
    /// Feeds the latest delta and the 0.1 factor to the ScaleVector2 node, stores its result in
    /// local_6, and goes on to the splitter only if the node's Out is true.
    /// </summary>
    private void Relay_In_0()
    {
        logic_uScriptAct_ScaleVector2_v_0 = (UnityEngine.Vector2)(local_13_UnityEngine_Vector2);
        logic_uScriptAct_ScaleVector2_s_0 = (float)(local_4_System_Single);
        logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_0.In(logic_uScriptAct_ScaleVector2_v_0, logic_uScriptAct_ScaleVector2_s_0, out logic_uScriptAct_ScaleVector2_result_0 );
        local_6_UnityEngine_Vector2 = (UnityEngine.Vector2)logic_uScriptAct_ScaleVector2_result_0;
        bool test_0 = (bool)logic_uScriptAct_ScaleVector2_uScriptAct_ScaleVector2_0.Out;
        if ( test_0 == true )
        {
            Relay_In_7();
        }
        
    }

    /// <summary>
    /// Begin only records the delta; it doesn't start the rotation chain, so only move events
    /// rotate.
    /// </summary>
    private void Relay_OnTouchBegin_5()
    {
        //GameObject.Touch Begin Event
        this.local_13_UnityEngine_Vector2 = event_UnityEngine_GameObject_Delta_5;
    }

    private void Relay_OnTouchMove_5()
    {
        //GameObject.Touch Move Event
        this.local_13_UnityEngine_Vector2 = event_UnityEngine_GameObject_Delta_5;
        // Move is the one event that starts the chain, beginning at the gate check.
        Relay_In_10();
    }

    /// <summary>
    /// Like begin, end only records the delta and triggers no rotation.
    /// </summary>
    private void Relay_OnTouchEnd_5()
    {
        //GameObject.Touch End Event
        this.local_13_UnityEngine_Vector2 = event_UnityEngine_GameObject_Delta_5;
    }

    /// <summary>
    /// Splits the scaled vector into local_1 and local_2 through the node's two out values, then
    /// calls the horizontal action only if Out is true.
    /// </summary>
    private void Relay_In_7()
    {
        logic_uScriptAct_GetComponentsVector2_InputVector2_7 = (UnityEngine.Vector2)(local_6_UnityEngine_Vector2);
        logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_7.In(logic_uScriptAct_GetComponentsVector2_InputVector2_7, out logic_uScriptAct_GetComponentsVector2_X_7, out logic_uScriptAct_GetComponentsVector2_Y_7 );
        local_1_System_Single = (float)logic_uScriptAct_GetComponentsVector2_X_7;
        
        local_2_System_Single = (float)logic_uScriptAct_GetComponentsVector2_Y_7;
        
        bool test_0 = (bool)logic_uScriptAct_GetComponentsVector2_uScriptAct_GetComponentsVector2_7.Out;
        if ( test_0 == true )
        {
            Relay_Call_11();
        }
        
    }

    /// <summary>
    /// Stores the SetBool node's True output in the gate flag that Relay_In_10 checks on every
    /// move.
    /// </summary>
    private void Relay_True_8()
    {
        logic_uScriptAct_SetBool_uScriptAct_SetBool_8.True( out logic_uScriptAct_SetBool_Target_8 );
        local_9_System_Boolean = (bool)logic_uScriptAct_SetBool_Target_8;
    }

    /// <summary>
    /// Stores the SetBool node's False output in the same gate flag.
    /// </summary>
    private void Relay_False_8()
    {
        logic_uScriptAct_SetBool_uScriptAct_SetBool_8.False( out logic_uScriptAct_SetBool_Target_8 );
        local_9_System_Boolean = (bool)logic_uScriptAct_SetBool_Target_8;
    }

    /// <summary>
    /// Passes the gate flag to CompareBool and continues to scaling only through its False output,
    /// so while the flag is true every move event stops here.
    /// </summary>
    private void Relay_In_10()
    {
        logic_uScriptCon_CompareBool_Bool_10 = (System.Boolean)(local_9_System_Boolean);
        logic_uScriptCon_CompareBool_uScriptCon_CompareBool_10.In(logic_uScriptCon_CompareBool_Bool_10);
        bool test_2 = (bool)logic_uScriptCon_CompareBool_uScriptCon_CompareBool_10.False;
        if ( test_2 == true )
        {
            Relay_In_0();
        }
        
    }

    /// <summary>
    /// Invokes the RotateLeftRight action on the type named by typeName_11 with the first
    /// component, and only on Out goes on to the vertical call.
    /// </summary>
    private void Relay_Call_11()
    {
        logic_uScriptAct_CallActionWithFloatParam_value_11 = (float)(local_1_System_Single);
        logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_11.Call( logic_uScriptAct_CallActionWithFloatParam_typeName_11, logic_uScriptAct_CallActionWithFloatParam_actionName_11, logic_uScriptAct_CallActionWithFloatParam_value_11 );
        bool test_0 = (bool)logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_11.Out;
        if ( test_0 == true )
        {
            Relay_Call_12();
        }
        
    }

    /// <summary>
    /// Last link: RotateUpDown with the second component on the same type name; nothing follows it.
    /// </summary>
    private void Relay_Call_12()
    {
        logic_uScriptAct_CallActionWithFloatParam_value_12 = (float)(local_2_System_Single);
        logic_uScriptAct_CallActionWithFloatParam_uScriptAct_CallActionWithFloatParam_12.Call( logic_uScriptAct_CallActionWithFloatParam_typeName_12, logic_uScriptAct_CallActionWithFloatParam_actionName_12, logic_uScriptAct_CallActionWithFloatParam_value_12 );
    }

    //unregister events
    public void OnDisable()
    {
        UnregisterEventListeners( );
        // Clearing the flag after unsubscribing lets the next OnEnable attach the handlers again.
        m_RegisteredForEvents = false;

    }

    //unity function here
    public void OnEnable()
    {
        RegisterForUnityHooks( );
        // Set even when RegisterForUnityHooks attached nothing on the first enable, which is why
        // SyncUnityHooks also checks whether the owner is null.
        m_RegisteredForEvents = true;

    }

    //all runtime code is processed here, unless it's explicitly processed via event listener assignments
    public void Update()
    {
        SyncEventListeners( );

    }

    public void OnDestroy()
    {
    }

    void Instance_OnTouchBegin_5(object o, uScript_HandleFreeTouch.TouchEventArgs e)
    {
        //we store the values to local variables so the Editor sees the state of this variable.
        event_UnityEngine_GameObject_Position_5 = e.Position;
        // Each handler stores the event's position and delta before relaying, so local_13 always
        // ends up holding the most recent event's delta.
        event_UnityEngine_GameObject_Delta_5 = e.Delta;
        Relay_OnTouchBegin_5( );
    }

    void Instance_OnTouchMove_5(object o, uScript_HandleFreeTouch.TouchEventArgs e)
    {
        //we store the values to local variables so the Editor sees the state of this variable.
        event_UnityEngine_GameObject_Position_5 = e.Position;
        event_UnityEngine_GameObject_Delta_5 = e.Delta;
        // Relays into the move path, which runs the whole gate, scale, split and rotate chain
        // synchronously inside this event callback.
        Relay_OnTouchMove_5( );
    }

    void Instance_OnTouchEnd_5(object o, uScript_HandleFreeTouch.TouchEventArgs e)
    {
        //we store the values to local variables so the Editor sees the state of this variable.
        event_UnityEngine_GameObject_Position_5 = e.Position;
        event_UnityEngine_GameObject_Delta_5 = e.Delta;
        Relay_OnTouchEnd_5( );
    }

    public uScript_OrbitViewTouch()
    {
    }
}
