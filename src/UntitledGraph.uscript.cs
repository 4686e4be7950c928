/*
 * Drives an orbit-view camera from a start event. When the parent object's uScript_Global
 * component raises uScriptStart, a chain runs in this order: the camera initializer resolves the
 * camera named "OrbitViewCamera" into the shared camera field, a navigation state is activated,
 * the orbit-view state is activated for that camera, and the camera's target is set to
 * TargetPosition. Each step runs only if the previous action's Out flag is true. Start attaches
 * the listeners to the object given to SetParent, OnDisable detaches them, and
 * m_RegisteredForEvents records whether they are attached. The state actions' activate and
 * deactivate events are subscribed in Awake and dropped in OnDestroy, but their relays do nothing.
 */
using UnityEngine;
using System;


[System.Serializable]
[NodePath("Graphs")]
[FriendlyName("Untitled", "")]
public class uScriptGraph_OrbitView : uScriptLogic
{
    /// <summary>
    /// Set on each Awake call, so if several instances exist it refers to the one that woke last.
    /// </summary>
    public static uScriptGraph_OrbitView Instance = null;

    /// <summary>
    /// Action that resolves the orbit camera; Relay_In_1 copies its result back into
    /// local_OrbitViewCamera_UnityEngine_GameObject.
    /// </summary>
    private readonly uScriptAct_DaltaliaCameraInitializer logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1 = new uScriptAct_DaltaliaCameraInitializer( );
    /// <summary>
    /// Object whose uScript_Global events are subscribed. It stays null until Start copies
    /// parentGameObject into it, and UnregisterEventListeners does nothing while it is null.
    /// </summary>
    UnityEngine.GameObject owner_Connection_3 = default(UnityEngine.GameObject);

    private UnityEngine.GameObject parentGameObject = null;
    private uScript_GUI thisScriptsOnGuiListener = null;
    /// <summary>
    /// True from the end of OnEnable or Start until OnDisable. While it is false, every sync check
    /// below takes its refresh branch.
    /// </summary>
    private bool m_RegisteredForEvents = false;
    UnityEngine.GameObject logic_uScriptAct_DaltaliaCameraInitializer_camera_1 = default(UnityEngine.GameObject);
    /// <summary>
    /// Name handed to the camera initializer together with the current camera reference.
    /// </summary>
    System.String logic_uScriptAct_DaltaliaCameraInitializer_cameraName_1 = "OrbitViewCamera";
    bool logic_uScriptAct_DaltaliaCameraInitializer_Out_1 = true;


    private readonly uScriptAct_OrbitViewState logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4 = new uScriptAct_OrbitViewState( );
    UnityEngine.GameObject logic_uScriptAct_OrbitViewState_camera_4 = default(UnityEngine.GameObject);
    bool logic_uScriptAct_OrbitViewState_Out_4 = true;


    private readonly uScriptAct_OrbitViewCameraSetTarget logic_uScriptAct_OrbitViewCameraSetTarget_uScriptAct_OrbitViewCameraSetTarget_5 = new uScriptAct_OrbitViewCameraSetTarget( );
    UnityEngine.GameObject logic_uScriptAct_OrbitViewCameraSetTarget_camera_5 = default(UnityEngine.GameObject);
    UnityEngine.Vector3 logic_uScriptAct_OrbitViewCameraSetTarget_target_5 = default(UnityEngine.Vector3);
    bool logic_uScriptAct_OrbitViewCameraSetTarget_Out_5 = true;


    private readonly uScriptAct_NavigationState logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9 = new uScriptAct_NavigationState( );
    bool logic_uScriptAct_NavigationState_Out_9 = true;
    /// <summary>
    /// Camera shared by every step of the chain: Relay_In_1 fills it, and Relay_Activate_4 and
    /// Relay_SetTarget_5 read it.
    /// </summary>
    private UnityEngine.GameObject local_OrbitViewCamera_UnityEngine_GameObject = default(UnityEngine.GameObject);
    /// <summary>
    /// Copy of the camera reference that the checks in the hook and relay methods keep equal to it;
    /// nothing but those checks reads it.
    /// </summary>
    private UnityEngine.GameObject local_OrbitViewCamera_UnityEngine_GameObject_previous = default(UnityEngine.GameObject);

    /// <summary>
    /// Target given to the orbit camera. It is read only when Relay_SetTarget_5 runs, so a change
    /// made after the chain has run takes effect only if the chain runs again.
    /// </summary>
    public UnityEngine.Vector3 TargetPosition = new Vector3( (float)0, (float)0, (float)0 );

    //All edits made to this will be lost. : Constructor
    public uScriptGraph_OrbitView () {
        
    }

