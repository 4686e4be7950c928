/*
 * Runs a walk-mode navigation graph on its parent GameObject. On script start it passes the
 * "WalkCamera" object to a camera initializer. If ActivateCamera is set, it then activates a
 * navigation state and, through it, a walk state with that camera. The walk state's activate and
 * deactivate events switch the parent's toggle on or off, and a toggle-on event from the parent
 * runs the same activation again. On enable, a zero-duration delay polled from Update copies the
 * camera's active flag onto the toggle.
 */
using UnityEngine;


[System.Serializable]
[NodePath("Graphs")]
[FriendlyName("Untitled","")]
public class uScriptGraph_NavigationWalk : uScriptLogic
{
	/// <summary>
	/// Set by SetParent. SyncUnityHooks copies it into all four owner_Connection fields, so the
	/// event sources and both toggle targets are this one object.
	/// </summary>
	private GameObject parentGameObject;
	private uScript_GUI thisScriptsOnGuiListener;
	/// <summary>
	/// False until the first OnEnable finishes, and false again after OnDisable. While it is false,
	/// the hook methods repeat lookups and subscriptions even for fields that already hold a value.
	/// </summary>
	private bool m_RegisteredForEvents = false;
	/// <summary>
	/// Read only in Relay_In_36, after the camera initializer runs on script start. When it is
	/// false, nothing is activated at start, but a toggle-on event still activates the navigation
	/// state.
	/// </summary>
	public bool ActivateCamera;

   /// <summary>
   /// Found by name in SyncUnityHooks. Relay_In_3 then replaces it with whatever the camera
   /// initializer leaves in its ref parameter.
   /// </summary>
   private GameObject local_WalkCamera_UnityEngine_GameObject = default(GameObject);
   /// <summary>
   /// Every block that compares it with the current camera only copies the current value into it,
   /// so the two always match once such a block has run.
   /// </summary>
   private GameObject local_WalkCamera_UnityEngine_GameObject_previous = null;
   
   /// <summary>
   /// Holds the uScript_Global start events. It stays null until Start calls SyncUnityHooks, and
   /// RegisterForUnityHooks subscribes only once it is non-null.
   /// </summary>
   private GameObject owner_Connection_7 = null;
   /// <summary>
   /// Holds the toggle button events, whose toggle-on callback feeds Relay_ToggleOnCallback_5.
   /// </summary>
   private GameObject owner_Connection_8 = null;
   /// <summary>
   /// Toggle target set by the walk state's activate and deactivate events.
   /// </summary>
   private GameObject owner_Connection_9 = null;
   /// <summary>
   /// Toggle target set from the camera's active flag after the enable delay.
   /// </summary>
   private GameObject owner_Connection_15 = null;
   
   private bool property_active_Detox_ScriptEditor_Parameter_active_16 = default(bool);

      /// <summary>
      /// Returns the walk camera's active flag, or false when no camera is held. A missing camera
      /// therefore makes Relay_In_17 switch the toggle off.
      /// </summary>
      bool property_active_Detox_ScriptEditor_Parameter_active_16_Get_Refresh()
      {
         GameObject currentSource = local_WalkCamera_UnityEngine_GameObject;
         if ( null != currentSource )
         {
            return currentSource.active;
         }
         return default( bool );
      }
      
