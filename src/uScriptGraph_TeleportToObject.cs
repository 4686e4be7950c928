/*
 * Wires a button on the parent object to a camera teleport and a panel swap, and adds a start-up
 * step that resolves the fly camera. A click from the parent's uScript_uGUIButtonClickEvent enters
 * Relay_Clicked_4 and walks a chain: navigation state, fly-camera state, reading ViewPoint's world
 * pose, then FlyCamera.Teleport, after which MapPanel is deactivated and MainPanel activated. Each
 * step runs only when the previous node reports Out as true. The uScriptStart event of a
 * uScript_Global on the same parent runs the camera initializer, whose result replaces the
 * FlyCamera reference the click chain uses. Node inputs and results pass between steps through
 * instance fields rather than parameters.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Fields and methods ending in the same number belong to one graph node; for example, the _8
/// fields are filled and read only around Relay_In_8.
/// </summary>
[FriendlyName("Untitled","")]
[NodePath("Graphs")]
[System.Serializable]
public class uScriptGraph_TeleportToObject : uScriptLogic
{
   /// <summary>
   /// Set by SetParent; SyncUnityHooks uses it as the owner for both the button-click and the
   /// start-event connections.
   /// </summary>
   GameObject parentGameObject;
   uScript_GUI thisScriptsOnGuiListener;
   /// <summary>
   /// While false, every "changed or unregistered" test in the hook and relay methods passes, which
   /// forces lookups and subscriptions on the next sync or register.
   /// </summary>
   bool m_RegisteredForEvents = false;
   
   /// <summary>
   /// Found by the name "FlyCamera" in SyncUnityHooks when still null, and overwritten by
   /// Relay_In_10 with whatever the initializer hands back; both the fly-state node and the
   /// teleport act on this object.
   /// </summary>
   GameObject local_FlyCamera_UnityEngine_GameObject;
   GameObject local_FlyCamera_UnityEngine_GameObject_previous;
   /// <summary>
   /// Public, but SyncUnityHooks replaces it with a name lookup when it is null or the flag is
   /// false.
   /// </summary>
   public GameObject MainPanel;
   GameObject MainPanel_previous;
   public GameObject MapPanel;
   GameObject MapPanel_previous;
   /// <summary>
   /// Never looked up by name, so it must be assigned from outside; its world position and rotation
   /// become the teleport target.
   /// </summary>
   public GameObject ViewPoint;
   GameObject ViewPoint_previous;
   GameObject owner_Connection_3 = null;
   GameObject owner_Connection_13 = null;
   /// <summary>
   /// Hold the pose read from ViewPoint between Relay_In_8 and Relay_Teleport_5; the rotation
   /// starts as all zeros, but Relay_In_8 overwrites both before it calls the teleport.
   /// </summary>
   UnityEngine.Vector3 local_6_UnityEngine_Vector3 = new Vector3( (float)0, (float)0, (float)0 );
   UnityEngine.Quaternion local_7_UnityEngine_Quaternion = new Quaternion( (float)0, (float)0, (float)0, (float)0 );
   //pointer to script instanced logic node
   uScriptAct_NavigationState logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0 = new uScriptAct_NavigationState( );
   bool logic_uScriptAct_NavigationState_Out_0 = true;
   //pointer to script instanced logic node
   uScriptAct_NavigationFlyState logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1 = new uScriptAct_NavigationFlyState( );
   bool logic_uScriptAct_NavigationFlyState_Out_1 = true;
   GameObject logic_uScriptAct_NavigationFlyState_camera_1;
   GameObject logic_uScriptAct_GetPositionAndRotation_Target_8;
   /// <summary>
   /// False asks the node for world-space rather than local values, so the camera lands at
   /// ViewPoint's scene position.
   /// </summary>
   bool logic_uScriptAct_GetPositionAndRotation_GetLocal_8 = (bool)(false);
   Vector3 logic_uScriptAct_GetPositionAndRotation_Position_8;
   Quaternion logic_uScriptAct_GetPositionAndRotation_Rotation_8;
   Vector3 logic_uScriptAct_GetPositionAndRotation_EulerAngles_8;
   Vector3 logic_uScriptAct_GetPositionAndRotation_Forward_8;
   Vector3 logic_uScriptAct_GetPositionAndRotation_Up_8;
   Vector3 logic_uScriptAct_GetPositionAndRotation_Right_8;
   //pointer to script instanced logic node
   uScriptAct_GetPositionAndRotation logic_uScriptAct_GetPositionAndRotation_uScriptAct_GetPositionAndRotation_8 = new uScriptAct_GetPositionAndRotation( );
   bool logic_uScriptAct_GetPositionAndRotation_Out_8 = true;
   GameObject logic_uScriptAct_DaltaliaCameraInitializer_camera_10;
   /// <summary>
   /// Passed to the initializer together with the camera reference, which the node receives by ref.
   /// </summary>
   System.String logic_uScriptAct_DaltaliaCameraInitializer_cameraName_10 = (System.String)("FlyCamera");
   bool logic_uScriptAct_DaltaliaCameraInitializer_Out_10 = true;
   //pointer to script instanced logic node
   uScriptAct_DaltaliaCameraInitializer logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_10 = new uScriptAct_DaltaliaCameraInitializer( );
   //pointer to script instanced logic node
   uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_15 = new uScriptAct_SetBool( );
   bool logic_uScriptAct_SetBool_Out_15 = true;
   bool logic_uScriptAct_SetBool_SetTrue_15 = (bool)(true);
   bool logic_uScriptAct_SetBool_SetFalse_15 = (bool)(true);
   bool logic_uScriptAct_SetBool_Target_15;
   //pointer to script instanced logic node
   uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_16 = new uScriptAct_SetBool( );
   bool logic_uScriptAct_SetBool_Out_16 = true;
   bool logic_uScriptAct_SetBool_SetTrue_16 = (bool)(true);
   bool logic_uScriptAct_SetBool_SetFalse_16 = (bool)(true);
   bool logic_uScriptAct_SetBool_Target_16;
   UnityEngine.Vector3 method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_position_5 = default(UnityEngine.Vector3);
   UnityEngine.Quaternion method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_rotation_5 = default(UnityEngine.Quaternion);
   /// <summary>
   /// Cached copy of MapPanel's active flag; Relay_True_15 and Relay_False_15 write it and then
   /// push it to the panel.
   /// </summary>
   bool property_active_Detox_ScriptEditor_Parameter_active_14 = (bool)(false);

      /// <summary>
      /// Returns false both when MapPanel is hidden and when it is null, so callers cannot tell the
      /// two apart.
      /// </summary>
      bool property_active_Detox_ScriptEditor_Parameter_active_14_Get_Refresh()
   {
      GameObject setValue = (GameObject)MapPanel;
      if (null != setValue)
      {
         return (bool)(setValue.active);
      }
      return false;
   }
   
   /// <summary>
   /// Does nothing when MapPanel is null, though the field keeps the value that was requested.
   /// </summary>
   void property_active_Detox_ScriptEditor_Parameter_active_14_Set_Refresh()
   {
      GameObject setValue = (GameObject)MapPanel;
      if (null != setValue)
      {
         setValue.active = (bool)property_active_Detox_ScriptEditor_Parameter_active_14;
      }
   }
   
   /// <summary>
   /// Same cached active flag as above, but for MainPanel, driven by the _16 SetBool node.
   /// </summary>
   bool property_active_Detox_ScriptEditor_Parameter_active_17 = (bool)(false);

      bool property_active_Detox_ScriptEditor_Parameter_active_17_Get_Refresh()
   {
      GameObject setValue = (GameObject)MainPanel;
      if (null != setValue)
      {
         return (bool)(setValue.active);
      }
      return false;
   }
   
   void property_active_Detox_ScriptEditor_Parameter_active_17_Set_Refresh()
   {
      GameObject setValue = (GameObject)MainPanel;
      if (null != setValue)
      {
         setValue.active = (bool)property_active_Detox_ScriptEditor_Parameter_active_17;
      }
   }
   
   /// <summary>
   /// Runs from Start. It resolves the named scene objects and subscribes this graph to the
   /// parent's click and start events, adding either listener component if the parent lacks it.
   /// </summary>
   void SyncUnityHooks()
   {
      SyncEventListeners();
      
      if ( ViewPoint_previous != ViewPoint || m_RegisteredForEvents == false )
      {
         ViewPoint_previous = ViewPoint;
      }
      // Each lookup runs only when the field is null or the graph is unregistered, so an object
      // assigned while registered is kept.
      if ( null == local_FlyCamera_UnityEngine_GameObject || m_RegisteredForEvents == false )
      {
         local_FlyCamera_UnityEngine_GameObject = GameObject.Find("FlyCamera");
      }
      if ( local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || m_RegisteredForEvents == false )
      {
         local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
      }
      if ( null == MapPanel || m_RegisteredForEvents == false )
      {
         MapPanel = GameObject.Find("MapPanel");
      }
      if ( MapPanel_previous != MapPanel || m_RegisteredForEvents == false )
      {
         MapPanel_previous = MapPanel;
      }
      if ( null == MainPanel || m_RegisteredForEvents == false )
      {
         MainPanel = GameObject.Find("MainPanel");
      }
      if ( MainPanel_previous != MainPanel || m_RegisteredForEvents == false )
      {
         MainPanel_previous = MainPanel;
      }
         // If parentGameObject is still null here, the owner stays null and no click handler is
         // attached; only a later SyncUnityHooks can retry.
         if (null == owner_Connection_3 || m_RegisteredForEvents == false)
         {
            owner_Connection_3 = parentGameObject;
            if (null != owner_Connection_3)
            {
               uScript_uGUIButtonClickEvent listener = owner_Connection_3.GetComponent<uScript_uGUIButtonClickEvent>();
               if (null == listener)
               {
                  listener = owner_Connection_3.AddComponent<uScript_uGUIButtonClickEvent>();
               }
               if (null != listener)
               {listener.Clicked += new System.EventHandler(Instance_Clicked_4);
               }
            }
         }
         if (null == owner_Connection_13 || m_RegisteredForEvents == false)
         {
            owner_Connection_13 = parentGameObject;
            if (null != owner_Connection_13)
            {
               uScript_Global listener = owner_Connection_13.GetComponent<uScript_Global>();
               if (null == listener)
               {
                  listener = owner_Connection_13.AddComponent<uScript_Global>();
               }
               if (null != listener)
               {listener.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_11);
               listener.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_11);
               }
            }
         }

   }
   
   
   /// <summary>
   /// Runs from OnEnable. Unlike SyncUnityHooks, it does no name lookups and never assigns the
   /// owners, so it can only resubscribe connections that Start already set up.
   /// </summary>
   void RegisterForUnityHooks()
   {
      SyncEventListeners();
      
      if ( ViewPoint_previous != ViewPoint || m_RegisteredForEvents == false )
      {
         ViewPoint_previous = ViewPoint;
      }
      if ( local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || m_RegisteredForEvents == false )
      {
         local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
      }
      if ( MapPanel_previous != MapPanel || m_RegisteredForEvents == false )
      {
         MapPanel_previous = MapPanel;
      }
      if ( MainPanel_previous != MainPanel || m_RegisteredForEvents == false )
      {
         MainPanel_previous = MainPanel;
      }
      // Worked cases: owner null gives false, so nothing happens; owner set with the flag true
      // gives false; owner set with the flag false subscribes. Only a re-enable after OnDisable
      // reaches the body.
      if ((null == owner_Connection_3 || m_RegisteredForEvents == false) &&
         (null != owner_Connection_3))
      {
         uScript_uGUIButtonClickEvent listener = owner_Connection_3.GetComponent<uScript_uGUIButtonClickEvent>();
         if (null == listener)
         {
            listener = owner_Connection_3.AddComponent<uScript_uGUIButtonClickEvent>();
         }
         if (null != listener)
         {listener.Clicked += new System.EventHandler(Instance_Clicked_4);
         }
      }
      if ((null == owner_Connection_13 || m_RegisteredForEvents == false) &&
         (null != owner_Connection_13))
      {
         uScript_Global listener = owner_Connection_13.GetComponent<uScript_Global>();
         if (null == listener)
         {
            listener = owner_Connection_13.AddComponent<uScript_Global>();
         }
         if (null != listener)
         {listener.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_11);
         listener.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_11);
         }
      }

   }
   
   /// <summary>
   /// Empty, yet it is called from Update and from both hook methods.
   /// </summary>
   void SyncEventListeners()
   {
   }
   
   /// <summary>
   /// Removal with a freshly built delegate still matches the one added earlier, because C#
   /// delegates compare equal by target and method.
   /// </summary>
   void UnregisterEventListeners()
   {
      if (null != owner_Connection_3)
      {
         uScript_uGUIButtonClickEvent listener = owner_Connection_3.GetComponent<uScript_uGUIButtonClickEvent>();
         if (null != listener)
         {
            listener.Clicked -= new System.EventHandler(Instance_Clicked_4);
         }
      }
      if (null != owner_Connection_13)
      {
         uScript_Global listener = owner_Connection_13.GetComponent<uScript_Global>();
         if (null != listener)
         {
            listener.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_11);
            listener.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_11);
         }
      }

   }
   
   /// <summary>
   /// Forwards the parent to every node as well; it must run before Start, or the owner connections
   /// stay empty.
   /// </summary>
   public override void SetParent(GameObject g)
   {
      parentGameObject = g;
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.SetParent(g);
      logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.SetParent(g);
      logic_uScriptAct_GetPositionAndRotation_uScriptAct_GetPositionAndRotation_8.SetParent(g);
      logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_10.SetParent(g);
      logic_uScriptAct_SetBool_uScriptAct_SetBool_15.SetParent(g);
      logic_uScriptAct_SetBool_uScriptAct_SetBool_16.SetParent(g);
   }
   /// <summary>
   /// Hooks the two navigation nodes' activate and deactivate events; OnDestroy removes exactly
   /// these four.
   /// </summary>
   public void Awake()
   {
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.OnActivate += uScriptAct_NavigationState_OnActivate_0;
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.OnDeactivate += uScriptAct_NavigationState_OnDeactivate_0;
      logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.OnActivate += uScriptAct_NavigationFlyState_OnActivate_1;
      logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.OnDeactivate += uScriptAct_NavigationFlyState_OnDeactivate_1;
   }
   /// <summary>
   /// Marks the graph registered after syncing, so later tests only react to changed or null
   /// references.
   /// </summary>
   public void Start()
   {
      SyncUnityHooks();
      m_RegisteredForEvents = true;
   }
   public void OnEnable()
   {
      RegisterForUnityHooks();
      m_RegisteredForEvents = true;
   }
   /// <summary>
   /// Clearing the flag is what lets the next OnEnable pass its subscription test and reattach the
   /// handlers.
   /// </summary>
   public void OnDisable()
   {
      UnregisterEventListeners();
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
   /// <summary>
   /// The three Instance_ handlers only adapt the event signatures to the parameterless Relay_
   /// methods.
   /// </summary>
   void Instance_Clicked_4(object o, System.EventArgs e)
   {
      Relay_Clicked_4();
   }
   
   void Instance_uScriptStart_11(object o, System.EventArgs e)
   {
      Relay_uScriptStart_11();
   }
   
   void Instance_uScriptLateStart_11(object o, System.EventArgs e)
   {
      Relay_uScriptLateStart_11();
   }
   
   /// <summary>
   /// These forward to Relay_OnActivate/OnDeactivate methods, whose bodies are empty.
   /// </summary>
   void uScriptAct_NavigationState_OnActivate_0(object o, System.EventArgs e)
   {
      Relay_OnActivate_0();
   }
   
   void uScriptAct_NavigationState_OnDeactivate_0(object o, System.EventArgs e)
   {
      Relay_OnDeactivate_0();
   }
   
   void uScriptAct_NavigationFlyState_OnActivate_1(object o, System.EventArgs e)
   {
      Relay_OnActivate_1();
   }
   
   void uScriptAct_NavigationFlyState_OnDeactivate_1(object o, System.EventArgs e)
   {
      Relay_OnDeactivate_1();
   }
   
   void Relay_OnActivate_0()
   {
   }
   
   void Relay_OnDeactivate_0()
   {
   }
   
   /// <summary>
   /// First link of the click chain: activates the navigation-state node, and only if it reports
   /// Out true does it move on to the fly-camera state.
   /// </summary>
   void Relay_Activate_0()
   {
      logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.Activate();
      bool test_1 = logic_uScriptAct_NavigationState_uScriptAct_NavigationState_0.Out;
      if (test_1 == true )
       {
         
         Relay_Activate_1();
      }
   }
   
   void Relay_OnActivate_1()
   {
   }
   
   void Relay_OnDeactivate_1()
   {
   }
   
   /// <summary>
   /// Hands the current FlyCamera reference to the fly-state node, which may be null if neither the
   /// lookup nor the initializer found one.
   /// </summary>
   void Relay_Activate_1()
   {
      if ( local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || m_RegisteredForEvents == false )
      {
         local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
      }
      logic_uScriptAct_NavigationFlyState_camera_1 = local_FlyCamera_UnityEngine_GameObject;
      logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.Activate( logic_uScriptAct_NavigationFlyState_camera_1 );
      bool test_2 = logic_uScriptAct_NavigationFlyState_uScriptAct_NavigationFlyState_1.Out;
      if (test_2 == true )
       {
         
         Relay_In_8();
      }
   }
   
   /// <summary>
   /// Entry point for a button click; everything after this runs synchronously inside the click
   /// event.
   /// </summary>
   void Relay_Clicked_4()
   {
      Relay_Activate_0();
   }
   
   /// <summary>
   /// Copies the stored pose into the call's parameter fields and teleports. The panel swap after
   /// the block runs even when the camera lacks a FlyCamera component.
   /// </summary>
   void Relay_Teleport_5()
   {
      method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_position_5 = (Vector3)(local_6_UnityEngine_Vector3);
      method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_rotation_5 = (Quaternion)(local_7_UnityEngine_Quaternion);
      {
         // Only the FlyCamera component on the resolved camera object is teleported; if that
         // component is missing, the call is skipped.
         Daltalia.Cameras.FlyCamera component = (Daltalia.Cameras.FlyCamera)local_FlyCamera_UnityEngine_GameObject.GetComponent<Daltalia.Cameras.FlyCamera>();
         if ( null != component )
         {
            
            component.Teleport( (Vector3)(method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_position_5), (Quaternion)(method_Detox_ScriptEditor_Plug_UnityEngine_GameObject_rotation_5) );
         }
      }
      // Hides MapPanel first, then shows MainPanel.
      Relay_False_15();
      Relay_True_16();
   }
   
   /// <summary>
   /// Reads ViewPoint's world pose (GetLocal is false) and keeps only the position and rotation of
   /// the six outputs for the teleport.
   /// </summary>
   void Relay_In_8()
   {
      if ( ViewPoint_previous != ViewPoint || m_RegisteredForEvents == false )
      {
         ViewPoint_previous = ViewPoint;
      }
      logic_uScriptAct_GetPositionAndRotation_Target_8 = ViewPoint;
      logic_uScriptAct_GetPositionAndRotation_uScriptAct_GetPositionAndRotation_8.In( logic_uScriptAct_GetPositionAndRotation_Target_8, logic_uScriptAct_GetPositionAndRotation_GetLocal_8, out logic_uScriptAct_GetPositionAndRotation_Position_8, out logic_uScriptAct_GetPositionAndRotation_Rotation_8, out logic_uScriptAct_GetPositionAndRotation_EulerAngles_8, out logic_uScriptAct_GetPositionAndRotation_Forward_8, out logic_uScriptAct_GetPositionAndRotation_Up_8, out logic_uScriptAct_GetPositionAndRotation_Right_8 );
      // Stored in fields because Relay_Teleport_5 takes no parameters and reads them from here.
      local_6_UnityEngine_Vector3 = (Vector3)(logic_uScriptAct_GetPositionAndRotation_Position_8);
      local_7_UnityEngine_Quaternion = (Quaternion)(logic_uScriptAct_GetPositionAndRotation_Rotation_8);
      bool test_6 = logic_uScriptAct_GetPositionAndRotation_uScriptAct_GetPositionAndRotation_8.Out;
      if (test_6 == true )
       {
         
         Relay_Teleport_5();
      }
   }
   
   /// <summary>
   /// Passes the current camera by ref along with the name "FlyCamera" and writes back whatever the
   /// node leaves in that ref.
   /// </summary>
   void Relay_In_10()
   {
      if ( local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || m_RegisteredForEvents == false )
      {
         local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
      }
      logic_uScriptAct_DaltaliaCameraInitializer_camera_10 = local_FlyCamera_UnityEngine_GameObject;
      logic_uScriptAct_DaltaliaCameraInitializer_uScriptAct_DaltaliaCameraInitializer_10.In( ref logic_uScriptAct_DaltaliaCameraInitializer_camera_10, logic_uScriptAct_DaltaliaCameraInitializer_cameraName_10 );
      // From here on, the click chain and the teleport use the initializer's camera instead of the
      // one found by name.
      local_FlyCamera_UnityEngine_GameObject = logic_uScriptAct_DaltaliaCameraInitializer_camera_10;
      if ( local_FlyCamera_UnityEngine_GameObject_previous != local_FlyCamera_UnityEngine_GameObject || m_RegisteredForEvents == false )
      {
         local_FlyCamera_UnityEngine_GameObject_previous = local_FlyCamera_UnityEngine_GameObject;
      }
   }
   
   /// <summary>
   /// Runs the camera initializer when the parent's uScript_Global raises its start event.
   /// </summary>
   void Relay_uScriptStart_11()
   {
      Relay_In_10();
   }
   
   void Relay_uScriptLateStart_11()
   {
   }
   
   /// <summary>
   /// The SetBool node writes true through its out parameter; the value is cached and immediately
   /// pushed to MapPanel.
   /// </summary>
   void Relay_True_15()
   {
      logic_uScriptAct_SetBool_uScriptAct_SetBool_15.True( out logic_uScriptAct_SetBool_Target_15 );
      property_active_Detox_ScriptEditor_Parameter_active_14 = logic_uScriptAct_SetBool_Target_15;
      property_active_Detox_ScriptEditor_Parameter_active_14_Set_Refresh();
   }
   
   /// <summary>
   /// Path used after a teleport: writes false and so deactivates MapPanel.
   /// </summary>
   void Relay_False_15()
   {
      logic_uScriptAct_SetBool_uScriptAct_SetBool_15.False( out logic_uScriptAct_SetBool_Target_15 );
      property_active_Detox_ScriptEditor_Parameter_active_14 = logic_uScriptAct_SetBool_Target_15;
      property_active_Detox_ScriptEditor_Parameter_active_14_Set_Refresh();
   }
   
   /// <summary>
   /// Path used after a teleport: writes true and so activates MainPanel.
   /// </summary>
   void Relay_True_16()
   {
      logic_uScriptAct_SetBool_uScriptAct_SetBool_16.True( out logic_uScriptAct_SetBool_Target_16 );
      property_active_Detox_ScriptEditor_Parameter_active_17 = logic_uScriptAct_SetBool_Target_16;
      property_active_Detox_ScriptEditor_Parameter_active_17_Set_Refresh();
   }
   
   /// <summary>
   /// Writes false through the _16 node and deactivates MainPanel, provided it is not null.
   /// </summary>
   void Relay_False_16()
   {
      logic_uScriptAct_SetBool_uScriptAct_SetBool_16.False( out logic_uScriptAct_SetBool_Target_16 );
      property_active_Detox_ScriptEditor_Parameter_active_17 = logic_uScriptAct_SetBool_Target_16;
      property_active_Detox_ScriptEditor_Parameter_active_17_Set_Refresh();
   }
}
