/*
 * Drives a fly-camera navigation mode through a chain of uScript action and condition nodes held
 * as fields. Each Relay_ method passes control from one node's output to the next node's input. On
 * Start the object named FlyCamera is found, and handlers are attached to the parent's
 * uScript_Global start events and uGUI toggle events. The start event runs the camera initializer
 * and, if ActivateCamera is true, activates the navigation state and then the fly state on the
 * camera. A toggle-on event enters the same chain at the navigation state, fly-state events are
 * mirrored into one toggle, and on enable a delay polled in Update sets a second toggle from the
 * camera's active flag.
 */
using UnityEngine;

[System.Serializable]
[NodePath("Graphs")]
[FriendlyNameAttribute("Untitled", "")]
public class uScriptGraph_NavigationFly : uScriptLogic
{
    /// <summary>
    /// Set by SetParent, and every owner_Connection field is copied from it, so all event sources
    /// and toggle targets are this same object.
    /// </summary>
    private GameObject parentGameObject;
    private uScript_GUI thisScriptsOnGuiListener;
    /// <summary>
    /// True from the first OnEnable or Start until OnDisable. While it is false, SyncUnityHooks
    /// resolves the camera and owners again and resubscribes, and RegisterForUnityHooks
    /// resubscribes to owners that are already resolved.
    /// </summary>
    private bool m_RegisteredForEvents;

    /// <summary>
    /// Found by name in SyncUnityHooks, then replaced by whatever the initializer hands back
    /// through its ref parameter in Relay_In_1; later relays read the value stored here.
    /// </summary>
    private GameObject local_FlyCamera_UnityEngine_GameObject;
    /// <summary>
    /// Holds the last camera reference recorded; each sync block copies the current reference into
    /// it.
    /// </summary>
    private GameObject local_FlyCamera_UnityEngine_GameObject_previous;

    /// <summary>
    /// Fields 7 and 8 are event sources (start events and toggle events); fields 9 and 12 are the
    /// objects whose toggle state gets set.
    /// </summary>
    private GameObject owner_Connection_7;
    private GameObject owner_Connection_8;
    private GameObject owner_Connection_9;
    private GameObject owner_Connection_12;

    private GameObject logic_uScriptAct_DaltaliaCameraInitializer_camera_1;
    private GameObject logic_uScriptAct_NavigationFlyState_camera_5;
    private GameObject logic_uScriptAct_uGUISetToggleState_toggle_10;
    private bool logic_uScriptCon_CompareBool_Bool_11;
    private GameObject logic_uScriptAct_uGUISetToggleState_toggle_13;
    /// <summary>
    /// Never assigned in this class, so the delay is always started with a duration of 0.
    /// </summary>
    private float logic_uScriptAct_Delay_Duration_15;
    /// <summary>
    /// Set when the delay starts. Update polls the delay only while this is true, and each poll
    /// overwrites it with the result of DrivenDelay(), so polling stops once that returns false.
    /// </summary>
    private bool logic_uScriptAct_Delay_DrivenDelay_15;
    private bool logic_uScriptCon_CompareBool_Bool_36;
    private bool property_active_Detox_ScriptEditor_Parameter_active_16;

    /// <summary>
    /// Read once the initializer reports Out; only when this is true does the start chain go on to
    /// activate navigation.
    /// </summary>
    public bool ActivateCamera = true;

    private uScriptAct_DaltaliaCameraInitializer logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1 = new uScriptAct_DaltaliaCameraInitializer();
    /// <summary>
    /// Passed to the initializer along with the camera; it is the same name SyncUnityHooks searches
    /// for.
    /// </summary>
    private string logic_uScriptAct_DaltaliaCameraInitializer_cameraName_1 = "FlyCamera";
    private bool logic_uScriptAct_DaltaliaCameraInitializer_Out_1 = true;

    private uScriptAct_NavigationState logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4 = new uScriptAct_NavigationState();
    private bool logic_uScriptAct_NavigationState_Out_4 = true;