      /// <summary>
      /// Copies the stored flag onto the camera when one is held. With a null camera it does
      /// nothing.
      /// </summary>
      void property_active_Detox_ScriptEditor_Parameter_active_16_Set_Refresh()
      {
         GameObject currentSource = local_WalkCamera_UnityEngine_GameObject;
         if ( null != currentSource )
         {
            currentSource.active = property_active_Detox_ScriptEditor_Parameter_active_16;
         }
      }
      

private uScriptAct_NavigationState logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1 = new uScriptAct_NavigationState( );
private bool logic_uScriptAct_NavigationState_Out_1 = true;
private uScriptAct_DaltaliaCameraInitializer logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_3 = new uScriptAct_DaltaliaCameraInitializer( );
/// <summary>
/// Passed to the initializer next to the camera reference. It is the same name that SyncUnityHooks
/// searches for.
/// </summary>
private string logic_uScriptAct_DaltaliaCameraInitializer_cameraName_3 = "WalkCamera";
private bool logic_uScriptAct_DaltaliaCameraInitializer_Out_3 = true;
private GameObject logic_uScriptAct_DaltaliaCameraInitializer_camera_3 = default(GameObject);
private uScriptAct_NavigationWalkState logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_6 = new uScriptAct_NavigationWalkState( );
private bool logic_uScriptAct_NavigationWalkState_Out_6 = true;
private GameObject logic_uScriptAct_NavigationWalkState_camera_6 = default(GameObject);
private uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10 = new uScriptAct_uGUISetToggleState( );
private bool logic_uScriptAct_uGUISetToggleState_Out_10 = true;
private GameObject logic_uScriptAct_uGUISetToggleState_toggle_10 = default(GameObject);
private uScript_GraphEvents logic_uScript_GraphEvents_uScript_GraphEvents_11 = new uScript_GraphEvents( );
private uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12 = new uScriptAct_uGUISetToggleState( );
private bool logic_uScriptAct_uGUISetToggleState_Out_12 = true;
private GameObject logic_uScriptAct_uGUISetToggleState_toggle_12 = default(GameObject);
private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_13 = new uScriptAct_Delay( );
/// <summary>
/// Zero duration and SingleFrame true are the only arguments this class ever passes to the delay's
/// In and Stop.
/// </summary>
private float logic_uScriptAct_Delay_Duration_13 = 0f;
private bool logic_uScriptAct_Delay_SingleFrame_13 = true;
private bool logic_uScriptAct_Delay_Immediate_13 = true;
/// <summary>
/// While this is true, Update calls Relay_DrivenDelay_13 every frame. In and Stop set it to true,
/// and it is then overwritten with the result of DrivenDelay(), so polling ends once that call
/// returns false.
/// </summary>
private bool logic_uScriptAct_Delay_DrivenDelay_13 = false;
private bool logic_uScriptAct_Delay_AfterDelay_13 = true;
private bool logic_uScriptAct_Delay_Stopped_13 = true;
private uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_17 = new uScriptCon_CompareBool( );
private bool logic_uScriptCon_CompareBool_Bool_17 = (bool)false;
private bool logic_uScriptCon_CompareBool_True_17 = true;
private bool logic_uScriptCon_CompareBool_False_17 = true;
private uScriptCon_CompareBool logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36 = new uScriptCon_CompareBool( );
private bool logic_uScriptCon_CompareBool_Bool_36 = (bool)false;
private bool logic_uScriptCon_CompareBool_True_36 = true;
private bool logic_uScriptCon_CompareBool_False_36 = true;

   public uScriptGraph_NavigationWalk ()
   {

   }
   