    /* Multi-Event Unity Hooks  : More than one event node present in Graph */
    private void SyncUnityHooks()
    {
        SyncEventListeners();
        // On the first pass the flag is false, so the copy is always refreshed here.
        if (local_OrbitViewCamera_UnityEngine_GameObject_previous != local_OrbitViewCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_OrbitViewCamera_UnityEngine_GameObject_previous = local_OrbitViewCamera_UnityEngine_GameObject;
        }
        //uScript_Global (Game Object):Start
        {
            // Unity calls OnEnable before Start, when owner_Connection_3 is still null, so
            // RegisterForUnityHooks attaches nothing then. This branch is where listeners are
            // first attached, to the parent set by SetParent.
            if (null == owner_Connection_3 || !m_RegisteredForEvents)
            {
                 owner_Connection_3 = parentGameObject;
                 if (null != owner_Connection_3)
                 {
                     uScript_Global component = owner_Connection_3.GetComponent<uScript_Global>();
                     if (null == component)
                     {
                         // Adds the global event component when the parent lacks one, so the start
                         // events have a source.
                         component = owner_Connection_3.AddComponent<uScript_Global>();
                     }
                     if (null != component)
                     {
                         component.uScriptStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptStart_2);
                         component.uScriptLateStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_2);
                     }
                 }
            }
        }
        //uScript_Global (Game Object):uScriptLateStart
        /* Listeners will be registered the first time through */
    }

    /* Component callback registration -- if done, mono messages are hooked up, that way if they are never used, there is no overhead */
    void RegisterForUnityHooks()
    {
        SyncEventListeners();
        if (local_OrbitViewCamera_UnityEngine_GameObject_previous != local_OrbitViewCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_OrbitViewCamera_UnityEngine_GameObject_previous = local_OrbitViewCamera_UnityEngine_GameObject;
        }
        // This runs with a known owner only after OnDisable has cleared the flag, and it
        // re-attaches the handlers that UnregisterEventListeners removed. On the very first
        // OnEnable the owner is still null and nothing is attached.
        if (!m_RegisteredForEvents)
        {
             if (null != owner_Connection_3)
             {
                 uScript_Global component = owner_Connection_3.GetComponent<uScript_Global>();
                 if (null == component)
                 {
                     component = owner_Connection_3.AddComponent<uScript_Global>();
                 }
                 if (null != component)
                 {
                     component.uScriptStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptStart_2);
                     component.uScriptLateStart+=new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_2);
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
            uScript_Global component = owner_Connection_3.GetComponent<uScript_Global>();
            if (null != component)
            {
                // A new delegate built from the same target and method compares equal to the one
                // added, so this removes the earlier handler.
                component.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_2);
                component.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_2);
            }
        }
    }
    /* Functions that are normally available to Monobehaviours */

    public override void SetParent(GameObject g)
    {
        // Must be called before Start, since SyncUnityHooks takes the event owner from
        // parentGameObject; if it is null, no listener is attached.
        parentGameObject = g;
        logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1.SetParent(g);
        logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4.SetParent(g);
        logic_uScriptAct_OrbitViewCameraSetTarget_uScriptAct_OrbitViewCameraSetTarget_5.SetParent(g);
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9.SetParent(g);
    }

    public void Awake()
    {
        Instance = this;
        // These state events are wired here and unwired only in OnDestroy, independent of the
        // enable/disable cycle.
        logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4.OnActivate += uScriptAct_OrbitViewState_OnActivate_4;
        logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4.OnDeactivate += uScriptAct_OrbitViewState_OnDeactivate_4;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9.OnActivate += uScriptAct_NavigationState_OnActivate_9;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9.OnDeactivate += uScriptAct_NavigationState_OnDeactivate_9;
    }

    public void Start()
    {
        SyncUnityHooks();
        // Set after syncing so that SyncUnityHooks still sees false and attaches the listeners on
        // this first pass.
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
        // Cleared so that the next OnEnable re-registers with the stored owner.
        m_RegisteredForEvents = false;
    }

    public void Update()
    {
        SyncEventListeners();
    }

    public void OnDestroy()
    {
        logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4.OnActivate -= uScriptAct_OrbitViewState_OnActivate_4;
        logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4.OnDeactivate -= uScriptAct_OrbitViewState_OnDeactivate_4;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9.OnActivate -= uScriptAct_NavigationState_OnActivate_9;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9.OnDeactivate -= uScriptAct_NavigationState_OnDeactivate_9;
    }

    /// <summary>
    /// Adapts the event signature to the parameterless relay; both arguments are ignored.
    /// </summary>
    void Instance_uScriptStart_2(object o, EventArgs e)
    {
        Relay_uScriptStart_2();
    }

    void Instance_uScriptLateStart_2(object o, EventArgs e)
    {
        Relay_uScriptLateStart_2();
    }

    void uScriptAct_OrbitViewState_OnActivate_4(object o, EventArgs e)
    {
        Relay_OnActivate_4();
    }

    void uScriptAct_OrbitViewState_OnDeactivate_4(object o, EventArgs e)
    {
        Relay_OnDeactivate_4();
    }

    void uScriptAct_NavigationState_OnActivate_9(object o, EventArgs e)
    {
        Relay_OnActivate_9();
    }

    void uScriptAct_NavigationState_OnDeactivate_9(object o, EventArgs e)
    {
        Relay_OnDeactivate_9();
    }

    private void Relay_In_1()
    {
        if (local_OrbitViewCamera_UnityEngine_GameObject_previous != local_OrbitViewCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_OrbitViewCamera_UnityEngine_GameObject_previous = local_OrbitViewCamera_UnityEngine_GameObject;
        }
        logic_uScriptAct_DaltaliaCameraInitializer_camera_1 = local_OrbitViewCamera_UnityEngine_GameObject;
        // The camera goes in by reference, and whatever the initializer leaves there replaces the
        // shared camera field on the next line.
        logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1.In(ref logic_uScriptAct_DaltaliaCameraInitializer_camera_1, logic_uScriptAct_DaltaliaCameraInitializer_cameraName_1);
        local_OrbitViewCamera_UnityEngine_GameObject = logic_uScriptAct_DaltaliaCameraInitializer_camera_1;
        if (local_OrbitViewCamera_UnityEngine_GameObject_previous != local_OrbitViewCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_OrbitViewCamera_UnityEngine_GameObject_previous = local_OrbitViewCamera_UnityEngine_GameObject;
        }
        // The navigation state is activated only when the initializer reports success through Out.
        bool test_0 = logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1.Out;
        if (test_0 == true)
        {
            Relay_Activate_9();
        }
    }

    private void Relay_uScriptStart_2()
    {
        // The start event is the only entry point into the orbit chain.
        Relay_In_1();
    }

    /// <summary>
    /// Subscribed but does nothing, as do the activate/deactivate relays below.
    /// </summary>
    private void Relay_uScriptLateStart_2()
    {

    }

    private void Relay_OnActivate_4()
    {

    }

    private void Relay_OnDeactivate_4()
    {

    }

    private void Relay_Activate_4()
    {
        if (local_OrbitViewCamera_UnityEngine_GameObject_previous != local_OrbitViewCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_OrbitViewCamera_UnityEngine_GameObject_previous = local_OrbitViewCamera_UnityEngine_GameObject;
        }
        logic_uScriptAct_OrbitViewState_camera_4 = local_OrbitViewCamera_UnityEngine_GameObject;
        // Out gates the next step: when it is false, the target is not set.
        logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4.Activate(logic_uScriptAct_OrbitViewState_camera_4);
        bool test_0 = logic_uScriptAct_OrbitViewState_uScriptAct_OrbitViewState_4.Out;
        if (test_0 == true)
        {
            Relay_SetTarget_5();
        }
    }

    private void Relay_SetTarget_5()
    {
        if (local_OrbitViewCamera_UnityEngine_GameObject_previous != local_OrbitViewCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
             local_OrbitViewCamera_UnityEngine_GameObject_previous = local_OrbitViewCamera_UnityEngine_GameObject;
        }
        logic_uScriptAct_OrbitViewCameraSetTarget_camera_5 = local_OrbitViewCamera_UnityEngine_GameObject;
        // Reads TargetPosition at call time. For example, a value of (0, 1, 0) set through the
        // component property before start is what the camera receives.
        logic_uScriptAct_OrbitViewCameraSetTarget_target_5 = TargetPosition;
        logic_uScriptAct_OrbitViewCameraSetTarget_uScriptAct_OrbitViewCameraSetTarget_5.SetTarget(logic_uScriptAct_OrbitViewCameraSetTarget_camera_5, logic_uScriptAct_OrbitViewCameraSetTarget_target_5);
    }

    private void Relay_OnActivate_9()
    {

    }

    private void Relay_OnDeactivate_9()
    {

    }

    private void Relay_Activate_9()
    {
        // Activation takes no camera; if Out is true, the orbit state is activated next.
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9.Activate();
        bool test_0 = logic_uScriptAct_NavigationState_uScriptAct_NavigationState_9.Out;
        if (test_0 == true)
        {
            Relay_Activate_4();
        }
    }

}