    private uScriptAct_NavigationFlyState logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_5 = new uScriptAct_NavigationFlyState();
    private bool logic_uScriptAct_NavigationFlyState_Out_5 = true;

    private uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10 = new uScriptAct_uGUISetToggleState();
    private bool logic_uScriptAct_uGUISetToggleState_Out_10 = true;

    private uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_11 = new uScriptCon_CompareBool();
    private bool logic_uScriptCon_CompareBool_True_11 = true;
    private bool logic_uScriptCon_CompareBool_False_11 = true;

    private uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_13 = new uScriptAct_uGUISetToggleState();
    private bool logic_uScriptAct_uGUISetToggleState_Out_13 = true;

    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_15 = new uScriptAct_Delay();
    private bool logic_uScriptAct_Delay_SingleFrame_15 = true;
    private bool logic_uScriptAct_Delay_Immediate_15 = true;
    private bool logic_uScriptAct_Delay_AfterDelay_15 = true;
    private bool logic_uScriptAct_Delay_Stopped_15 = true;

    private uScript_GraphEvents logic_uScript_GraphEvents_uScript_GraphEvents_17 = new uScript_GraphEvents();

    private uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36 = new uScriptCon_CompareBool();
    private bool logic_uScriptCon_CompareBool_True_36 = true;
    private bool logic_uScriptCon_CompareBool_False_36 = true;

    /// <summary>
    /// Feeds condition 11. It reports the camera's active flag, or false when no camera was found,
    /// so a missing camera sends toggle 13 down the False path.
    /// </summary>
    private bool property_active_Detox_ScriptEditor_Parameter_active_16_Get_Refresh()
    {
        GameObject camera = local_FlyCamera_UnityEngine_GameObject;
        if (null != camera)
        {
            return camera.active;
        }
        return false;
    }

    /// <summary>
    /// Copies the parameter field onto the camera's active flag, and does nothing without a camera.
    /// </summary>
    private void property_active_Detox_ScriptEditor_Parameter_active_16_Set_Refresh()
    {
        GameObject camera = local_FlyCamera_UnityEngine_GameObject;
        if (null != camera)
        {
            camera.active = property_active_Detox_ScriptEditor_Parameter_active_16;
        }
    }

    /// <summary>
    /// Resolves the camera and the owners, then subscribes to their events. Each block runs when
    /// its target is still null or when the class is not registered, so it fills gaps on the first
    /// Start and refreshes everything after a disable. If the parent lacks uScript_Global or
    /// uScript_uGUIToggleButtonEvents, the component is added so the subscription has a source,
    /// provided a parent is set.
    /// </summary>
    private void SyncUnityHooks()
    {
        SyncEventListeners();
        if (null == local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
            // The name lookup runs only when the camera is missing or the class is unregistered.
            // GameObject.Find returns null if no active object has this name.
            local_FlyCamera_UnityEngine_GameObject = GameObject.Find("FlyCamera");
        }
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
            local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        if (null == owner_Connection_7 || !m_RegisteredForEvents)
        {
            owner_Connection_7 = parentGameObject;
            if (null != owner_Connection_7)
            {
                uScript_Global globalEvents = owner_Connection_7.GetComponent<uScript_Global>();
                if (null == globalEvents)
                {
                    globalEvents = owner_Connection_7.AddComponent<uScript_Global>();
                }
                if (null != globalEvents)
                {
                    globalEvents.uScriptStart += Instance_uScriptStart_2;
                    globalEvents.uScriptLateStart += Instance_uScriptLateStart_2;
                }
            }
        }
        if (null == owner_Connection_8 || !m_RegisteredForEvents)
        {
            owner_Connection_8 = parentGameObject;
            if (null != owner_Connection_8)
            {
                uScript_uGUIToggleButtonEvents toggleEvents = owner_Connection_8.GetComponent<uScript_uGUIToggleButtonEvents>();
                if (null == toggleEvents)
                {
                    toggleEvents = owner_Connection_8.AddComponent<uScript_uGUIToggleButtonEvents>();
                }
                if (null != toggleEvents)
                {
                    toggleEvents.ToggleOnCallback += Instance_ToggleOnCallback_0;
                    toggleEvents.ToggleOffCallback += Instance_ToggleOffCallback_0;
                    toggleEvents.ToggleCallback += Instance_ToggleCallback_0;
                }
            }
        }
        // Toggle targets only need the reference, so nothing is subscribed on them.
        if (null == owner_Connection_9 || !m_RegisteredForEvents)
        {
            owner_Connection_9 = parentGameObject;
        }
        if (null == owner_Connection_12 || !m_RegisteredForEvents)
        {
            owner_Connection_12 = parentGameObject;
        }
    }