   /// <summary>
   /// Called from Start. Unity runs OnEnable before Start, and owner_Connection_7 and _8 are still
   /// null at that first OnEnable, so nothing is subscribed then. Here the camera is found,
   /// parentGameObject is copied into all four owner fields, and the start and toggle events are
   /// subscribed, adding the needed component if the parent lacks it.
   /// </summary>
   private void SyncUnityHooks()
   {
      SyncEventListeners();

      // Searches by name only when no camera is held or events are not yet registered.
      if ( null == local_WalkCamera_UnityEngine_GameObject || false == m_RegisteredForEvents )
      {
           local_WalkCamera_UnityEngine_GameObject = GameObject.Find( "WalkCamera" );
      }
      
      if ( local_WalkCamera_UnityEngine_GameObject_previous != local_WalkCamera_UnityEngine_GameObject || false == m_RegisteredForEvents )
      {
         local_WalkCamera_UnityEngine_GameObject_previous = local_WalkCamera_UnityEngine_GameObject;
      }
      
      if ( null == owner_Connection_7 || false == m_RegisteredForEvents )
      {
         owner_Connection_7 = parentGameObject;
         if ( null != owner_Connection_7 )
         {
                     uScript_Global Instance = owner_Connection_7.GetComponent<uScript_Global>();
                     if ( null == Instance )
                     {
                         Instance = owner_Connection_7.AddComponent<uScript_Global>();
                     }
                     if ( null != Instance )
                     {
                        Instance.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_2);
                        Instance.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_2);
                     }
         }
      }
      if ( null == owner_Connection_8 || false == m_RegisteredForEvents )
      {
         owner_Connection_8 = parentGameObject;
         if ( null != owner_Connection_8 )
         {
                     uScript_uGUIToggleButtonEvents Instance = owner_Connection_8.GetComponent<uScript_uGUIToggleButtonEvents>();
                     if ( null == Instance )
                     {
                         Instance = owner_Connection_8.AddComponent<uScript_uGUIToggleButtonEvents>();
                     }
                     if ( null != Instance )
                     {
                        Instance.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_5);
                        Instance.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_5);
                        Instance.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_5);
                     }
         }
      }
      // These two only record toggle targets; nothing is subscribed on them.
      if ( null == owner_Connection_9 || false == m_RegisteredForEvents )
      {
         owner_Connection_9 = parentGameObject;
      }
      if ( null == owner_Connection_15 || false == m_RegisteredForEvents )
      {
         owner_Connection_15 = parentGameObject;
      }
   }
   
   /// <summary>
   /// Called from every OnEnable. It subscribes only when the flag is false and Start has already
   /// set the owner fields, which is the case on re-enable after OnDisable cleared the flag.
   /// </summary>
   private void RegisterForUnityHooks()
   {
      SyncEventListeners();

      if ( local_WalkCamera_UnityEngine_GameObject_previous != local_WalkCamera_UnityEngine_GameObject || false == m_RegisteredForEvents )
      {
         local_WalkCamera_UnityEngine_GameObject_previous = local_WalkCamera_UnityEngine_GameObject;
      }
      
      if ( false == m_RegisteredForEvents && null != owner_Connection_7 )
      {
                  uScript_Global Instance = owner_Connection_7.GetComponent<uScript_Global>();
                  if ( null == Instance )
                  {
                      Instance = owner_Connection_7.AddComponent<uScript_Global>();
                  }
                  if ( null != Instance )
                  {
                     Instance.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_2);
                     Instance.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_2);
                  }
      }
      if ( false == m_RegisteredForEvents && null != owner_Connection_8 )
      {
                  uScript_uGUIToggleButtonEvents Instance = owner_Connection_8.GetComponent<uScript_uGUIToggleButtonEvents>();
                  if ( null == Instance )
                  {
                      Instance = owner_Connection_8.AddComponent<uScript_uGUIToggleButtonEvents>();
                  }
                  if ( null != Instance )
                  {
                     Instance.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_5);
                     Instance.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_5);
                     Instance.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_5);
                  }
      }
   }
      
   /// <summary>
   /// Has no body, but SyncUnityHooks, RegisterForUnityHooks and every Update call it.
   /// </summary>
   private void SyncEventListeners()
   {
   }
   
   /// <summary>
   /// Removes the handlers that the register paths add, so a disable followed by an enable ends
   /// with one subscription per event. The components stay on the parent.
   /// </summary>
   private void UnregisterEventListeners()
   {
      if ( null != owner_Connection_7 )
      {
               uScript_Global component = owner_Connection_7.GetComponent<uScript_Global>();
               if ( null != component )
               {
                  component.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_2);
                  component.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_2);
               }
      }
      if ( null != owner_Connection_8 )
      {
               uScript_uGUIToggleButtonEvents component = owner_Connection_8.GetComponent<uScript_uGUIToggleButtonEvents>();
               if ( null != component )
               {
                  component.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_5);
                  component.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_5);
                  component.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_5);
               }
      }
   }
      
   /// <summary>
   /// The component calls this right after Awake. The parent stored here is what SyncUnityHooks
   /// later copies into the owner fields.
   /// </summary>
   public override void SetParent(GameObject g) 
   {
      parentGameObject = g;
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1.SetParent(g);
      logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_3.SetParent(g);
      logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_6.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10.SetParent(g);
      logic_uScript_GraphEvents_uScript_GraphEvents_11.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12.SetParent(g);
      logic_uScriptAct_Delay_uScriptAct_Delay_13.SetParent(g);
      logic_uScriptCon_CompareBool_uScriptCon_CompareBool_17.SetParent(g);
      logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36.SetParent(g);}
   
   
   /// <summary>
   /// Connects the logic objects' events to this graph's handlers. OnDestroy removes the same seven
   /// subscriptions.
   /// </summary>
   public void Awake()
   {
   
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1.OnActivate += uScriptAct_NavigationState_OnActivate_1;
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1.OnDeactivate += uScriptAct_NavigationState_OnDeactivate_1;
      logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_6.OnActivate += uScriptAct_NavigationWalkState_OnActivate_6;
      logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_6.OnDeactivate += uScriptAct_NavigationWalkState_OnDeactivate_6;
      logic_uScript_GraphEvents_uScript_GraphEvents_11.uScriptEnable += uScript_GraphEvents_uScriptEnable_11;
      logic_uScript_GraphEvents_uScript_GraphEvents_11.uScriptDisable += uScript_GraphEvents_uScriptDisable_11;
      logic_uScript_GraphEvents_uScript_GraphEvents_11.uScriptDestroy += uScript_GraphEvents_uScriptDestroy_11;
   }
   
   public void Start()
   {
      SyncUnityHooks();
      // Setting the flag after the sync stops forced lookups, so later calls only fill fields that
      // are still null.
      m_RegisteredForEvents = true;
   }
   
   public void OnEnable()
   {
      RegisterForUnityHooks();
      m_RegisteredForEvents = true;
      // The graph-events object raises uScriptEnable, which leads to Relay_In_13 and the delayed
      // toggle refresh.
      logic_uScript_GraphEvents_uScript_GraphEvents_11.OnEnable();
   }
   
   public void OnDisable()
   {
      logic_uScript_GraphEvents_uScript_GraphEvents_11.OnDisable();
      // The flag is cleared after unsubscribing so that the next OnEnable subscribes again.
      UnregisterEventListeners();
      m_RegisteredForEvents = false;
   }
   
   public void Update()
   {
      SyncEventListeners();
      if ( logic_uScriptAct_Delay_DrivenDelay_13 )
              Relay_DrivenDelay_13();
   }
      
   public void OnDestroy()
   {
      logic_uScript_GraphEvents_uScript_GraphEvents_11.OnDestroy();
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1.OnActivate -= uScriptAct_NavigationState_OnActivate_1;
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1.OnDeactivate -= uScriptAct_NavigationState_OnDeactivate_1;
      logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_6.OnActivate -= uScriptAct_NavigationWalkState_OnActivate_6;
      logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_6.OnDeactivate -= uScriptAct_NavigationWalkState_OnDeactivate_6;
      logic_uScript_GraphEvents_uScript_GraphEvents_11.uScriptEnable -= uScript_GraphEvents_uScriptEnable_11;
      logic_uScript_GraphEvents_uScript_GraphEvents_11.uScriptDisable -= uScript_GraphEvents_uScriptDisable_11;
      logic_uScript_GraphEvents_uScript_GraphEvents_11.uScriptDestroy -= uScript_GraphEvents_uScriptDestroy_11;
   }
   
   /// <summary>
   /// Each Instance_ and logic handler turns an event signature into a parameterless Relay_ call.
   /// All branching lives in the Relay_ methods.
   /// </summary>
   void Instance_uScriptStart_2(object o, System.EventArgs e)
   {
      Relay_uScriptStart_2();
   }
   
   
   void Instance_uScriptLateStart_2(object o, System.EventArgs e)
   {
      Relay_uScriptLateStart_2();
   }
   
   
   void Instance_ToggleOnCallback_5(object o, System.EventArgs e)
   {
      Relay_ToggleOnCallback_5();
   }
   
   
   void Instance_ToggleOffCallback_5(object o, System.EventArgs e)
   {
      Relay_ToggleOffCallback_5();
   }
   
   
   void Instance_ToggleCallback_5(object o, System.EventArgs e)
   {
      Relay_ToggleCallback_5();
   }
   
   
   void uScriptAct_NavigationState_OnActivate_1(object o, System.EventArgs e)
   {
      Relay_OnActivate_1();
   }
   
   void uScriptAct_NavigationState_OnDeactivate_1(object o, System.EventArgs e)
   {
      Relay_OnDeactivate_1();
   }
   
   void uScriptAct_NavigationWalkState_OnActivate_6(object o, System.EventArgs e)
   {
      Relay_OnActivate_6();
   }
   
   void uScriptAct_NavigationWalkState_OnDeactivate_6(object o, System.EventArgs e)
   {
      Relay_OnDeactivate_6();
   }
   
   
   void uScript_GraphEvents_uScriptEnable_11(object o, System.EventArgs e)
   {
      Relay_uScriptEnable_11();
   }
   
   void uScript_GraphEvents_uScriptDisable_11(object o, System.EventArgs e)
   {
      Relay_uScriptDisable_11();
   }
   
   void uScript_GraphEvents_uScriptDestroy_11(object o, System.EventArgs e)
   {
      Relay_uScriptDestroy_11();
   }
   
   void Relay_OnActivate_1()
   {
   }
   
   void Relay_OnDeactivate_1()
   {
   }
   
   /// <summary>
   /// Reached from a toggle-on event and from Relay_In_36. The walk state is activated only if the
   /// navigation state's Out is true after Activate returns.
   /// </summary>
   void Relay_Activate_1()
   {
      {
         logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1.Activate( );
         bool test = logic_uScriptAct_NavigationState_uScriptAct_NavigationState_1.Out;  // pull latent bool output for branch
         if ( test == true )
         {
             Relay_Activate_6();
         }
      }
   }
   
   /// <summary>
   /// Script start is the only path into the camera initializer.
   /// </summary>
   void Relay_uScriptStart_2()
   {
      Relay_In_3();
   }
   
   void Relay_uScriptLateStart_2()
   {
   }
   
   /// <summary>
   /// Passes the camera by ref and stores back whatever the initializer leaves, so the camera field
   /// can change here. The ActivateCamera check runs only when the initializer's Out is true.
   /// </summary>
   void Relay_In_3()
   {
      {
         if ( local_WalkCamera_UnityEngine_GameObject_previous != local_WalkCamera_UnityEngine_GameObject || false == m_RegisteredForEvents )
         {
            local_WalkCamera_UnityEngine_GameObject_previous = local_WalkCamera_UnityEngine_GameObject;
         }
         logic_uScriptAct_DaltaliaCameraInitializer_camera_3 = local_WalkCamera_UnityEngine_GameObject;
         {
            logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_3.In( ref logic_uScriptAct_DaltaliaCameraInitializer_camera_3 ,logic_uScriptAct_DaltaliaCameraInitializer_cameraName_3 );
            local_WalkCamera_UnityEngine_GameObject = logic_uScriptAct_DaltaliaCameraInitializer_camera_3;
         }
         if ( local_WalkCamera_UnityEngine_GameObject_previous != local_WalkCamera_UnityEngine_GameObject || false == m_RegisteredForEvents )
         {
            local_WalkCamera_UnityEngine_GameObject_previous = local_WalkCamera_UnityEngine_GameObject;
         }
         bool test = logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_3.Out;  // pull latent bool output for branch
         if ( test == true )
         {
             Relay_In_36();
         }
      }
   }
   
   /// <summary>
   /// Turning the toggle on runs the activation chain without checking ActivateCamera. Toggle-off
   /// and plain toggle events do nothing.
   /// </summary>
   void Relay_ToggleOnCallback_5()
   {
      Relay_Activate_1();
   }
   
   void Relay_ToggleOffCallback_5()
   {
   }
   
   void Relay_ToggleCallback_5()
   {
   }
   
   /// <summary>
   /// Mirrors the walk state onto the parent toggle: activate sets it true and deactivate sets it
   /// false.
   /// </summary>
   void Relay_OnActivate_6()
   {
      Relay_True_10();
   }
   
   void Relay_OnDeactivate_6()
   {
      Relay_False_10();
   }
   
   /// <summary>
   /// Uses the camera field as it is when called, which after script start is the initializer's
   /// result.
   /// </summary>
   void Relay_Activate_6()
   {
      {
         if ( local_WalkCamera_UnityEngine_GameObject_previous != local_WalkCamera_UnityEngine_GameObject || false == m_RegisteredForEvents )
         {
            local_WalkCamera_UnityEngine_GameObject_previous = local_WalkCamera_UnityEngine_GameObject;
         }
         logic_uScriptAct_NavigationWalkState_camera_6 = local_WalkCamera_UnityEngine_GameObject;
         {
            logic_uScriptAct_NavigationWalkState_uScriptAct_NavigationWalkState_6.Activate( logic_uScriptAct_NavigationWalkState_camera_6 );
         }
      }
   }
   
   void Relay_True_10()
   {
      {
         logic_uScriptAct_uGUISetToggleState_toggle_10 = owner_Connection_9;
         {
            logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10.True( logic_uScriptAct_uGUISetToggleState_toggle_10 );
         }
      }
   }
   
   void Relay_False_10()
   {
      {
         logic_uScriptAct_uGUISetToggleState_toggle_10 = owner_Connection_9;
         {
            logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_10.False( logic_uScriptAct_uGUISetToggleState_toggle_10 );
         }
      }
   }
   
   void Relay_uScriptEnable_11()
   {
      Relay_In_13();
   }
   
   void Relay_uScriptDisable_11()
   {
   }
   
   void Relay_uScriptDestroy_11()
   {
   }
   
   void Relay_True_12()
   {
      {
         logic_uScriptAct_uGUISetToggleState_toggle_12 = owner_Connection_15;
         {
            logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12.True( logic_uScriptAct_uGUISetToggleState_toggle_12 );
         }
      }
   }
   
   void Relay_False_12()
   {
      {
         logic_uScriptAct_uGUISetToggleState_toggle_12 = owner_Connection_15;
         {
            logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12.False( logic_uScriptAct_uGUISetToggleState_toggle_12 );
         }
      }
   }
   
   /// <summary>
   /// If AfterDelay is already true right after In, the toggle refresh runs at once. Otherwise
   /// Update keeps polling through Relay_DrivenDelay_13.
   /// </summary>
   void Relay_In_13()
   {
      {
         {
            logic_uScriptAct_Delay_uScriptAct_Delay_13.In( logic_uScriptAct_Delay_Duration_13, logic_uScriptAct_Delay_SingleFrame_13 );
            logic_uScriptAct_Delay_DrivenDelay_13 = true;
         }
         bool test = logic_uScriptAct_Delay_uScriptAct_Delay_13.AfterDelay;  // pull latent bool output for branch
         if ( test == true )
         {
             Relay_In_17();
         }
      }
   }
   
   /// <summary>
   /// Works like Relay_In_13 but calls Stop instead of In, and still turns Update polling back on.
   /// </summary>
   void Relay_Stop_13()
   {
      {
         {
            logic_uScriptAct_Delay_uScriptAct_Delay_13.Stop( logic_uScriptAct_Delay_Duration_13, logic_uScriptAct_Delay_SingleFrame_13 );
            logic_uScriptAct_Delay_DrivenDelay_13 = true;
         }
         bool test = logic_uScriptAct_Delay_uScriptAct_Delay_13.AfterDelay;  // pull latent bool output for branch
         if ( test == true )
         {
             Relay_In_17();
         }
      }
   }
   
   /// <summary>
   /// Runs each frame while polling is on. The refresh fires in a frame where DrivenDelay() returns
   /// true and AfterDelay is also true.
   /// </summary>
   void Relay_DrivenDelay_13()
   {
      logic_uScriptAct_Delay_DrivenDelay_13 = logic_uScriptAct_Delay_uScriptAct_Delay_13.DrivenDelay();
      if ( logic_uScriptAct_Delay_DrivenDelay_13 && logic_uScriptAct_Delay_uScriptAct_Delay_13.AfterDelay ) Relay_In_17();
   }
   
   /// <summary>
   /// Example: an active camera gives true, and the True output switches the toggle on. An inactive
   /// or missing camera gives false, and the False output switches it off. Both outputs are tested
   /// independently.
   /// </summary>
   void Relay_In_17()
   {
      {
         logic_uScriptCon_CompareBool_Bool_17 = property_active_Detox_ScriptEditor_Parameter_active_16_Get_Refresh();
         {
            logic_uScriptCon_CompareBool_uScriptCon_CompareBool_17.In( logic_uScriptCon_CompareBool_Bool_17 );
         }
         bool testTrue = logic_uScriptCon_CompareBool_uScriptCon_CompareBool_17.True;
         bool testFalse = logic_uScriptCon_CompareBool_uScriptCon_CompareBool_17.False;
         if ( testTrue == true )
         {
            Relay_True_12();
         }
         if ( testFalse == true )
         {
            Relay_False_12();
         }
      }
   }
   
   /// <summary>
   /// Reads the public ActivateCamera when it runs, which is after the camera initializer. Only the
   /// True output leads on, to Relay_Activate_1.
   /// </summary>
   void Relay_In_36()
   {
      {
         logic_uScriptCon_CompareBool_Bool_36 = ActivateCamera;
         {
            logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36.In( logic_uScriptCon_CompareBool_Bool_36 );
         }
         bool test = logic_uScriptCon_CompareBool_uScriptCon_CompareBool_36.True;
         if ( test == true )
         {
             Relay_Activate_1();
         }
      }
   }
}
