/*
 * Keeps four uGUI toggles and a set of named content states in step, in both directions. When a
 * toggle turns on, a state name goes to an ActivateContentState node's Switch: Stage2016 sends
 * "Current", Stage2018 sends "Future", DayToggle sends "Day" and NightToggle sends "Night". In the
 * other direction, listeners on "Current" and "Day" start once the master object's uScriptStart
 * arrives, and two sub-state checks run through a Delay node when the graph is enabled. Both set
 * Stage2016/Stage2018 and DayToggle/NightToggle as opposite pairs. Toggle subscriptions are
 * rebuilt whenever a toggle field changes or m_RegisteredForEvents is false, so Unity's OnEnable,
 * Start, OnDisable and Update order drives all of the wiring.
 */
using System;
using UnityEngine;


/// <summary>
/// System.Serializable lets Unity serialize the public GameObject fields below, so the four toggles
/// can be assigned on the component; SetParent further down overrides the uScriptLogic base.
/// </summary>
[NodePath("Graphs")]

[FriendlyName("Untitled", "")]
[System.Serializable]
public class uScriptGraph_ContentStatesSwitcher : uScriptLogic
{
   /// <summary>
   /// Stores the GameObject given to SetParent; that same object is handed to every node in that
   /// method.
   /// </summary>
   private GameObject parentGameObject;
   private uScript_GUI thisScriptsOnGuiListener;
   /// <summary>
   /// False until OnEnable or Start has run, and false again after OnDisable. While it is false,
   /// every sync block below rebinds its toggle or master object even when the field has not
   /// changed, so a re-enable restores the handlers that UnregisterEventListeners removed.
   /// </summary>
   private bool m_RegisteredForEvents = false;
   /// <summary>
   /// Each public toggle has a private _previous twin that records which object currently carries
   /// this graph's handlers. Comparing the two is how a sync block notices a reassignment: if
   /// DayToggle moves from object A to object B, the next sync removes the handlers from A and adds
   /// them to B.
   /// </summary>
   public GameObject DayToggle;
   GameObject DayToggle_previous;
   public GameObject NightToggle;
   GameObject NightToggle_previous;
   public GameObject Stage2016;
   GameObject Stage2016_previous;
   public GameObject Stage2018;
   GameObject Stage2018_previous;
   /// <summary>
   /// The master object whose uScript_Global start events feed the two listeners: field 6 starts
   /// the "Current" listener and field 8 the "Day" listener. Both stay null until
   /// uScript_MasterComponent.LatestMaster returns an object, and Update retries through
   /// SyncEventListeners until then.
   /// </summary>
   GameObject event_UnityEngine_GameObject_Instance_6 = null;
   GameObject event_UnityEngine_GameObject_Instance_8 = null;
   
   // Node definitions.
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_0 = new uScriptAct_ActivateContentState( );
   /// <summary>
   /// Node 0 receives "Current" when the Stage2016 toggle turns on. Each stateName field starts
   /// empty and is overwritten from its local_ string just before the node call, so the local_
   /// string is the value that actually reaches the node.
   /// </summary>
   System.String logic_uScriptAct_ActivateContentState_stateName_0 = @"";
   System.Boolean logic_uScriptAct_ActivateContentState_Out_0 = true;
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3 = new uScriptAct_uGUISetToggleState( );
   /// <summary>
   /// Filled from Stage2016 just before node 3's True or False call, so it holds the field as it
   /// stands at that moment rather than a value cached earlier.
   /// </summary>
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_3;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_3 = true;
   /// <summary>
   /// local_1 feeds Switch on node 0 and local_4 feeds the listener on node 5. Both are "Current",
   /// so the Stage2016 toggle switches to the same state name it tracks.
   /// </summary>
   System.String local_1_System_String = @"Current";
   System.String local_4_System_String = @"Current";
   /// <summary>
   /// Awake routes OnActivate and OnDeactivate from nodes 5 and 10 to
   /// Relay_OnActivate/OnDeactivate_5 and _10. The names they are given come from Relay_Listen_5
   /// and Relay_Listen_10, which run on the master's uScriptStart.
   /// </summary>
   uScriptAction_ContentStateActiveChanged logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5 = new uScriptAction_ContentStateActiveChanged( );
   System.String logic_uScriptAction_ContentStateActiveChanged_stateName_5 = @"";
   uScriptAction_ContentStateActiveChanged logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_10 = new uScriptAction_ContentStateActiveChanged( );
   System.String logic_uScriptAction_ContentStateActiveChanged_stateName_10 = @"";
   /// <summary>
   /// local_11 ("Day") is the name node 10 listens for; local_13 below is the "Day" name that
   /// DayToggle switches to through node 14.
   /// </summary>
   System.String local_11_System_String = @"Day";
   /// <summary>
   /// Node 12 sets DayToggle from the "Day" listener's events; its paired node 18 sets NightToggle
   /// to the opposite value.
   /// </summary>
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12 = new uScriptAct_uGUISetToggleState( );
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_12;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_12 = true;
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_14 = new uScriptAct_ActivateContentState( );
   System.String local_13_System_String = @"Day";
   System.String logic_uScriptAct_ActivateContentState_stateName_14 = @"";
   System.Boolean logic_uScriptAct_ActivateContentState_Out_14 = true;
   /// <summary>
   /// Node 17 drives Stage2018 and node 18 drives NightToggle. Within a relay they always get the
   /// value opposite to nodes 3 and 12, so each pair ends with one toggle on and one off.
   /// </summary>
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_17 = new uScriptAct_uGUISetToggleState( );
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_17;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_17 = true;
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_18 = new uScriptAct_uGUISetToggleState( );
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_18;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_18 = true;
   /// <summary>
   /// Nodes 22 and 24 drive the same toggles as nodes 3 and 17 (Stage2016 and Stage2018), but they
   /// answer the sub-state check on node 25 instead of the listener on node 5.
   /// </summary>
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_22 = new uScriptAct_uGUISetToggleState( );
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_22;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_22 = true;
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_24 = new uScriptAct_uGUISetToggleState( );
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_24;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_24 = true;
   /// <summary>
   /// Node 25 checks "Current" (local_20) and node 26 checks "Day" (local_30) when Relay_In_25 and
   /// Relay_In_26 run. Awake routes their OnActivated and OnDeactivated events to the handlers that
   /// set the toggle pairs.
   /// </summary>
   uScriptAct_IsActivateContentSubState logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_25 = new uScriptAct_IsActivateContentSubState( );
   System.String local_20_System_String = @"Current";
   System.String logic_uScriptAct_IsActivateContentSubState_stateName_25 = @"";
   System.Boolean logic_uScriptAct_IsActivateContentSubState_Out_25 = true;
   uScriptAct_IsActivateContentSubState logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_26 = new uScriptAct_IsActivateContentSubState( );
   System.String logic_uScriptAct_IsActivateContentSubState_stateName_26 = @"";
   System.Boolean logic_uScriptAct_IsActivateContentSubState_Out_26 = true;
   /// <summary>
   /// Nodes 29 and 31 set DayToggle and NightToggle from check 26, duplicating what nodes 12 and 18
   /// do for the listener on node 10.
   /// </summary>
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_29 = new uScriptAct_uGUISetToggleState( );
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_29;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_29 = true;
   System.String local_30_System_String = @"Day";
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_31 = new uScriptAct_uGUISetToggleState( );
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_31;
   System.Boolean logic_uScriptAct_uGUISetToggleState_Out_31 = true;
   /// <summary>
   /// Of node 32's three events, only uScriptEnable leads to work: it starts Delay node 33, which
   /// in turn runs the two sub-state checks. The disable and destroy relays are empty.
   /// </summary>
   uScript_GraphEvents logic_uScript_GraphEvents_uScript_GraphEvents_32 = new uScript_GraphEvents( );
   /// <summary>
   /// Node 33 is always called with a Duration of 0 and SingleFrame true; these two fields are not
   /// changed anywhere in the graph.
   /// </summary>
   uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_33 = new uScriptAct_Delay( );
   System.Single logic_uScriptAct_Delay_Duration_33 = (float)0;
   bool logic_uScriptAct_Delay_SingleFrame_33 = (bool)true;
   bool logic_uScriptAct_Delay_Immediate_33 = true;
   bool logic_uScriptAct_Delay_AfterDelay_33 = true;
   bool logic_uScriptAct_Delay_Stopped_33 = true;
   /// <summary>
   /// Gates polling in Update. Relay_In_33 and Relay_Stop_33 set it true, and Relay_DrivenDelay_33
   /// overwrites it with the node's DrivenDelay() result, so polling stops on the first frame that
   /// call returns false.
   /// </summary>
   bool logic_uScriptAct_Delay_DrivenDelay_33 = false;
   /// <summary>
   /// Nodes 35 and 43 receive "Night" and "Future" from the NightToggle and Stage2018 toggle-on
   /// relays; nodes 44 and 48 are built the same way with "Night" and "Day".
   /// </summary>
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_35 = new uScriptAct_ActivateContentState( );
   System.String local_34_System_String = @"Night";
   System.String logic_uScriptAct_ActivateContentState_stateName_35 = @"";
   System.Boolean logic_uScriptAct_ActivateContentState_Out_35 = true;
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_43 = new uScriptAct_ActivateContentState( );
   System.String local_41_System_String = @"Future";
   System.String logic_uScriptAct_ActivateContentState_stateName_43 = @"";
   System.Boolean logic_uScriptAct_ActivateContentState_Out_43 = true;
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_44 = new uScriptAct_ActivateContentState( );
   System.String local_46_System_String = @"Night";
   System.String logic_uScriptAct_ActivateContentState_stateName_44 = @"";
   System.Boolean logic_uScriptAct_ActivateContentState_Out_44 = true;
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_48 = new uScriptAct_ActivateContentState( );
   System.String local_45_System_String = @"Day";
   System.String logic_uScriptAct_ActivateContentState_stateName_48 = @"";
   System.Boolean logic_uScriptAct_ActivateContentState_Out_48 = true;
   