    /// <summary>
    /// Called from OnEnable. On the first enable the owners are still null, because Unity runs
    /// OnEnable before Start, so nothing is attached here and Start's sync attaches it. After an
    /// OnDisable the owner references are kept, so this reattaches the handlers that
    /// UnregisterEventListeners removed.
    /// </summary>
    private void RegisterForUnityHooks()
    {
        SyncEventListeners();
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
            local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        // Skipped while registered, which avoids attaching a second copy of each handler.
        if (!m_RegisteredForEvents && null != owner_Connection_7)
        {
            uScript_Global globalEvents = owner_Connection_7.GetComponent<uScript_Global>();
            if (null == globalEvents)
            {
                globalEvents = owner_Connection_7.AddComponent<uScript_Global>();
            }
            if (null != globalEvents)
            {
                globalEvents.uScriptStart += Instance_uScriptStart_2;
                globalEvents.uScriptLateStart += Instance_uScriptLateStart_2;
            }
        }
        if (!m_RegisteredForEvents && null != owner_Connection_8)
        {
            uScript_uGUIToggleButtonEvents toggleEvents = owner_Connection_8.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == toggleEvents)
            {
                toggleEvents = owner_Connection_8.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if (null != toggleEvents)
            {
                toggleEvents.ToggleOnCallback += Instance_ToggleOnCallback_0;
                toggleEvents.ToggleOffCallback += Instance_ToggleOffCallback_0;
                toggleEvents.ToggleCallback += Instance_ToggleCallback_0;
            }
        }
    }

    private void SyncEventListeners()
    {
    }

