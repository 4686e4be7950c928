/*
 * Teleports the fly camera to a configured pose when a uGUI button is clicked. On uScriptStart
 * from the parent's uScript_Global component, the camera initializer resolves the camera named
 * "FlyCamera" into the shared camera field, which Start also looks up by name. A Clicked event
 * from the parent's uScript_uGUIButtonClickEvent component then runs a chain: activate the
 * navigation state, activate the fly state on the camera, split Rotation into three floats, build
 * a quaternion from them, and call Teleport on the camera's FlyCamera component with Position and
 * that quaternion. Each step proceeds only when the previous action's Out flag is true. Listeners
 * are attached in Start, re-attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using System;


[System.Serializable]
[NodePath("Graphs")]
[FriendlyName("Untitled", "")]
public class uScriptGraph_Teleport : uScriptLogic
{
    private UnityEngine.GameObject parentGameObject = null;
    private uScript_GUI thisScriptsOnGuiListener = null;
    /// <summary>
    /// False until the first OnEnable or Start finishes, and again after OnDisable; the sync
    /// branches and RegisterForUnityHooks depend on it.
    /// </summary>
    private bool m_RegisteredForEvents = false;

    private readonly uScriptAct_NavigationState logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0 = new uScriptAct_NavigationState( );
    /// <summary>
    /// Owner of the button click event; SyncUnityHooks sets it from parentGameObject.
    /// </summary>
    UnityEngine.GameObject owner_Connection_3 = default(UnityEngine.GameObject);
    bool logic_uScriptAct_NavigationState_Out_0 = true;

    private readonly uScriptAct_NavigationFlyState logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1 = new uScriptAct_NavigationFlyState( );
    UnityEngine.GameObject logic_uScriptAct_NavigationFlyState_camera_1 = default(UnityEngine.GameObject);
    bool logic_uScriptAct_NavigationFlyState_Out_1 = true;


    private readonly uScriptAct_QuaternionEuler logic_uScriptAct_QuaternionEuler_uScriptAct_QuaternionEuler_6 = new uScriptAct_QuaternionEuler( );
    float logic_uScriptAct_QuaternionEuler_x_6 = (float)0;
    float logic_uScriptAct_QuaternionEuler_y_6 = (float)0;
    float logic_uScriptAct_QuaternionEuler_z_6 = (float)0;
    UnityEngine.Quaternion logic_uScriptAct_QuaternionEuler_result_6 = new UnityEngine.Quaternion( );
    bool logic_uScriptAct_QuaternionEuler_Out_6 = true;

    private readonly uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_7 = new uScriptAct_GetComponentsVector3( );
    UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_7 = default(UnityEngine.Vector3);
    float logic_uScriptAct_GetComponentsVector3_X_7 = (float)0;
    float logic_uScriptAct_GetComponentsVector3_Y_7 = (float)0;
    float logic_uScriptAct_GetComponentsVector3_Z_7 = (float)0;
    bool logic_uScriptAct_GetComponentsVector3_Out_7 = true;

    private readonly uScriptAct_DaltaliaCameraInitializer logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_32 = new uScriptAct_DaltaliaCameraInitializer( );
    UnityEngine.GameObject logic_uScriptAct_DaltaliaCameraInitializer_camera_32 = default(UnityEngine.GameObject);
    /// <summary>
    /// Name passed to the camera initializer along with the current camera reference.
    /// </summary>
    System.String logic_uScriptAct_DaltaliaCameraInitializer_cameraName_32 = "FlyCamera";
    bool logic_uScriptAct_DaltaliaCameraInitializer_Out_32 = true;
    /// <summary>
    /// Fly camera shared by the chain. SyncUnityHooks looks it up by name, Relay_In_32 replaces it
    /// with the initializer's result, and the fly state and teleport steps read it.
    /// </summary>
    UnityEngine.GameObject local_FlyCamera_UnityEngine_GameObject = default(UnityEngine.GameObject);
    private UnityEngine.GameObject local_FlyCamera_UnityEngine_GameObject_previous = default(UnityEngine.GameObject);
    /// <summary>
    /// Separate owner field for the global start events, though it is taken from the same parent
    /// object as the click owner.
    /// </summary>
    UnityEngine.GameObject owner_Connection_35 = default(UnityEngine.GameObject);
    /// <summary>
    /// Components of Rotation: Relay_In_7 fills them (local_9 from x, local_10 from y, local_11
    /// from z) and Relay_In_6 consumes them.
    /// </summary>
    float local_10_System_Single = (float)0;
    float local_11_System_Single = (float)0;
    float local_9_System_Single = (float)0;
    /// <summary>
    /// Rotation handed to Teleport. Relay_In_6 replaces the initial value just before it calls
    /// Relay_Teleport_5, its only caller.
    /// </summary>
    private UnityEngine.Quaternion local_13_UnityEngine_Quaternion = new UnityEngine.Quaternion( 0f, 0f, 0f, 0f );
    /// <summary>
    /// Target position read when the click chain runs; it goes straight to Teleport.
    /// </summary>
    public UnityEngine.Vector3 Position = new Vector3( (float)0, (float)0, (float)0 );
    /// <summary>
    /// Its x, y and z are fed as separate floats to the quaternion action on each click.
    /// </summary>
    public UnityEngine.Vector3 Rotation = new Vector3( (float)0, (float)0, (float)0 );

    //All edits made to this will be lost. : Constructor
    public uScriptGraph_Teleport () {
    }

    /* Multi-Event Unity Hooks  : More than one event node present in Graph */
    private void SyncUnityHooks()
    {
        SyncEventListeners();
        // Looks up the camera by name when it is unknown or on the first pass. GameObject.Find
        // returns null if no active object has that name, so the field can stay null until the
        // initializer runs.
        if ( null == local_FlyCamera_UnityEngine_GameObject  || !m_RegisteredForEvents)
        {
            local_FlyCamera_UnityEngine_GameObject = UnityEngine.GameObject.Find("FlyCamera");
        }
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        //uScript_uGUIButtonClickEvent (Game Object):Clicked
        {
            // On the first pass after OnEnable the owner is still null, so the click listener is
            // first attached here; AddComponent supplies the event component if the parent lacks
            // it.
            if (null == owner_Connection_3 || !m_RegisteredForEvents)
            {
                 owner_Connection_3 = parentGameObject;
                 if (null != owner_Connection_3)
                 {
                     uScript_uGUIButtonClickEvent component = owner_Connection_3.GetComponent<uScript_uGUIButtonClickEvent>();
                     if (null == component)
                     {
                         component = owner_Connection_3.AddComponent<uScript_uGUIButtonClickEvent>();
                     }
                     if (null != component)
                     {
                         component.Clicked+=new System.EventHandler(Instance_Clicked_4);
                     }
                 }
            }
        }
        //uScript_Global (Game Object):uScriptLateStart
        {
            // Same first-pass logic for the start events, whose uScriptStart triggers camera
            // initialization.
            if (null == owner_Connection_35 || !m_RegisteredForEvents)
            {
                 owner_Connection_35 = parentGameObject;
                 if (null != owner_Connection_35)
                 {
                     uScript_Global component = owner_Connection_35.GetComponent<uScript_Global>();
                     if (null == component)
                     {
                         component = owner_Connection_35.AddComponent<uScript_Global>();
                     }
                     if (null != component)
                     {
                         component.uScriptStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptStart_33);
                         component.uScriptLateStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_33);
                     }
                 }
            }
        }
        //uScript_Global (Game Object):Start
        /* Listeners will be registered the first time through */
    }

    /* Component callback registration -- if done, mono messages are hooked up, that way if they are never used, there is no overhead */
    void RegisterForUnityHooks()
    {
        SyncEventListeners();
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        //uScript_uGUIButtonClickEvent (Game Object):Clicked
        if (!m_RegisteredForEvents)
        {
             if (null != owner_Connection_3)
             {
                 uScript_uGUIButtonClickEvent component = owner_Connection_3.GetComponent<uScript_uGUIButtonClickEvent>();
                 if (null == component)
                 {
                     component = owner_Connection_3.AddComponent<uScript_uGUIButtonClickEvent>();
                 }
                 if (null != component)
                 {
                     component.Clicked+=new System.EventHandler(Instance_Clicked_4);
                 }
             }
        }
        //uScript_Global (Game Object):uScriptLateStart
        if (!m_RegisteredForEvents)
        {
             if (null != owner_Connection_35)
             {
                 uScript_Global component = owner_Connection_35.GetComponent<uScript_Global>();
                 if (null == component)
                 {
                     component = owner_Connection_35.AddComponent<uScript_Global>();
                 }
                 if (null != component)
                 {
                     component.uScriptStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptStart_33);
                     component.uScriptLateStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_33);
                 }
             }
        }
    }
    /* Only unregister if the component is still alive -- and if we actually called Register... it could be that 
       the Component hasn't been accessed yet, which is why they may be null */

    private void SyncEventListeners()
    {
    }

    void UnregisterEventListeners()
    {
        if (null!=owner_Connection_3)
        {
            uScript_uGUIButtonClickEvent component = owner_Connection_3.GetComponent<uScript_uGUIButtonClickEvent>();
            if (null != component)
            {
                // Removal works because a delegate made from the same target and method equals the
                // one added.
                component.Clicked -= new System.EventHandler(Instance_Clicked_4);
            }
        }
        if (null!=owner_Connection_35)
        {
            uScript_Global component = owner_Connection_35.GetComponent<uScript_Global>();
            if (null != component)
            {
                component.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_33);
                component.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_33);
            }
        }
    }
    /* Functions that are normally available to Monobehaviours */

    public override void SetParent(GameObject g)
    {
        // Must be set before Start, since both event owners are copied from parentGameObject
        // there.
        parentGameObject = g;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.SetParent(g);
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.SetParent(g);
        logic_uScriptAct_QuaternionEuler_uScriptAct_QuaternionEuler_6.SetParent(g);
        logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_7.SetParent(g);
        logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_32.SetParent(g);
    }

    public void Awake()
    {
        // The state events stay wired for the object's whole life and are unwired only in
        // OnDestroy.
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.OnActivate += uScriptAct_NavigationState_OnActivate_0;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.OnDeactivate += uScriptAct_NavigationState_OnDeactivate_0;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.OnActivate += uScriptAct_NavigationFlyState_OnActivate_1;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.OnDeactivate += uScriptAct_NavigationFlyState_OnDeactivate_1;
    }

    public void Start()
    {
        SyncUnityHooks();
        // Set after syncing so that the first sync still sees false and attaches the listeners.
        m_RegisteredForEvents = true;

    }


    public void OnEnable()
    {
        RegisterForUnityHooks();
        m_RegisteredForEvents = true;
    }

    public void OnDisable()
    {
        UnregisterEventListeners();
        // Cleared so the next OnEnable re-attaches to the stored owners.
        m_RegisteredForEvents = false;
    }

    public void Update()
    {
        SyncEventListeners();
    }

    public void OnDestroy()
    {
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.OnActivate -= uScriptAct_NavigationState_OnActivate_0;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.OnDeactivate -= uScriptAct_NavigationState_OnDeactivate_0;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.OnActivate -= uScriptAct_NavigationFlyState_OnActivate_1;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.OnDeactivate -= uScriptAct_NavigationFlyState_OnDeactivate_1;
    }

    void Instance_Clicked_4(object o, EventArgs e)
    {
        // Each click restarts the teleport chain from the navigation state.
        Relay_Clicked_4();
    }

    void Instance_uScriptStart_33(object o, EventArgs e)
    {
        Relay_uScriptStart_33();
    }

    void Instance_uScriptLateStart_33(object o, EventArgs e)
    {
        Relay_uScriptLateStart_33();
    }

    void uScriptAct_NavigationState_OnActivate_0(object o, EventArgs e)
    {
        Relay_OnActivate_0();
    }

    void uScriptAct_NavigationState_OnDeactivate_0(object o, EventArgs e)
    {
        Relay_OnDeactivate_0();
    }

    void uScriptAct_NavigationFlyState_OnActivate_1(object o, EventArgs e)
    {
        Relay_OnActivate_1();
    }

    void uScriptAct_NavigationFlyState_OnDeactivate_1(object o, EventArgs e)
    {
        Relay_OnDeactivate_1();
    }

    private void Relay_OnActivate_0()
    {

    }

    private void Relay_OnDeactivate_0()
    {

    }

    private void Relay_Activate_0()
    {
        // If Out is false, the fly state and the teleport are skipped.
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.Activate();
        bool test_0 = logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.Out;
        if (test_0 == true)
        {
            Relay_Activate_1();
        }
    }

    private void Relay_OnActivate_1()
    {

    }

    private void Relay_OnDeactivate_1()
    {

    }

    private void Relay_Activate_1()
    {
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        logic_uScriptAct_NavigationFlyState_camera_1 = local_FlyCamera_UnityEngine_GameObject;
        // The fly state receives the camera as it is at click time: the initializer's result if
        // uScriptStart has fired, otherwise whatever GameObject.Find returned in Start.
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.Activate(logic_uScriptAct_NavigationFlyState_camera_1);
        bool test_0 = logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.Out;
        if (test_0 == true)
        {
            Relay_In_7();
        }
    }

    /// <summary>
    /// The click is the only entry point into the teleport chain.
    /// </summary>
    private void Relay_Clicked_4()
    {
        Relay_Activate_0();
    }

    private void Relay_Teleport_5()
    {
        /* set the object so we can access it easier below */
        method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_position_5 = Position;
        // The quaternion was just computed by Relay_In_6, the only caller of this method.
        method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_rotation_5 = local_13_UnityEngine_Quaternion;
        // The teleport happens only when the camera object carries a FlyCamera component;
        // otherwise the click ends here with no effect.
        Daltalia.Cameras.FlyCamera targetComponent_5 = local_FlyCamera_UnityEngine_GameObject.GetComponent<Daltalia.Cameras.FlyCamera>();
        if ( null != targetComponent_5 )
        {
            targetComponent_5.Teleport(method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_position_5, method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_rotation_5);
        }
    }
    private UnityEngine.Vector3 method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_position_5 = default(UnityEngine.Vector3);
    private UnityEngine.Quaternion method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_rotation_5 = default(UnityEngine.Quaternion);

    private void Relay_In_6()
    {
        // Copies the three components in order; for example, Rotation (10, 90, 0) arrives as x 10,
        // y 90, z 0.
        logic_uScriptAct_QuaternionEuler_x_6 = local_9_System_Single;
        logic_uScriptAct_QuaternionEuler_y_6 = local_10_System_Single;
        logic_uScriptAct_QuaternionEuler_z_6 = local_11_System_Single;
        logic_uScriptAct_QuaternionEuler_uScriptAct_QuaternionEuler_6.In(logic_uScriptAct_QuaternionEuler_x_6, logic_uScriptAct_QuaternionEuler_y_6, logic_uScriptAct_QuaternionEuler_z_6, out logic_uScriptAct_QuaternionEuler_result_6);
        // The result is stored before the Out check so that the teleport step reads the new value.
        local_13_UnityEngine_Quaternion = logic_uScriptAct_QuaternionEuler_result_6;
        bool test_0 = logic_uScriptAct_QuaternionEuler_uScriptAct_QuaternionEuler_6.Out;
        if (test_0 == true)
        {
            Relay_Teleport_5();
        }
    }

    private void Relay_In_7()
    {
        // Rotation is read at click time, so a change takes effect on the next click.
        logic_uScriptAct_GetComponentsVector3_InputVector3_7 = Rotation;
        logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_7.In(logic_uScriptAct_GetComponentsVector3_InputVector3_7, out logic_uScriptAct_GetComponentsVector3_X_7, out logic_uScriptAct_GetComponentsVector3_Y_7, out logic_uScriptAct_GetComponentsVector3_Z_7);
        local_9_System_Single = logic_uScriptAct_GetComponentsVector3_X_7;
        local_10_System_Single = logic_uScriptAct_GetComponentsVector3_Y_7;
        local_11_System_Single = logic_uScriptAct_GetComponentsVector3_Z_7;
        bool test_0 = logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_7.Out;
        if (test_0 == true)
        {
            Relay_In_6();
        }
    }

    private void Relay_In_32()
    {
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        logic_uScriptAct_DaltaliaCameraInitializer_camera_32 = local_FlyCamera_UnityEngine_GameObject;
        // Passes the camera by reference; whatever object the initializer leaves there replaces
        // the shared field on the next line.
        logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_32.In(ref logic_uScriptAct_DaltaliaCameraInitializer_camera_32, logic_uScriptAct_DaltaliaCameraInitializer_cameraName_32);
        local_FlyCamera_UnityEngine_GameObject = logic_uScriptAct_DaltaliaCameraInitializer_camera_32;
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
    }

    private void Relay_uScriptStart_33()
    {
        // The fly camera is initialized on the start event, separately from the click chain.
        Relay_In_32();
    }

    /// <summary>
    /// Subscribed but does nothing.
    /// </summary>
    private void Relay_uScriptLateStart_33()
    {

    }

}