   //self-registered events
   private void SyncUnityHooks()
   {
      // Refreshes the master-object hooks first, then each toggle in turn. Start calls this after
      // OnEnable has already set m_RegisteredForEvents, so here it normally rebinds only the
      // toggles whose field differs from its _previous copy.
      SyncEventListeners();
      
      // Rebinds when the field changed or the graph is not yet registered. If the graph is
      // unregistered and the field is unchanged, the handlers are removed and re-added on the same
      // component, which leaves one subscription rather than stacking a second.
      if (DayToggle_previous != DayToggle || !m_RegisteredForEvents)
      {
         // The null test goes through UnityEngine.Object equality, so a previous toggle that has
         // been destroyed counts as null and is skipped rather than queried.
         if (null != DayToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_15;
               temp.ToggleCallback -= Instance_ToggleCallback_15;
            }
         }
         // _previous is updated before the new object is tested for null. Clearing DayToggle
         // therefore records null, and the next sync does not try to detach from the old object
         // again.
         DayToggle_previous = DayToggle;
         if (null != DayToggle)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            // The event-relay component is added on demand, so a toggle object needs no extra
            // setup in the scene. After this, the null check below acts only as a guard.
            if (null == temp)
            {
               temp = DayToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               // All three callbacks are subscribed, but only ToggleOnCallback reaches a node,
               // ending at Switch on node 14 with "Day". The off relay and the plain toggle relay
               // are empty, so turning DayToggle off changes no state.
               temp.ToggleOnCallback += Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_15;
               temp.ToggleCallback += Instance_ToggleCallback_15;
            }
         }
      }
      
      // Same rebind pattern for NightToggle, whose toggle-on ends at Switch on node 35 with
      // "Night".
      if (NightToggle_previous != NightToggle || !m_RegisteredForEvents)
      {
         if (null != NightToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_36;
               temp.ToggleCallback -= Instance_ToggleCallback_36;
            }
         }
         // As with DayToggle, the bookkeeping field moves to the new object before its component
         // is looked up.
         NightToggle_previous = NightToggle;
         if (null != NightToggle)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = NightToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_36;
               temp.ToggleCallback += Instance_ToggleCallback_36;
            }
         }
      }
      
      // Same rebind pattern for Stage2016, whose toggle-on ends at Switch on node 0 with
      // "Current".
      if (Stage2016_previous != Stage2016 || !m_RegisteredForEvents)
      {
         if (null != Stage2016_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_2;
               temp.ToggleCallback -= Instance_ToggleCallback_2;
            }
         }
         Stage2016_previous = Stage2016;
         if (null != Stage2016)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2016.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_2;
               temp.ToggleCallback += Instance_ToggleCallback_2;
            }
         }
      }
      
      // Same rebind pattern for Stage2018, whose toggle-on ends at Switch on node 43 with
      // "Future".
      if (Stage2018_previous != Stage2018 || !m_RegisteredForEvents)
      {
         if (null != Stage2018_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_40;
               temp.ToggleCallback -= Instance_ToggleCallback_40;
            }
         }
         Stage2018_previous = Stage2018;
         if (null != Stage2018)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2018.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_40;
               temp.ToggleCallback += Instance_ToggleCallback_40;
            }
         }
      }
   }

   private void RegisterForUnityHooks()
   {
      // Same body as SyncUnityHooks, but it runs from OnEnable. There m_RegisteredForEvents is
      // false on the first enable and after any OnDisable, so every non-null toggle gets its
      // handlers attached even if the field never changed.
      SyncEventListeners();
      
      if (DayToggle_previous != DayToggle || !m_RegisteredForEvents)
      {
         if (null != DayToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_15;
               temp.ToggleCallback -= Instance_ToggleCallback_15;
            }
         }
         DayToggle_previous = DayToggle;
         // An unassigned toggle is skipped without error: DayToggle_previous becomes null and the
         // toggle is bound by a later sync once the field is set.
         if (null != DayToggle)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = DayToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_15;
               temp.ToggleCallback += Instance_ToggleCallback_15;
            }
         }
      }
      
      // NightToggle is rebound on the same terms; after OnDisable, the removal from
      // NightToggle_previous targets the object that UnregisterEventListeners already detached
      // from, so the add below leaves a single subscription.
      if (NightToggle_previous != NightToggle || !m_RegisteredForEvents)
      {
         if (null != NightToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_36;
               temp.ToggleCallback -= Instance_ToggleCallback_36;
            }
         }
         NightToggle_previous = NightToggle;
         if (null != NightToggle)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = NightToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_36;
               temp.ToggleCallback += Instance_ToggleCallback_36;
            }
         }
      }
      
      // Stage2016 follows the same steps; its handlers carry suffix _2.
      if (Stage2016_previous != Stage2016 || !m_RegisteredForEvents)
      {
         if (null != Stage2016_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_2;
               temp.ToggleCallback -= Instance_ToggleCallback_2;
            }
         }
         Stage2016_previous = Stage2016;
         if (null != Stage2016)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2016.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_2;
               temp.ToggleCallback += Instance_ToggleCallback_2;
            }
         }
      }
      
      // Stage2018 follows the same steps; its handlers carry suffix _40.
      if (Stage2018_previous != Stage2018 || !m_RegisteredForEvents)
      {
         if (null != Stage2018_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_40;
               temp.ToggleCallback -= Instance_ToggleCallback_40;
            }
         }
         Stage2018_previous = Stage2018;
         if (null != Stage2018)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2018.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_40;
               temp.ToggleCallback += Instance_ToggleCallback_40;
            }
         }
      }
      
   }

   /// <summary>
   /// Binds the two master-object start handlers. It runs from both hook methods and from every
   /// Update, but each block works only while its field is null or the graph is unregistered, so in
   /// steady state the per-frame cost is two checks.
   /// </summary>
   private void SyncEventListeners()
   {
      // LatestMaster is read fresh each time. When it returns null the field stays null and the
      // block runs again next Update, so the "Current" listener does not start until a master
      // object exists.
      if ( null == event_UnityEngine_GameObject_Instance_6 || !m_RegisteredForEvents )
      {
         event_UnityEngine_GameObject_Instance_6 = uScript_MasterComponent.LatestMaster;
         if ( null != event_UnityEngine_GameObject_Instance_6 )
         {
            uScript_Global temp = event_UnityEngine_GameObject_Instance_6.GetComponent< uScript_Global >( );
            // uScript_Global is added to the master if it is missing, since its uScriptStart event
            // is what starts the listeners.
            if ( null == temp )
            {
               temp = event_UnityEngine_GameObject_Instance_6.AddComponent< uScript_Global >( );
            }
            if ( null != temp )
            {
               // Handlers are added without first removing earlier ones. OnDisable removes them
               // through UnregisterEventListeners, and that removal is what keeps a disable/enable
               // cycle from adding a second subscription here.
               temp.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_6);
               temp.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_6);
            }
         }
      }
      // Field 8 reads the same LatestMaster and adds a second, separate pair of handlers; its
      // uScriptStart starts the "Day" listener on node 10.
      if ( null == event_UnityEngine_GameObject_Instance_8 || !m_RegisteredForEvents )
      {
         event_UnityEngine_GameObject_Instance_8 = uScript_MasterComponent.LatestMaster;
         if ( null != event_UnityEngine_GameObject_Instance_8 )
         {
            uScript_Global temp = event_UnityEngine_GameObject_Instance_8.GetComponent< uScript_Global >( );
            if ( null == temp )
            {
               temp = event_UnityEngine_GameObject_Instance_8.AddComponent< uScript_Global >( );
            }
            if ( null != temp )
            {
               temp.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_8);
               temp.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_8);
            }
         }
      }
   }

   /// <summary>
   /// Runs from OnDisable and detaches what the hook methods and master sync attached. It uses the
   /// current toggle fields rather than the _previous copies, and it leaves all fields set. The
   /// re-enable path relies on m_RegisteredForEvents being false, not on these fields being
   /// cleared.
   /// </summary>
   private void UnregisterEventListeners()
   {
      if ( null != DayToggle )
      {
         uScript_uGUIToggleButtonEvents temp = DayToggle.GetComponent< uScript_uGUIToggleButtonEvents >( );
         if ( null != temp )
         {
            temp.ToggleOnCallback -= Instance_ToggleOnCallback_15;
            temp.ToggleOffCallback -= Instance_ToggleOffCallback_15;
            temp.ToggleCallback -= Instance_ToggleCallback_15;
         }
      }
      // NightToggle's three handlers are detached on the same terms as DayToggle's; a toggle
      // without the relay component is skipped.
      if ( null != NightToggle )
      {
         uScript_uGUIToggleButtonEvents temp = NightToggle.GetComponent< uScript_uGUIToggleButtonEvents >( );
         if ( null != temp )
         {
            temp.ToggleOnCallback -= Instance_ToggleOnCallback_36;
            temp.ToggleOffCallback -= Instance_ToggleOffCallback_36;
            temp.ToggleCallback -= Instance_ToggleCallback_36;
         }
      }
      // Stage2016's _2 handlers are detached here, and Stage2018's _40 handlers in the block that
      // follows.
      if ( null != Stage2016 )
      {
         uScript_uGUIToggleButtonEvents temp = Stage2016.GetComponent< uScript_uGUIToggleButtonEvents >( );
         if ( null != temp )
         {
            temp.ToggleOnCallback -= Instance_ToggleOnCallback_2;
            temp.ToggleOffCallback -= Instance_ToggleOffCallback_2;
            temp.ToggleCallback -= Instance_ToggleCallback_2;
         }
      }
      if ( null != Stage2018 )
      {
         uScript_uGUIToggleButtonEvents temp = Stage2018.GetComponent< uScript_uGUIToggleButtonEvents >( );
         if ( null != temp )
         {
            temp.ToggleOnCallback -= Instance_ToggleOnCallback_40;
            temp.ToggleOffCallback -= Instance_ToggleOffCallback_40;
            temp.ToggleCallback -= Instance_ToggleCallback_40;
         }
      }
      if ( null != event_UnityEngine_GameObject_Instance_6 )
      {
         uScript_Global temp = event_UnityEngine_GameObject_Instance_6.GetComponent< uScript_Global >( );
         if ( null != temp )
         {
            // A new delegate built from the same instance method compares equal to the one that
            // was added, so removing it this way detaches the earlier subscription.
            temp.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_6);
            temp.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_6);
         }
      }
      if ( null != event_UnityEngine_GameObject_Instance_8 )
      {
         uScript_Global temp = event_UnityEngine_GameObject_Instance_8.GetComponent< uScript_Global >( );
         if ( null != temp )
         {
            temp.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_8);
            temp.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_8);
         }
      }
   }
   
   /// <summary>
   /// Hands the owner object to all twenty nodes before they are used; the graph itself keeps a
   /// copy in parentGameObject.
   /// </summary>
   public override void SetParent(GameObject g)
   {
     parentGameObject = g;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_0.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3.SetParent(g);
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.SetParent(g);
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_10.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_14.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_17.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_18.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_22.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_24.SetParent(g);
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_25.SetParent(g);
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_26.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_29.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_31.SetParent(g);
      logic_uScript_GraphEvents_uScript_GraphEvents_32.SetParent(g);
      logic_uScriptAct_Delay_uScriptAct_Delay_33.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_35.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_43.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_44.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_48.SetParent(g);}
   
   /// <summary>
   /// Subscribes to the events of nodes this graph owns, once per component lifetime and before the
   /// first OnEnable. Because this is not done in OnEnable, a disable/enable cycle does not
   /// duplicate the handlers. OnDestroy removes exactly these eleven subscriptions.
   /// </summary>
   public void Awake()
   {
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnActivate += uScriptAction_ContentStateActiveChanged_OnActivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnDeactivate += uScriptAction_ContentStateActiveChanged_OnDeactivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_10.OnActivate += uScriptAction_ContentStateActiveChanged_OnActivate_10;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_10.OnDeactivate += uScriptAction_ContentStateActiveChanged_OnDeactivate_10;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_25.OnActivated += uScriptAct_IsActivateContentSubState_OnActivated_25;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_25.OnDeactivated += uScriptAct_IsActivateContentSubState_OnDeactivated_25;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_26.OnActivated += uScriptAct_IsActivateContentSubState_OnActivated_26;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_26.OnDeactivated += uScriptAct_IsActivateContentSubState_OnDeactivated_26;
      logic_uScript_GraphEvents_uScript_GraphEvents_32.uScriptEnable += uScript_GraphEvents_uScriptEnable_32;
      logic_uScript_GraphEvents_uScript_GraphEvents_32.uScriptDisable += uScript_GraphEvents_uScriptDisable_32;
      logic_uScript_GraphEvents_uScript_GraphEvents_32.uScriptDestroy += uScript_GraphEvents_uScriptDestroy_32;

   }
   /// <summary>
   /// Unity calls Start after the first OnEnable, so m_RegisteredForEvents is already true here and
   /// SyncUnityHooks only catches toggle fields that changed between the two calls.
   /// </summary>
   public void Start()
   {
      SyncUnityHooks();
      m_RegisteredForEvents = true;
   }
   /// <summary>
   /// The hooks are bound and the flag is set before node 32's OnEnable is called, so anything that
   /// call sets off already finds the toggles and the master wired.
   /// </summary>
   public void OnEnable()
   {
      RegisterForUnityHooks();
      m_RegisteredForEvents = true;
      logic_uScript_GraphEvents_uScript_GraphEvents_32.OnEnable();
   }
   /// <summary>
   /// Node 32 is notified first, while the handlers are still attached. All external subscriptions
   /// are then removed and the flag is cleared, so the next OnEnable rebinds every toggle and the
   /// master even when no field changed.
   /// </summary>
   public void OnDisable()
   {
      logic_uScript_GraphEvents_uScript_GraphEvents_32.OnDisable();
      UnregisterEventListeners();
      m_RegisteredForEvents = false;
   }
   /// <summary>
   /// Calling SyncEventListeners here lets the master hooks attach late: if no master existed at
   /// enable time, the start handlers attach on the first frame one appears. The delay node is
   /// polled only while DrivenDelay_33 is true.
   /// </summary>
   public void Update()
   {
      SyncEventListeners();
      if ( logic_uScriptAct_Delay_DrivenDelay_33 )
      {
         Relay_DrivenDelay_33( );
      }
   }

   /// <summary>
   /// Calls node 32's OnDestroy first, then undoes every Awake subscription so the node objects
   /// hold no delegates back to this component.
   /// </summary>
   public void OnDestroy()
     {
      logic_uScript_GraphEvents_uScript_GraphEvents_32.OnDestroy();
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnActivate -= uScriptAction_ContentStateActiveChanged_OnActivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnDeactivate -= uScriptAction_ContentStateActiveChanged_OnDeactivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_10.OnActivate -= uScriptAction_ContentStateActiveChanged_OnActivate_10;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_10.OnDeactivate -= uScriptAction_ContentStateActiveChanged_OnDeactivate_10;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_25.OnActivated -= uScriptAct_IsActivateContentSubState_OnActivated_25;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_25.OnDeactivated -= uScriptAct_IsActivateContentSubState_OnDeactivated_25;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_26.OnActivated -= uScriptAct_IsActivateContentSubState_OnActivated_26;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_26.OnDeactivated -= uScriptAct_IsActivateContentSubState_OnDeactivated_26;
      logic_uScript_GraphEvents_uScript_GraphEvents_32.uScriptEnable -= uScript_GraphEvents_uScriptEnable_32;
      logic_uScript_GraphEvents_uScript_GraphEvents_32.uScriptDisable -= uScript_GraphEvents_uScriptDisable_32;
      logic_uScript_GraphEvents_uScript_GraphEvents_32.uScriptDestroy -= uScript_GraphEvents_uScriptDestroy_32;

   }
   /// <summary>
   /// The Instance_ methods turn each (sender, EventArgs) event into a parameterless Relay_ call.
   /// The suffix identifies the source: _2 is the Stage2016 toggle, _15 DayToggle, _36 NightToggle
   /// and _40 Stage2018.
   /// </summary>
   void Instance_ToggleOnCallback_2(object sender, EventArgs e)
   {
      Relay_ToggleOnCallback_2( );
   }
   void Instance_ToggleOffCallback_2(object sender, EventArgs e)
   {
      Relay_ToggleOffCallback_2( );
   }
   void Instance_ToggleCallback_2(object sender, EventArgs e)
   {
      Relay_ToggleCallback_2( );
   }
   /// <summary>
   /// _6 and _8 are the two master-object subscriptions. Only their uScriptStart relays do
   /// anything: they start the "Current" and "Day" listeners respectively.
   /// </summary>
   void Instance_uScriptStart_6(object sender, EventArgs e)
   {
      Relay_uScriptStart_6( );
   }
   void Instance_uScriptLateStart_6(object sender, EventArgs e)
   {
      Relay_uScriptLateStart_6( );
   }
   void Instance_uScriptStart_8(object sender, EventArgs e)
   {
      Relay_uScriptStart_8( );
   }
   void Instance_uScriptLateStart_8(object sender, EventArgs e)
   {
      Relay_uScriptLateStart_8( );
   }
   void Instance_ToggleOnCallback_15(object sender, EventArgs e)
   {
      Relay_ToggleOnCallback_15( );
   }
   void Instance_ToggleOffCallback_15(object sender, EventArgs e)
   {
      Relay_ToggleOffCallback_15( );
   }
   void Instance_ToggleCallback_15(object sender, EventArgs e)
   {
      Relay_ToggleCallback_15( );
   }
   void Instance_ToggleOnCallback_36(object sender, EventArgs e)
   {
      Relay_ToggleOnCallback_36( );
   }
   void Instance_ToggleOffCallback_36(object sender, EventArgs e)
   {
      Relay_ToggleOffCallback_36( );
   }
   void Instance_ToggleCallback_36(object sender, EventArgs e)
   {
      Relay_ToggleCallback_36( );
   }
   void Instance_ToggleOnCallback_40(object sender, EventArgs e)
   {
      Relay_ToggleOnCallback_40( );
   }
   void Instance_ToggleOffCallback_40(object sender, EventArgs e)
   {
      Relay_ToggleOffCallback_40( );
   }
   void Instance_ToggleCallback_40(object sender, EventArgs e)
   {
      Relay_ToggleCallback_40( );
   }
   /// <summary>
   /// These adapters carry events raised by the graph's own nodes. They are attached in Awake, so
   /// they stay subscribed while the component is disabled.
   /// </summary>
   void uScriptAction_ContentStateActiveChanged_OnActivate_5(object sender, System.EventArgs e)
   {
      Relay_OnActivate_5();
   }
   void uScriptAction_ContentStateActiveChanged_OnDeactivate_5(object sender, System.EventArgs e)
   {
      Relay_OnDeactivate_5();
   }
   void uScriptAction_ContentStateActiveChanged_OnActivate_10(object sender, System.EventArgs e)
   {
      Relay_OnActivate_10();
   }
   void uScriptAction_ContentStateActiveChanged_OnDeactivate_10(object sender, System.EventArgs e)
   {
      Relay_OnDeactivate_10();
   }
   void uScriptAct_IsActivateContentSubState_OnActivated_25(object sender, System.EventArgs e)
   {
      Relay_OnActivated_25();
   }
   void uScriptAct_IsActivateContentSubState_OnDeactivated_25(object sender, System.EventArgs e)
   {
      Relay_OnDeactivated_25();
   }
   void uScriptAct_IsActivateContentSubState_OnActivated_26(object sender, System.EventArgs e)
   {
      Relay_OnActivated_26();
   }
   void uScriptAct_IsActivateContentSubState_OnDeactivated_26(object sender, System.EventArgs e)
   {
      Relay_OnDeactivated_26();
   }
   /// <summary>
   /// Node 32's events arrive here; only the enable relay leads anywhere, to the Delay node.
   /// </summary>
   void uScript_GraphEvents_uScriptEnable_32(object sender, System.EventArgs e)
   {
      Relay_uScriptEnable_32();
   }
   void uScript_GraphEvents_uScriptDisable_32(object sender, System.EventArgs e)
   {
      Relay_uScriptDisable_32();
   }
   void uScript_GraphEvents_uScriptDestroy_32(object sender, System.EventArgs e)
   {
      Relay_uScriptDestroy_32();
   }
   
   /// <summary>
   /// Stage2016's toggle-on sends "Current" to Switch on node 0, after copying the local string
   /// into the node's input field.
   /// </summary>
   void Relay_Switch_0()
   {
      logic_uScriptAct_ActivateContentState_stateName_0 = local_1_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_0.Switch( logic_uScriptAct_ActivateContentState_stateName_0 );
   }
   
   
   /// <summary>
   /// Only the on edge triggers Switch, so turning Stage2016 off leaves the content states as they
   /// are.
   /// </summary>
   void Relay_ToggleOnCallback_2()
   {
      Relay_Switch_0();
   }
   
   void Relay_ToggleOffCallback_2()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   void Relay_ToggleCallback_2()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   /// <summary>
   /// Each True/False relay first reruns its toggle's rebind block, so a field reassigned since the
   /// last sync is rewired before the node touches it. It then copies the field into the node's
   /// toggle input and calls True or False; here node 3 turns Stage2016 on.
   /// </summary>
   void Relay_True_3()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 3
      if ( Stage2016_previous != Stage2016 || !m_RegisteredForEvents)
      {
         if (null != Stage2016_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_2;
               temp.ToggleCallback -= Instance_ToggleCallback_2;
            }
         }
         Stage2016_previous = Stage2016;
         if (null != Stage2016)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2016.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2016.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_2;
               temp.ToggleCallback += Instance_ToggleCallback_2;
            }
         }
      }
      // Casting a GameObject to GameObject is a plain reference conversion, so an unassigned
      // Stage2016 reaches the node as null.
      logic_uScriptAct_uGUISetToggleState_toggle_3 = (GameObject) Stage2016;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3.True( logic_uScriptAct_uGUISetToggleState_toggle_3 );
      
   }
   
   /// <summary>
   /// Same rebind check, then node 3 turns Stage2016 off.
   /// </summary>
   void Relay_False_3()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 3 | Defined Inputs( private  True :  False :  )
      if ( Stage2016_previous != Stage2016 || !m_RegisteredForEvents)
      {
         if (null != Stage2016_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_2;
               temp.ToggleCallback -= Instance_ToggleCallback_2;
            }
         }
         Stage2016_previous = Stage2016;
         if (null != Stage2016)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2016.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2016.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_2;
               temp.ToggleCallback += Instance_ToggleCallback_2;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_3 = (GameObject) Stage2016;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3.False( logic_uScriptAct_uGUISetToggleState_toggle_3 );
      
   }
   
   /// <summary>
   /// When "Current" becomes active, Stage2016 is turned on and Stage2018 off. Relay_OnDeactivate_5
   /// does the reverse, so the two toggles act as a pair tied to "Current".
   /// </summary>
   void Relay_OnActivate_5()
   {
      Relay_True_3();
      Relay_False_17();
   }
   
   void Relay_OnDeactivate_5()
   {
      Relay_False_3();
      Relay_True_17();
   }
   
   /// <summary>
   /// Relay_uScriptStart_6 is the only caller, so node 5 begins listening for "Current" once the
   /// master object's uScriptStart reaches handler 6.
   /// </summary>
   void Relay_Listen_5()
   {
      logic_uScriptAction_ContentStateActiveChanged_stateName_5 = local_4_System_String;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.Listen( logic_uScriptAction_ContentStateActiveChanged_stateName_5 );
      //uScriptAction_ContentStateActiveChanged ContentState OnActivate Event Listener Target(s)
      //uScriptAction_ContentStateActiveChanged ContentState OnDeactivate Event Listener Target(s)
   }
   
   
   /// <summary>
   /// Reached through Instance_uScriptStart_6 from the master object's uScript_Global.
   /// </summary>
   void Relay_uScriptStart_6()
   {
      Relay_Listen_5();
   }
   
   void Relay_uScriptLateStart_6()
   {
      //uScript_Global  EventHandler(s).events
   }
   
   /// <summary>
   /// Handler 8 does the same for the "Day" listener on node 10.
   /// </summary>
   void Relay_uScriptStart_8()
   {
      Relay_Listen_10();
   }
   
   void Relay_uScriptLateStart_8()
   {
      //uScript_Global  EventHandler(s).events
   }
   
   /// <summary>
   /// When "Day" becomes active, DayToggle is turned on and NightToggle off; on deactivation
   /// NightToggle goes on and DayToggle off.
   /// </summary>
   void Relay_OnActivate_10()
   {
      Relay_True_12();
      Relay_False_18();
   }
   
   void Relay_OnDeactivate_10()
   {
      Relay_False_12();
      Relay_True_18();
   }
   
   /// <summary>
   /// Called only from Relay_uScriptStart_8, which gives node 10 "Day" from local_11.
   /// </summary>
   void Relay_Listen_10()
   {
      logic_uScriptAction_ContentStateActiveChanged_stateName_10 = local_11_System_String;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_10.Listen( logic_uScriptAction_ContentStateActiveChanged_stateName_10 );
      //uScriptAction_ContentStateActiveChanged ContentState OnActivate Event Listener Target(s)
      //uScriptAction_ContentStateActiveChanged ContentState OnDeactivate Event Listener Target(s)
   }
   
   /// <summary>
   /// Node 12 turns DayToggle on, after the same rebind check that SyncUnityHooks applies to
   /// DayToggle's handlers.
   /// </summary>
   void Relay_True_12()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 12
      if ( DayToggle_previous != DayToggle || !m_RegisteredForEvents)
      {
         if (null != DayToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_15;
               temp.ToggleCallback -= Instance_ToggleCallback_15;
            }
         }
         DayToggle_previous = DayToggle;
         if (null != DayToggle)
         {

            uScript_uGUIToggleButtonEvents temp = DayToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = DayToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_15;
               temp.ToggleCallback += Instance_ToggleCallback_15;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_12 = (GameObject) DayToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12.True( logic_uScriptAct_uGUISetToggleState_toggle_12 );
      
   }
   
   /// <summary>
   /// Node 12 turns DayToggle off, run when the "Day" listener reports deactivation.
   /// </summary>
   void Relay_False_12()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 12 | Defined Inputs( private  True :  False :  )
      if ( DayToggle_previous != DayToggle || !m_RegisteredForEvents)
      {
         if (null != DayToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_15;
               temp.ToggleCallback -= Instance_ToggleCallback_15;
            }
         }
         DayToggle_previous = DayToggle;
         if (null != DayToggle)
         {

            uScript_uGUIToggleButtonEvents temp = DayToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = DayToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_15;
               temp.ToggleCallback += Instance_ToggleCallback_15;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_12 = (GameObject) DayToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_12.False( logic_uScriptAct_uGUISetToggleState_toggle_12 );
      
   }
   
   /// <summary>
   /// DayToggle's toggle-on sends "Day" to Switch on node 14.
   /// </summary>
   void Relay_Switch_14()
   {
      logic_uScriptAct_ActivateContentState_stateName_14 = local_13_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_14.Switch( logic_uScriptAct_ActivateContentState_stateName_14 );
   }
   
   
   void Relay_ToggleOnCallback_15()
   {
      Relay_Switch_14();
   }
   
   void Relay_ToggleOffCallback_15()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   void Relay_ToggleCallback_15()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   /// <summary>
   /// Node 17 turns Stage2018 on; it runs when the "Current" listener reports deactivation.
   /// </summary>
   void Relay_True_17()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 17
      if ( Stage2018_previous != Stage2018 || !m_RegisteredForEvents)
      {
         if (null != Stage2018_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_40;
               temp.ToggleCallback -= Instance_ToggleCallback_40;
            }
         }
         Stage2018_previous = Stage2018;
         if (null != Stage2018)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2018.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2018.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_40;
               temp.ToggleCallback += Instance_ToggleCallback_40;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_17 = (GameObject) Stage2018;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_17.True( logic_uScriptAct_uGUISetToggleState_toggle_17 );
      
   }
   
   /// <summary>
   /// Node 17 turns Stage2018 off when "Current" becomes active.
   /// </summary>
   void Relay_False_17()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 17 | Defined Inputs( private  True :  False :  )
      if ( Stage2018_previous != Stage2018 || !m_RegisteredForEvents)
      {
         if (null != Stage2018_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_40;
               temp.ToggleCallback -= Instance_ToggleCallback_40;
            }
         }
         Stage2018_previous = Stage2018;
         if (null != Stage2018)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2018.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2018.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_40;
               temp.ToggleCallback += Instance_ToggleCallback_40;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_17 = (GameObject) Stage2018;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_17.False( logic_uScriptAct_uGUISetToggleState_toggle_17 );
      
   }
   
   /// <summary>
   /// Node 18 turns NightToggle on when "Day" is reported inactive.
   /// </summary>
   void Relay_True_18()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 18
      if ( NightToggle_previous != NightToggle || !m_RegisteredForEvents)
      {
         if (null != NightToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_36;
               temp.ToggleCallback -= Instance_ToggleCallback_36;
            }
         }
         NightToggle_previous = NightToggle;
         if (null != NightToggle)
         {

            uScript_uGUIToggleButtonEvents temp = NightToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = NightToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_36;
               temp.ToggleCallback += Instance_ToggleCallback_36;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_18 = (GameObject) NightToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_18.True( logic_uScriptAct_uGUISetToggleState_toggle_18 );
      
   }
   
   /// <summary>
   /// Node 18 turns NightToggle off when "Day" becomes active.
   /// </summary>
   void Relay_False_18()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 18 | Defined Inputs( private  True :  False :  )
      if ( NightToggle_previous != NightToggle || !m_RegisteredForEvents)
      {
         if (null != NightToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_36;
               temp.ToggleCallback -= Instance_ToggleCallback_36;
            }
         }
         NightToggle_previous = NightToggle;
         if (null != NightToggle)
         {

            uScript_uGUIToggleButtonEvents temp = NightToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = NightToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_36;
               temp.ToggleCallback += Instance_ToggleCallback_36;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_18 = (GameObject) NightToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_18.False( logic_uScriptAct_uGUISetToggleState_toggle_18 );
      
   }
   
   /// <summary>
   /// Node 22 drives Stage2016 the way node 3 does, but from the sub-state check on node 25 rather
   /// than the listener.
   /// </summary>
   void Relay_True_22()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 22
      if ( Stage2016_previous != Stage2016 || !m_RegisteredForEvents)
      {
         if (null != Stage2016_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_2;
               temp.ToggleCallback -= Instance_ToggleCallback_2;
            }
         }
         Stage2016_previous = Stage2016;
         if (null != Stage2016)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2016.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2016.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_2;
               temp.ToggleCallback += Instance_ToggleCallback_2;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_22 = (GameObject) Stage2016;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_22.True( logic_uScriptAct_uGUISetToggleState_toggle_22 );
      
   }
   
   /// <summary>
   /// Node 22 turns Stage2016 off when check 25 reports "Current" deactivated.
   /// </summary>
   void Relay_False_22()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 22 | Defined Inputs( private  True :  False :  )
      if ( Stage2016_previous != Stage2016 || !m_RegisteredForEvents)
      {
         if (null != Stage2016_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2016_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_2;
               temp.ToggleCallback -= Instance_ToggleCallback_2;
            }
         }
         Stage2016_previous = Stage2016;
         if (null != Stage2016)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2016.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2016.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_2;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_2;
               temp.ToggleCallback += Instance_ToggleCallback_2;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_22 = (GameObject) Stage2016;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_22.False( logic_uScriptAct_uGUISetToggleState_toggle_22 );
      
   }
   
   /// <summary>
   /// Node 24 turns Stage2018 on for check 25's deactivated outcome.
   /// </summary>
   void Relay_True_24()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 24
      if ( Stage2018_previous != Stage2018 || !m_RegisteredForEvents)
      {
         if (null != Stage2018_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_40;
               temp.ToggleCallback -= Instance_ToggleCallback_40;
            }
         }
         Stage2018_previous = Stage2018;
         if (null != Stage2018)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2018.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2018.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_40;
               temp.ToggleCallback += Instance_ToggleCallback_40;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_24 = (GameObject) Stage2018;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_24.True( logic_uScriptAct_uGUISetToggleState_toggle_24 );
      
   }
   
   /// <summary>
   /// Node 24 turns Stage2018 off when check 25 reports "Current" activated.
   /// </summary>
   void Relay_False_24()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 24 | Defined Inputs( private  True :  False :  )
      if ( Stage2018_previous != Stage2018 || !m_RegisteredForEvents)
      {
         if (null != Stage2018_previous)
         {
            uScript_uGUIToggleButtonEvents temp = Stage2018_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_40;
               temp.ToggleCallback -= Instance_ToggleCallback_40;
            }
         }
         Stage2018_previous = Stage2018;
         if (null != Stage2018)
         {

            uScript_uGUIToggleButtonEvents temp = Stage2018.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = Stage2018.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_40;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_40;
               temp.ToggleCallback += Instance_ToggleCallback_40;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_24 = (GameObject) Stage2018;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_24.False( logic_uScriptAct_uGUISetToggleState_toggle_24 );
      
   }
   
   /// <summary>
   /// Activated: Stage2016 on, then Stage2018 off, the same result as Relay_OnActivate_5.
   /// </summary>
   void Relay_OnActivated_25()
   {
      Relay_True_22();
      Relay_False_24();
   }
   
   /// <summary>
   /// Deactivated turns Stage2018 on before clearing Stage2016. That is the reverse order of
   /// Relay_OnDeactivate_5, though both end with Stage2018 on and Stage2016 off.
   /// </summary>
   void Relay_OnDeactivated_25()
   {
      Relay_True_24();
      Relay_False_22();
   }
   
   /// <summary>
   /// Called from the three Delay relays, always after Relay_In_26. It checks "Current" on node 25,
   /// so the Stage toggles are set by a direct check independent of the listener on node 5.
   /// </summary>
   void Relay_In_25()
   {
      logic_uScriptAct_IsActivateContentSubState_stateName_25 = local_20_System_String;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_25.In( logic_uScriptAct_IsActivateContentSubState_stateName_25 );
      //uScriptAct_IsActivateContentSubState  OnDeactivated  OnActivated In( stateName ) Out( result ) Target(s)
   }
   
   /// <summary>
   /// Activated "Day": DayToggle on, NightToggle off, matching Relay_OnActivate_10.
   /// </summary>
   void Relay_OnActivated_26()
   {
      Relay_True_29();
      Relay_False_31();
   }
   
   /// <summary>
   /// Deactivated: NightToggle on first, then DayToggle off.
   /// </summary>
   void Relay_OnDeactivated_26()
   {
      Relay_True_31();
      Relay_False_29();
   }
   
   /// <summary>
   /// Node 26 is checked with "Day". The Delay relays call this before Relay_In_25, so the
   /// Day/Night pair is set before the Stage pair.
   /// </summary>
   void Relay_In_26()
   {
      logic_uScriptAct_IsActivateContentSubState_stateName_26 = local_30_System_String;
      logic_uScriptAct_IsActivateContentSubState_uScriptAct_IsActivateContentSubState_26.In( logic_uScriptAct_IsActivateContentSubState_stateName_26 );
      //uScriptAct_IsActivateContentSubState  OnDeactivated  OnActivated In( stateName ) Out( result ) Target(s)
   }
   
   /// <summary>
   /// Node 29 turns DayToggle on for check 26's activated outcome.
   /// </summary>
   void Relay_True_29()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 29
      if ( DayToggle_previous != DayToggle || !m_RegisteredForEvents)
      {
         if (null != DayToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_15;
               temp.ToggleCallback -= Instance_ToggleCallback_15;
            }
         }
         DayToggle_previous = DayToggle;
         if (null != DayToggle)
         {

            uScript_uGUIToggleButtonEvents temp = DayToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = DayToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_15;
               temp.ToggleCallback += Instance_ToggleCallback_15;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_29 = (GameObject) DayToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_29.True( logic_uScriptAct_uGUISetToggleState_toggle_29 );
      
   }
   
   /// <summary>
   /// Node 29 turns DayToggle off when check 26 reports "Day" deactivated.
   /// </summary>
   void Relay_False_29()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 29 | Defined Inputs( private  True :  False :  )
      if ( DayToggle_previous != DayToggle || !m_RegisteredForEvents)
      {
         if (null != DayToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = DayToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_15;
               temp.ToggleCallback -= Instance_ToggleCallback_15;
            }
         }
         DayToggle_previous = DayToggle;
         if (null != DayToggle)
         {

            uScript_uGUIToggleButtonEvents temp = DayToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = DayToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_15;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_15;
               temp.ToggleCallback += Instance_ToggleCallback_15;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_29 = (GameObject) DayToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_29.False( logic_uScriptAct_uGUISetToggleState_toggle_29 );
      
   }
   
   /// <summary>
   /// Node 31 turns NightToggle on when check 26 reports "Day" inactive.
   /// </summary>
   void Relay_True_31()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM True Node 31
      if ( NightToggle_previous != NightToggle || !m_RegisteredForEvents)
      {
         if (null != NightToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_36;
               temp.ToggleCallback -= Instance_ToggleCallback_36;
            }
         }
         NightToggle_previous = NightToggle;
         if (null != NightToggle)
         {

            uScript_uGUIToggleButtonEvents temp = NightToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = NightToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_36;
               temp.ToggleCallback += Instance_ToggleCallback_36;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_31 = (GameObject) NightToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_31.True( logic_uScriptAct_uGUISetToggleState_toggle_31 );
      
   }
   
   /// <summary>
   /// Node 31 turns NightToggle off when check 26 reports "Day" activated.
   /// </summary>
   void Relay_False_31()
   {
      // SyncEventHandlers | uScriptAct_uGUISetToggleState ASM False Node 31 | Defined Inputs( private  True :  False :  )
      if ( NightToggle_previous != NightToggle || !m_RegisteredForEvents)
      {
         if (null != NightToggle_previous)
         {
            uScript_uGUIToggleButtonEvents temp = NightToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback -= Instance_ToggleOffCallback_36;
               temp.ToggleCallback -= Instance_ToggleCallback_36;
            }
         }
         NightToggle_previous = NightToggle;
         if (null != NightToggle)
         {

            uScript_uGUIToggleButtonEvents temp = NightToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null == temp)
            {
               temp = NightToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }

            if (null != temp)
            {
               temp.ToggleOnCallback += Instance_ToggleOnCallback_36;
               temp.ToggleOffCallback += Instance_ToggleOffCallback_36;
               temp.ToggleCallback += Instance_ToggleCallback_36;
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_31 = (GameObject) NightToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_31.False( logic_uScriptAct_uGUISetToggleState_toggle_31 );
      
   }
   
   /// <summary>
   /// Graph enable starts the Delay node; among the relays shown, this is the only caller of
   /// Relay_In_33.
   /// </summary>
   void Relay_uScriptEnable_32()
   {
      Relay_In_33();
   }
   
   void Relay_uScriptDisable_32()
   {
      //uScript_GraphEvents  instance(s).events
   }
   
   void Relay_uScriptDestroy_32()
   {
      //uScript_GraphEvents  instance(s).events
   }
   
   /// <summary>
   /// Starts node 33 with Duration 0 and SingleFrame true, arms polling, then checks AfterDelay at
   /// once. If the node already reports it, both sub-state checks run now, Day/Night first and then
   /// Current; otherwise Update's Relay_DrivenDelay_33 runs them once AfterDelay turns true.
   /// </summary>
   void Relay_In_33()
   {
      logic_uScriptAct_Delay_uScriptAct_Delay_33.In( logic_uScriptAct_Delay_Duration_33, logic_uScriptAct_Delay_SingleFrame_33 );
      // Set after In, so the next Update calls Relay_DrivenDelay_33 even if AfterDelay is already
      // true here. Whether that leads to a second run of the checks depends on what DrivenDelay
      // and AfterDelay return then.
      logic_uScriptAct_Delay_DrivenDelay_33 = true;
      bool test = logic_uScriptAct_Delay_uScriptAct_Delay_33.AfterDelay;
      if ( test )
      {
         Relay_In_26();
         Relay_In_25();
      }
   }
   
   /// <summary>
   /// Stop takes the same inputs as In and is followed by the same polling and AfterDelay test, so
   /// if the node reports AfterDelay after Stop, the two checks run as well.
   /// </summary>
   void Relay_Stop_33()
   {
      logic_uScriptAct_Delay_uScriptAct_Delay_33.Stop( logic_uScriptAct_Delay_Duration_33, logic_uScriptAct_Delay_SingleFrame_33 );
      logic_uScriptAct_Delay_DrivenDelay_33 = true;
      bool test = logic_uScriptAct_Delay_uScriptAct_Delay_33.AfterDelay;
      if ( test )
      {
         Relay_In_26();
         Relay_In_25();
      }
   }
   
   /// <summary>
   /// Polled once per Update while the flag is true. The DrivenDelay() result both decides whether
   /// AfterDelay is examined now and becomes the new flag, so a false result ends polling without
   /// running the checks.
   /// </summary>
   void Relay_DrivenDelay_33()
   {
      logic_uScriptAct_Delay_DrivenDelay_33 = logic_uScriptAct_Delay_uScriptAct_Delay_33.DrivenDelay( );
      if ( logic_uScriptAct_Delay_DrivenDelay_33 )
      {
         if (logic_uScriptAct_Delay_uScriptAct_Delay_33.AfterDelay)
         {
            Relay_In_26();
            Relay_In_25();
         }
      }
   }
   
   /// <summary>
   /// NightToggle's toggle-on sends "Night" to Switch on node 35.
   /// </summary>
   void Relay_Switch_35()
   {
      logic_uScriptAct_ActivateContentState_stateName_35 = local_34_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_35.Switch( logic_uScriptAct_ActivateContentState_stateName_35 );
   }
   
   
   /// <summary>
   /// Only the on edge acts, so turning NightToggle off leaves the states alone.
   /// </summary>
   void Relay_ToggleOnCallback_36()
   {
      Relay_Switch_35();
   }
   
   void Relay_ToggleOffCallback_36()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   void Relay_ToggleCallback_36()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   /// <summary>
   /// Stage2018's toggle-on goes to node 43 with "Future". Stage2016 and Stage2018 therefore switch
   /// to different names, "Current" and "Future", while only "Current" is watched to set them back.
   /// </summary>
   void Relay_ToggleOnCallback_40()
   {
      Relay_Switch_43();
   }
   
   void Relay_ToggleOffCallback_40()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   void Relay_ToggleCallback_40()
   {
      //uScript_uGUIToggleButtonEvents  EventHandler(s).events
   }
   
   /// <summary>
   /// local_41 holds "Future", copied into node 43's input just before Switch.
   /// </summary>
   void Relay_Switch_43()
   {
      logic_uScriptAct_ActivateContentState_stateName_43 = local_41_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_43.Switch( logic_uScriptAct_ActivateContentState_stateName_43 );
   }
   
   void Relay_Switch_44()
   {
      logic_uScriptAct_ActivateContentState_stateName_44 = local_46_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_44.Switch( logic_uScriptAct_ActivateContentState_stateName_44 );
   }
   
   void Relay_Switch_48()
   {
      logic_uScriptAct_ActivateContentState_stateName_48 = local_45_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_48.Switch( logic_uScriptAct_ActivateContentState_stateName_48 );
   }
}