    /// <summary>
    /// Detaches the handlers but keeps the owner references, which RegisterForUnityHooks needs to
    /// reattach them; components added earlier stay on the object.
    /// </summary>
    private void UnregisterEventListeners()
    {
        if (null != owner_Connection_7)
        {
            uScript_Global globalEvents = owner_Connection_7.GetComponent<uScript_Global>();
            if (null != globalEvents)
            {
                globalEvents.uScriptStart -= Instance_uScriptStart_2;
                globalEvents.uScriptLateStart -= Instance_uScriptLateStart_2;
            }
        }
        if (null != owner_Connection_8)
        {
            uScript_uGUIToggleButtonEvents toggleEvents = owner_Connection_8.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != toggleEvents)
            {
                toggleEvents.ToggleOnCallback -= Instance_ToggleOnCallback_0;
                toggleEvents.ToggleOffCallback -= Instance_ToggleOffCallback_0;
                toggleEvents.ToggleCallback -= Instance_ToggleCallback_0;
            }
        }
    }

    /// <summary>
    /// Must run before Start, because SyncUnityHooks copies parentGameObject into the owner fields;
    /// every node gets the same parent.
    /// </summary>
    public override void SetParent(GameObject g)
    {
        parentGameObject = g;
        logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1.SetParent(g);
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4.SetParent(g);
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_5.SetParent(g);
        logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10.SetParent(g);
        logic_uScriptCon_CompareBool_uScriptCon_CompareBool_11.SetParent(g);
        logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_13.SetParent(g);
        logic_uScriptAct_Delay_uScriptAct_Delay_15.SetParent(g);
        logic_uScript_GraphEvents_uScript_GraphEvents_17.SetParent(g);
        logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36.SetParent(g);
    }

    /// <summary>
    /// Hooks the node events to their relays once; OnDestroy removes the same set.
    /// </summary>
    public void Awake()
    {
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4.OnActivate += uScriptAct_NavigationState_OnActivate_4;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4.OnDeactivate += uScriptAct_NavigationState_OnDeactivate_4;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_5.OnActivate += uScriptAct_NavigationFlyState_OnActivate_5;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_5.OnDeactivate += uScriptAct_NavigationFlyState_OnDeactivate_5;
        logic_uScript_GraphEvents_uScript_GraphEvents_17.uScriptEnable += uScript_GraphEvents_uScriptEnable_17;
        logic_uScript_GraphEvents_uScript_GraphEvents_17.uScriptDisable += uScript_GraphEvents_uScriptDisable_17;
        logic_uScript_GraphEvents_uScript_GraphEvents_17.uScriptDestroy += uScript_GraphEvents_uScriptDestroy_17;
    }

    public void Start()
    {
        SyncUnityHooks();
        // Marks the hooks as attached, so later checks skip resolving again until OnDisable clears
        // the flag.
        m_RegisteredForEvents = true;
    }

    public void OnEnable()
    {
        RegisterForUnityHooks();
        // The flag is set even on the first enable, when nothing was attached; Start still
        // attaches because its blocks also run while the owners are null.
        m_RegisteredForEvents = true;
        // The uScriptEnable event of this node is handled by Relay_uScriptEnable_17, which starts
        // the delay.
        logic_uScript_GraphEvents_uScript_GraphEvents_17.OnEnable();
    }

    public void OnDisable()
    {
        // The node is notified before the handlers are detached and the flag is cleared.
        logic_uScript_GraphEvents_uScript_GraphEvents_17.OnDisable();
        UnregisterEventListeners();
        m_RegisteredForEvents = false;
    }

    public void Update()
    {
        SyncEventListeners();
        // Polls the delay each frame, but only while it is running.
        if (logic_uScriptAct_Delay_DrivenDelay_15)
        {
            Relay_DrivenDelay_15();
        }
    }

    public void OnDestroy()
    {
        logic_uScript_GraphEvents_uScript_GraphEvents_17.OnDestroy();
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4.OnActivate -= uScriptAct_NavigationState_OnActivate_4;
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4.OnDeactivate -= uScriptAct_NavigationState_OnDeactivate_4;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_5.OnActivate -= uScriptAct_NavigationFlyState_OnActivate_5;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_5.OnDeactivate -= uScriptAct_NavigationFlyState_OnDeactivate_5;
        logic_uScript_GraphEvents_uScript_GraphEvents_17.uScriptEnable -= uScript_GraphEvents_uScriptEnable_17;
        logic_uScript_GraphEvents_uScript_GraphEvents_17.uScriptDisable -= uScript_GraphEvents_uScriptDisable_17;
        logic_uScript_GraphEvents_uScript_GraphEvents_17.uScriptDestroy -= uScript_GraphEvents_uScriptDestroy_17;
    }

    /// <summary>
    /// Each event handler only forwards to the matching Relay_ method and drops the sender and
    /// args.
    /// </summary>
    private void Instance_ToggleOnCallback_0(object o, System.EventArgs e)
    {
        Relay_ToggleOnCallback_0();
    }

    private void Instance_ToggleOffCallback_0(object o, System.EventArgs e)
    {
        Relay_ToggleOffCallback_0();
    }

    private void Instance_ToggleCallback_0(object o, System.EventArgs e)
    {
        Relay_ToggleCallback_0();
    }

    private void Instance_uScriptStart_2(object o, System.EventArgs e)
    {
        Relay_uScriptStart_2();
    }

    private void Instance_uScriptLateStart_2(object o, System.EventArgs e)
    {
        Relay_uScriptLateStart_2();
    }

    private void uScriptAct_NavigationState_OnActivate_4(object o, System.EventArgs e)
    {
        Relay_OnActivate_4();
    }

    private void uScriptAct_NavigationState_OnDeactivate_4(object o, System.EventArgs e)
    {
        Relay_OnDeactivate_4();
    }

    private void uScriptAct_NavigationFlyState_OnActivate_5(object o, System.EventArgs e)
    {
        Relay_OnActivate_5();
    }

    private void uScriptAct_NavigationFlyState_OnDeactivate_5(object o, System.EventArgs e)
    {
        Relay_OnDeactivate_5();
    }

    private void uScript_GraphEvents_uScriptEnable_17(object o, System.EventArgs e)
    {
        Relay_uScriptEnable_17();
    }

    private void uScript_GraphEvents_uScriptDisable_17(object o, System.EventArgs e)
    {
        Relay_uScriptDisable_17();
    }

    private void uScript_GraphEvents_uScriptDestroy_17(object o, System.EventArgs e)
    {
        Relay_uScriptDestroy_17();
    }

    /// <summary>
    /// Turning the toggle on starts the navigation chain directly, skipping both the initializer
    /// and the ActivateCamera check.
    /// </summary>
    private void Relay_ToggleOnCallback_0()
    {
        Relay_Activate_4();
    }

    private void Relay_ToggleOffCallback_0()
    {
    }

    private void Relay_ToggleCallback_0()
    {
    }

    /// <summary>
    /// Runs on the start event. The camera is passed by ref so the initializer may supply or
    /// replace it, and the result is stored back in the shared camera field.
    /// </summary>
    private void Relay_In_1()
    {
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
            local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        logic_uScriptAct_DaltaliaCameraInitializer_camera_1 = local_FlyCamera_UnityEngine_GameObject;
        logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1.In(ref logic_uScriptAct_DaltaliaCameraInitializer_camera_1, logic_uScriptAct_DaltaliaCameraInitializer_cameraName_1);
        local_FlyCamera_UnityEngine_GameObject = logic_uScriptAct_DaltaliaCameraInitializer_camera_1;
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
            local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        // Only a fired Out continues to the ActivateCamera check.
        bool outFired = logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_1.Out;
        if (outFired)
        {
            Relay_In_36();
        }
    }

    private void Relay_uScriptStart_2()
    {
        Relay_In_1();
    }

    private void Relay_uScriptLateStart_2()
    {
    }

    private void Relay_OnActivate_4()
    {
    }

    private void Relay_OnDeactivate_4()
    {
    }

    /// <summary>
    /// Activates the navigation state, and only if its Out fires is the fly state activated. This
    /// is the only caller of Relay_Activate_5, so the fly state is always preceded by the
    /// navigation state.
    /// </summary>
    private void Relay_Activate_4()
    {
        logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4.Activate();
        bool outFired = logic_uScriptAct_NavigationState_uScriptAct_NavigationState_4.Out;
        if (outFired)
        {
            Relay_Activate_5();
        }
    }

    /// <summary>
    /// Fly-state activation and deactivation are mirrored into toggle 10 as True and False.
    /// </summary>
    private void Relay_OnActivate_5()
    {
        Relay_True_10();
    }

    private void Relay_OnDeactivate_5()
    {
        Relay_False_10();
    }

    /// <summary>
    /// Passes the current camera field as is, which is null if no camera was found.
    /// </summary>
    private void Relay_Activate_5()
    {
        if (local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || !m_RegisteredForEvents)
        {
            local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
        }
        logic_uScriptAct_NavigationFlyState_camera_5 = local_FlyCamera_UnityEngine_GameObject;
        logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_5.Activate(logic_uScriptAct_NavigationFlyState_camera_5);
    }

    /// <summary>
    /// The toggle target is the parent object, through owner_Connection_9.
    /// </summary>
    private void Relay_True_10()
    {
        logic_uScriptAct_uGUISetToggleState_toggle_10 = owner_Connection_9;
        logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10.True(logic_uScriptAct_uGUISetToggleState_toggle_10);
    }

    private void Relay_False_10()
    {
        logic_uScriptAct_uGUISetToggleState_toggle_10 = owner_Connection_9;
        logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10.False(logic_uScriptAct_uGUISetToggleState_toggle_10);
    }

    /// <summary>
    /// Reads the camera's active flag and routes a True or False result to toggle 13. For example,
    /// an active camera gives true, so toggle 13 gets True; no camera gives false, so it gets
    /// False.
    /// </summary>
    private void Relay_In_11()
    {
        logic_uScriptCon_CompareBool_Bool_11 = property_active_Detox_ScriptEditor_Parameter_active_16_Get_Refresh();
        logic_uScriptCon_CompareBool_uScriptCon_CompareBool_11.In(logic_uScriptCon_CompareBool_Bool_11);
        bool trueFired = logic_uScriptCon_CompareBool_uScriptCon_CompareBool_11.True;
        bool falseFired = logic_uScriptCon_CompareBool_uScriptCon_CompareBool_11.False;
        if (trueFired)
        {
            Relay_True_13();
        }
        if (falseFired)
        {
            Relay_False_13();
        }
    }

    private void Relay_True_13()
    {
        logic_uScriptAct_uGUISetToggleState_toggle_13 = owner_Connection_12;
        logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_13.True(logic_uScriptAct_uGUISetToggleState_toggle_13);
    }

    private void Relay_False_13()
    {
        logic_uScriptAct_uGUISetToggleState_toggle_13 = owner_Connection_12;
        logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_13.False(logic_uScriptAct_uGUISetToggleState_toggle_13);
    }

    /// <summary>
    /// Starts the delay with a duration of 0 and single-frame mode on, then sets the polling flag
    /// so Update keeps driving it. If the node already reports AfterDelay, the toggle check runs at
    /// once.
    /// </summary>
    private void Relay_In_15()
    {
        logic_uScriptAct_Delay_uScriptAct_Delay_15.In(logic_uScriptAct_Delay_Duration_15, logic_uScriptAct_Delay_SingleFrame_15);
        logic_uScriptAct_Delay_DrivenDelay_15 = true;
        bool afterDelay = logic_uScriptAct_Delay_uScriptAct_Delay_15.AfterDelay;
        if (afterDelay)
        {
            Relay_In_11();
        }
    }

    /// <summary>
    /// Stops the delay with the same arguments, keeps polling on, and runs the toggle check if
    /// AfterDelay is already set.
    /// </summary>
    private void Relay_Stop_15()
    {
        logic_uScriptAct_Delay_uScriptAct_Delay_15.Stop(logic_uScriptAct_Delay_Duration_15, logic_uScriptAct_Delay_SingleFrame_15);
        logic_uScriptAct_Delay_DrivenDelay_15 = true;
        bool afterDelay = logic_uScriptAct_Delay_uScriptAct_Delay_15.AfterDelay;
        if (afterDelay)
        {
            Relay_In_11();
        }
    }

    /// <summary>
    /// Runs each Update while the flag is true. The flag takes the return value of DrivenDelay(),
    /// and the toggle check runs only on a frame where that is still true and AfterDelay is set.
    /// </summary>
    private void Relay_DrivenDelay_15()
    {
        logic_uScriptAct_Delay_DrivenDelay_15 = logic_uScriptAct_Delay_uScriptAct_Delay_15.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_15 && logic_uScriptAct_Delay_uScriptAct_Delay_15.AfterDelay)
        {
            Relay_In_11();
        }
    }

    private void Relay_uScriptEnable_17()
    {
        Relay_In_15();
    }

    private void Relay_uScriptDisable_17()
    {
    }

    private void Relay_uScriptDestroy_17()
    {
    }

    /// <summary>
    /// Gates the start chain on ActivateCamera: true continues to Relay_Activate_4, and false ends
    /// the chain there.
    /// </summary>
    private void Relay_In_36()
    {
        logic_uScriptCon_CompareBool_Bool_36 = ActivateCamera;
        logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36.In(logic_uScriptCon_CompareBool_Bool_36);
        bool trueFired = logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36.True;
        if (trueFired)
        {
            Relay_Activate_4();
        }
    }
}
