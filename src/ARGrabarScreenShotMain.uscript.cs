/*
 * Ties two uGUI toggles to named content states in both directions, and hosts a graph object of
 * type uScriptGraph_ARGrabarScreenShotMain as a Unity component. The component class forwards five
 * scene object references to that graph object. It checks the runtime version in Awake and passes
 * every Unity lifecycle message straight through to the graph. The graph class routes each
 * toggle's on and off events to Switch calls with fixed state names: StageToggle picks Current or
 * Future, and TimeToggle picks Day or Night. Once the master object raises its start event, the
 * graph listens for Current and Day becoming active or inactive and sets the matching toggle on or
 * off. Subscriptions are made in OnEnable and Start, checked again every Update and whenever a
 * toggle is driven, and removed in OnDisable; m_RegisteredForEvents records whether they are live.
 */
using System;
using UnityEngine;


/// <summary>
/// MonoBehaviour-side host for a uScriptGraph_ARGrabarScreenShotMain instance: the inspector
/// properties and the Unity messages on this component are forwarded to ExposedVariables, which
/// holds the actual values and logic.
/// </summary>
[UnityEngine.AddComponentMenu("uScript/Graphs/uScriptGraph_ARGrabarScreenShotMain")]
public class uScriptGraph_ARGrabarScreenShotMain_Component : uScriptCode {
   /// <summary>
   /// Created at field initialisation, so the properties below have a target even before Awake
   /// runs.
   /// </summary>
   public uScriptGraph_ARGrabarScreenShotMain ExposedVariables = new uScriptGraph_ARGrabarScreenShotMain();
   public uScriptGraph_ARGrabarScreenShotMain_Component() {
   }

   /// <summary>
   /// Each property stores nothing itself; reads and writes go straight to the field of the same
   /// name on ExposedVariables, so the component and the graph always see the same reference.
   /// </summary>
   public UnityEngine.GameObject ScreenShareButton {
      get {
         return ExposedVariables.ScreenShareButton;
      }
      set {
         ExposedVariables.ScreenShareButton = value;
      }
   }

   public UnityEngine.GameObject ScreenshotImage {
      get {
         return ExposedVariables.ScreenshotImage;
      }
      set {
         ExposedVariables.ScreenshotImage = value;
      }
   }

   public UnityEngine.GameObject OpenButton {
      get {
         return ExposedVariables.OpenButton;
      }
      set {
         ExposedVariables.OpenButton = value;
      }
   }

   public UnityEngine.GameObject Panel {
      get {
         return ExposedVariables.Panel;
      }
      set {
         ExposedVariables.Panel = value;
      }
   }

   public UnityEngine.GameObject ButtonClose {
      get {
         return ExposedVariables.ButtonClose;
      }
      set {
         ExposedVariables.ButtonClose = value;
      }
   }


   /// <summary>
   /// Order matters here: the graph's own Awake runs first, then SetParent gives it this
   /// component's GameObject as owner, and only after that is the runtime version compared.
   /// </summary>
   private void Awake() {
      // With useGUILayout false Unity skips the OnGUI layout pass for this behaviour.
      useGUILayout = false;
      ExposedVariables.Awake();
      ExposedVariables.SetParent(this.gameObject);
      // The expected version string is fixed in this class; any other value reported by
      // uScript_MasterComponent.Version counts as incompatible.
      if ( "1.CMR" != uScript_MasterComponent.Version ) {
         uScriptDebug.Log("The generated code is not compatible with your current uScript Runtime "+uScript_MasterComponent.Version, uScriptDebug.Type.Error);
         // On a mismatch the error is logged, the graph reference is dropped and Debug.Break
         // pauses the player in the editor so the error is noticed.
         ExposedVariables = null;
         UnityEngine.Debug.Break();
      }
   }

   /// <summary>
   /// The remaining Unity messages are forwarded one to one, so the graph receives OnEnable, Start,
   /// Update, OnDisable and OnDestroy in the order Unity gives them to this component.
   /// </summary>
   private void Start() {
      ExposedVariables.Start();
   }

   private void OnEnable() {
      ExposedVariables.OnEnable();
   }

   private void OnDisable() {
      ExposedVariables.OnDisable();
   }

   private void Update() {
      ExposedVariables.Update();
   }

   private void OnDestroy() {
      ExposedVariables.OnDestroy();
   }
}
/// <summary>
/// Graph logic that keeps StageToggle and TimeToggle in step with content states: toggle events
/// choose the active state, and state-change notices drive the toggles back. Each node is a
/// separate action object held in a field, and its inputs are copied from the local string fields
/// just before each call.
/// </summary>
[System.Serializable]
[NodePath("Graphs")]
[FriendlyNameAttribute("Untitled", "")]
public class uScriptGraph_ContentStates : uScriptLogic
{
   // The GameObject in the scene that we will attach uScript to. They will have
   // a common parent GameObject later
   private GameObject parentGameObject;

   //Special script that creates a hook for GUI specific messages from uScript
   private uScript_GUI thisScriptsOnGuiListener;


   //local Node Property Value or Default Value storage for uScriptAct_ActivateContentState
   private string local_1_System_String = "Current";

   //local Node Property Value or Default Value storage for uScriptAct_ActivateContentState
   private string local_24_System_String = "Day";

   //local Node Property Value or Default Value storage for uScriptAct_ActivateContentState
   private string local_26_System_String = "Day";

   //local Node Property Value or Default Value storage for uScriptAct_ActivateContentState
   private string local_27_System_String = "Night";

   //local Node Property Value or Default Value storage for uScriptAct_ActivateContentState
   private string local_4_System_String = "Current";

   //local Node Property Value or Default Value storage for uScriptAct_ActivateContentState
   private string local_8_System_String = "Future";

   /// <summary>
   /// False until OnEnable or Start has finished a registration pass, and false again after
   /// OnDisable; while it is false, every sync method redoes its subscriptions even if the watched
   /// objects have not changed.
   /// </summary>
   bool m_RegisteredForEvents = false;


   //Relevant Variables required for the correct translation of Node uScriptAct_ActivateContentState
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_0 = new uScriptAct_ActivateContentState();
   bool logic_uScriptAct_ActivateContentState_Out_0 = true;
   /// <summary>
   /// Input slot for this node, overwritten from a local string field right before each Switch
   /// call.
   /// </summary>
   string logic_uScriptAct_ActivateContentState_stateName_0 = (string) string.Empty;

   //Relevant Variables required for the correct translation of Node uScriptAct_uGUISetToggleState
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3 = new uScriptAct_uGUISetToggleState();
   bool logic_uScriptAct_uGUISetToggleState_Out_3 = true;
   /// <summary>
   /// Assigned in the inspector; its on and off events choose between Current and Future, and it is
   /// itself set on or off when Current activates or deactivates.
   /// </summary>
   public UnityEngine.GameObject StageToggle;
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_3;
   /// <summary>
   /// Holds the object the three callbacks are currently attached to; comparing it with StageToggle
   /// is how the sync code notices a reassigned toggle and moves the subscriptions from the old
   /// object to the new one.
   /// </summary>
   GameObject StageToggle_previous = null;


   //Relevant Variables required for the correct translation of Node uScriptAction_ContentStateActiveChanged
   uScriptAction_ContentStateActiveChanged logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5 = new uScriptAction_ContentStateActiveChanged();
   string logic_uScriptAction_ContentStateActiveChanged_stateName_5 = (string) string.Empty;

   //Event listeners attached state variables
   public GameObject event_UnityEngine_GameObject_Instance_6 = null;

   //Relevant Variables required for the correct translation of Node uScriptAct_ActivateContentState
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_9 = new uScriptAct_ActivateContentState();
   bool logic_uScriptAct_ActivateContentState_Out_9 = true;
   string logic_uScriptAct_ActivateContentState_stateName_9 = (string) string.Empty;


   //Relevant Variables required for the correct translation of Node uScriptAct_ActivateContentState
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_20 = new uScriptAct_ActivateContentState();
   bool logic_uScriptAct_ActivateContentState_Out_20 = true;
   string logic_uScriptAct_ActivateContentState_stateName_20 = (string) string.Empty;

   //Event listeners attached state variables
   public GameObject event_UnityEngine_GameObject_Instance_21 = null;

   //Relevant Variables required for the correct translation of Node uScriptAction_ContentStateActiveChanged
   uScriptAction_ContentStateActiveChanged logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_23 = new uScriptAction_ContentStateActiveChanged();
   string logic_uScriptAction_ContentStateActiveChanged_stateName_23 = (string) string.Empty;

   //Relevant Variables required for the correct translation of Node uScriptAct_uGUISetToggleState
   uScriptAct_uGUISetToggleState logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_25 = new uScriptAct_uGUISetToggleState();
   bool logic_uScriptAct_uGUISetToggleState_Out_25 = true;
   /// <summary>
   /// Works like StageToggle, but for the Day and Night states.
   /// </summary>
   public UnityEngine.GameObject TimeToggle;
   GameObject logic_uScriptAct_uGUISetToggleState_toggle_25;
   GameObject TimeToggle_previous = null;


   //Relevant Variables required for the correct translation of Node uScriptAct_ActivateContentState
   uScriptAct_ActivateContentState logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_28 = new uScriptAct_ActivateContentState();
   bool logic_uScriptAct_ActivateContentState_Out_28 = true;
   string logic_uScriptAct_ActivateContentState_stateName_28 = (string) string.Empty;

   /// <summary>
   /// Called from Start. For each toggle, when its reference has changed or nothing is registered
   /// yet, it detaches the three handlers from the previously wired object and records the new one.
   /// It then adds a uScript_uGUIToggleButtonEvents component if the new object lacks one and
   /// attaches the handlers. Example: StageToggle changed from A to B while registered, so A loses
   /// its handlers, B gains them and StageToggle_previous becomes B.
   /// </summary>
   private void SyncUnityHooks() {
      // Master event subscriptions are refreshed first, independently of the toggle checks below.
      SyncEventListeners();
      // The first condition catches a reassigned toggle and the second forces a full pass before
      // anything is registered; when neither holds, StageToggle's subscriptions are left as they
      // are.
      if ( StageToggle_previous != StageToggle || m_RegisteredForEvents == false )
      {
         // On the very first pass StageToggle_previous is null, so there is nothing to detach.
         if ( null != StageToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
         // Recorded before the null check, so a StageToggle set to null also counts as handled and
         // later passes skip it until the reference changes again.
         StageToggle_previous = StageToggle;
         if ( null != StageToggle )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               // The events component is added on demand, so any GameObject assigned as the toggle
               // gets the callbacks even if it was not set up for them.
               temp = StageToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
      }
      // Same procedure for TimeToggle, using the _29 handlers.
      if ( TimeToggle_previous != TimeToggle || m_RegisteredForEvents == false )
      {
         if ( null != TimeToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
         TimeToggle_previous = TimeToggle;
         if ( null != TimeToggle )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               temp = TimeToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
      }
   }

   /// <summary>
   /// Same body as SyncUnityHooks, but called from OnEnable. Because OnEnable runs before Start
   /// while m_RegisteredForEvents is still false, this is the pass that first attaches the
   /// handlers, and Start's later pass acts only if a toggle changed in between. After OnDisable
   /// the detach step is harmless, since removing a handler that is not attached does nothing.
   /// </summary>
   private void RegisterForUnityHooks() {
      SyncEventListeners();
      if ( StageToggle_previous != StageToggle || m_RegisteredForEvents == false )
      {
         if ( null != StageToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
         StageToggle_previous = StageToggle;
         if ( null != StageToggle )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               temp = StageToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
      }
      if ( TimeToggle_previous != TimeToggle || m_RegisteredForEvents == false )
      {
         if ( null != TimeToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if (null != temp)
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
         TimeToggle_previous = TimeToggle;
         if ( null != TimeToggle )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               temp = TimeToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
      }
   }
   /// <summary>
   /// Subscribes to uScriptStart and uScriptLateStart on uScript_MasterComponent.LatestMaster, once
   /// for each listener slot (_6 and _21). A slot is refreshed when its GameObject is null, which
   /// with Unity's overloaded equality also covers a destroyed master, or when nothing is
   /// registered. Both slots normally point at the same master, but each keeps its own pair of
   /// handlers.
   /// </summary>
   private void SyncEventListeners() {
      if (null == event_UnityEngine_GameObject_Instance_6||false == m_RegisteredForEvents) {
         // If LatestMaster is null the slot stays null and the check repeats on the next call,
         // such as the next Update.
         event_UnityEngine_GameObject_Instance_6 = uScript_MasterComponent.LatestMaster;
         if ( null != event_UnityEngine_GameObject_Instance_6 )
         {
            // A uScript_Global component is added to the master if it is missing, since the start
            // events used below are raised through it.
            uScript_Global temp = event_UnityEngine_GameObject_Instance_6.GetComponent<uScript_Global>();
            if ( null == temp )
            {
               temp = event_UnityEngine_GameObject_Instance_6.AddComponent<uScript_Global>();
            }
            if ( null != temp ) {
               temp.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_6);
               temp.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_6);
            }
         }
      }
      // Second slot: same steps, feeding the Day listener instead of the Current listener.
      if (null == event_UnityEngine_GameObject_Instance_21||false == m_RegisteredForEvents) {
         event_UnityEngine_GameObject_Instance_21 = uScript_MasterComponent.LatestMaster;
         if ( null != event_UnityEngine_GameObject_Instance_21 )
         {
            uScript_Global temp = event_UnityEngine_GameObject_Instance_21.GetComponent<uScript_Global>();
            if ( null == temp )
            {
               temp = event_UnityEngine_GameObject_Instance_21.AddComponent<uScript_Global>();
            }
            if ( null != temp ) {
               temp.uScriptStart += new uScript_Global.uScriptEventHandler(Instance_uScriptStart_21);
               temp.uScriptLateStart += new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_21);
            }
         }
      }
   }

   /// <summary>
   /// Called from OnDisable; removes the toggle and master subscriptions added by the sync methods.
   /// It detaches from the toggles currently assigned and leaves the previous-toggle fields and
   /// master slots set, relying on m_RegisteredForEvents becoming false to force a full
   /// re-registration on the next OnEnable.
   /// </summary>
   private void UnregisterEventListeners() {
      if ( null != StageToggle )
      {
         uScript_uGUIToggleButtonEvents temp = StageToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
         if ( null != temp )
         {
            temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_2);
            temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_2);
            temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_2);
         }
      }
      if ( null != TimeToggle )
      {
         uScript_uGUIToggleButtonEvents temp = TimeToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
         if ( null != temp )
         {
            temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_29);
            temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_29);
            temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_29);
         }
      }
      // The master slot is not cleared here, so it still names the old master until
      // SyncEventListeners runs again with the flag false and reassigns it.
      if (null != event_UnityEngine_GameObject_Instance_6) {         uScript_Global temp = event_UnityEngine_GameObject_Instance_6.GetComponent<uScript_Global>();
         if ( null != temp ) {
            temp.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_6);
            temp.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_6);
         }
      }
      if (null != event_UnityEngine_GameObject_Instance_21) {         uScript_Global temp = event_UnityEngine_GameObject_Instance_21.GetComponent<uScript_Global>();
         if ( null != temp ) {
            temp.uScriptStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptStart_21);
            temp.uScriptLateStart -= new uScript_Global.uScriptEventHandler(Instance_uScriptLateStart_21);
         }
      }
   }
   /// <summary>
   /// Stores the owner and passes the same GameObject to all eight node objects.
   /// </summary>
   public override void SetParent(GameObject g) {
      parentGameObject = g;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_0.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3.SetParent(g);
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_9.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_20.SetParent(g);
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_23.SetParent(g);
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_25.SetParent(g);
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_28.SetParent(g);
   }
   /// <summary>
   /// Hooks the two change listeners' activate and deactivate events to local relays. These stay
   /// attached for the object's whole lifetime and are removed only in OnDestroy, unlike the toggle
   /// and master subscriptions, which follow enable and disable.
   /// </summary>
   public void Awake() {
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnActivate += uScriptAction_ContentStateActiveChanged_OnActivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnDeactivate += uScriptAction_ContentStateActiveChanged_OnDeactivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_23.OnActivate += uScriptAction_ContentStateActiveChanged_OnActivate_23;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_23.OnDeactivate += uScriptAction_ContentStateActiveChanged_OnDeactivate_23;
   }
   public void Start() {
      SyncUnityHooks();
      // The flag is set only after the pass, so the pass itself still sees false if OnEnable has
      // not already run.
      m_RegisteredForEvents = true;
   }
   public void OnEnable() {
      RegisterForUnityHooks();
      m_RegisteredForEvents = true;
   }
   public void OnDisable() {
      UnregisterEventListeners();
      // Clearing the flag makes the next OnEnable redo every subscription rather than trust the
      // previous-toggle fields.
      m_RegisteredForEvents = false;
   }
   /// <summary>
   /// Runs every frame, so a master that appears or is replaced after startup is still picked up; a
   /// reassigned toggle is not checked here but in Start, OnEnable and the toggle-setting relays.
   /// </summary>
   public void Update() {
      //In case any new event listeners were added in the inspector
      SyncEventListeners();
   }
   /// <summary>
   /// Removes only the hooks added in Awake; the other subscriptions are removed by OnDisable,
   /// which Unity calls before destroying a behaviour that is enabled.
   /// </summary>
   public void OnDestroy() {
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnActivate -= uScriptAction_ContentStateActiveChanged_OnActivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.OnDeactivate -= uScriptAction_ContentStateActiveChanged_OnDeactivate_5;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_23.OnActivate -= uScriptAction_ContentStateActiveChanged_OnActivate_23;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_23.OnDeactivate -= uScriptAction_ContentStateActiveChanged_OnDeactivate_23;
   }

   /// <summary>
   /// The Instance methods adapt the event signatures to parameterless Relay calls: the _2 group
   /// belongs to StageToggle, _29 to TimeToggle, and _6 and _21 to the two master slots.
   /// </summary>
   void Instance_ToggleOnCallback_2(object o, System.EventArgs e) {
      Relay_ToggleOnCallback_2();
   }
   void Instance_ToggleOffCallback_2(object o, System.EventArgs e) {
      Relay_ToggleOffCallback_2();
   }
   void Instance_ToggleCallback_2(object o, System.EventArgs e) {
      Relay_ToggleCallback_2();
   }
   void Instance_uScriptStart_6(object o, System.EventArgs e) {
      Relay_uScriptStart_6();
   }
   void Instance_uScriptLateStart_6(object o, System.EventArgs e) {
      Relay_uScriptLateStart_6();
   }
   void Instance_uScriptStart_21(object o, System.EventArgs e) {
      Relay_uScriptStart_21();
   }
   void Instance_uScriptLateStart_21(object o, System.EventArgs e) {
      Relay_uScriptLateStart_21();
   }
   void Instance_ToggleOnCallback_29(object o, System.EventArgs e) {
      Relay_ToggleOnCallback_29();
   }
   void Instance_ToggleOffCallback_29(object o, System.EventArgs e) {
      Relay_ToggleOffCallback_29();
   }
   void Instance_ToggleCallback_29(object o, System.EventArgs e) {
      Relay_ToggleCallback_29();
   }
   /// <summary>
   /// These adapters carry the change listeners' events; _5 watches Current and _23 watches Day.
   /// </summary>
   void uScriptAction_ContentStateActiveChanged_OnActivate_5(object o, System.EventArgs e) {
      Relay_OnActivate_5();
   }
   void uScriptAction_ContentStateActiveChanged_OnDeactivate_5(object o, System.EventArgs e) {
      Relay_OnDeactivate_5();
   }
   /// <summary>
   /// Connected to the OnActivate Event of uScriptAction_ContentStateActiveChanged.
   /// </summary>
   void uScriptAction_ContentStateActiveChanged_OnActivate_23(object o, System.EventArgs e) {
      Relay_OnActivate_23();
   }
   void uScriptAction_ContentStateActiveChanged_OnDeactivate_23(object o, System.EventArgs e) {
      Relay_OnDeactivate_23();
   }
   /// <summary>
   /// Copies the literal into the node's input field and passes it to Switch. Trace: StageToggle
   /// turned on, so Relay_ToggleOnCallback_2 calls Relay_Switch_0, which calls Switch with Current.
   /// </summary>
   void Relay_Switch_0() {
      logic_uScriptAct_ActivateContentState_stateName_0 = local_1_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_0.Switch( logic_uScriptAct_ActivateContentState_stateName_0 );
   }

   /// <summary>
   /// StageToggle on requests Current, and off requests Future through Relay_Switch_9.
   /// </summary>
   void Relay_ToggleOnCallback_2() {
      Relay_Switch_0();
   }

   void Relay_ToggleOffCallback_2() {
      Relay_Switch_9();
   }

   /// <summary>
   /// The general toggle event has no link in this graph, so only the on and off events have any
   /// effect.
   /// </summary>
   void Relay_ToggleCallback_2() {
   }

   /// <summary>
   /// Sets StageToggle on when Current activates. Before setting it, the same rewire check as in
   /// SyncUnityHooks runs, so a toggle reassigned since the last pass gets its callbacks before its
   /// state is set.
   /// </summary>
   void Relay_True_3() {
      if ( StageToggle_previous != StageToggle || m_RegisteredForEvents == false ){
         if ( null != StageToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null != temp )
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
         StageToggle_previous = StageToggle;
         if ( null != StageToggle )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               temp = StageToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
      }
      // StageToggle is read at call time rather than taken from the cached previous value.
      logic_uScriptAct_uGUISetToggleState_toggle_3 = StageToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3.True( logic_uScriptAct_uGUISetToggleState_toggle_3 );
   }

   /// <summary>
   /// Mirror of Relay_True_3 for Current deactivating: the same rewire check, then the node's False
   /// call on StageToggle.
   /// </summary>
   void Relay_False_3() {
      if ( StageToggle_previous != StageToggle || m_RegisteredForEvents == false ){
         if ( null != StageToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null != temp )
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
         StageToggle_previous = StageToggle;
         if ( null != StageToggle )
         {
            uScript_uGUIToggleButtonEvents temp = StageToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               temp = StageToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_2);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_2);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_2);
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_3 = StageToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_3.False( logic_uScriptAct_uGUISetToggleState_toggle_3 );
   }

   /// <summary>
   /// Current becoming active sets StageToggle on, and becoming inactive sets it off.
   /// </summary>
   void Relay_OnActivate_5() {
      Relay_True_3();
   }

   void Relay_OnDeactivate_5() {
      Relay_False_3();
   }

   /// <summary>
   /// Hands Current to listener _5 through its input field. This is reached only through the
   /// master's uScriptStart event, so the listener gets its state name when the master signals
   /// start, not in Awake.
   /// </summary>
   void Relay_Listen_5() {
      logic_uScriptAction_ContentStateActiveChanged_stateName_5 = local_4_System_String;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_5.Listen( logic_uScriptAction_ContentStateActiveChanged_stateName_5 );
   }

   void Relay_uScriptStart_6() {
      Relay_Listen_5();
   }

   /// <summary>
   /// Late start has no link in this graph.
   /// </summary>
   void Relay_uScriptLateStart_6() {
   }

   /// <summary>
   /// Same pattern as Relay_Switch_0 but with Future, reached when StageToggle is turned off.
   /// </summary>
   void Relay_Switch_9() {
      logic_uScriptAct_ActivateContentState_stateName_9 = local_8_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_9.Switch( logic_uScriptAct_ActivateContentState_stateName_9 );
   }

   /// <summary>
   /// Requests Night, reached when TimeToggle is turned off.
   /// </summary>
   void Relay_Switch_20() {
      logic_uScriptAct_ActivateContentState_stateName_20 = local_27_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_20.Switch( logic_uScriptAct_ActivateContentState_stateName_20 );
   }

   /// <summary>
   /// The second master slot starts the Day listener, independently of slot _6.
   /// </summary>
   void Relay_uScriptStart_21() {
      Relay_Listen_23();
   }

   void Relay_uScriptLateStart_21() {
   }

   /// <summary>
   /// Connected to the OnActivate Event of uScriptAction_ContentStateActiveChanged.
   /// </summary>
   void Relay_OnActivate_23() {
      Relay_True_25();
   }

   /// <summary>
   /// Day activating sets TimeToggle on, and deactivating sets it off.
   /// </summary>
   void Relay_OnDeactivate_23() {
      Relay_False_25();
   }

   /// <summary>
   /// Hands Day to listener _23. local_24 and local_26 both hold Day but feed different nodes, so
   /// editing one does not change the other.
   /// </summary>
   void Relay_Listen_23() {
      logic_uScriptAction_ContentStateActiveChanged_stateName_23 = local_24_System_String;
      logic_uScriptAction_ContentStateActiveChanged_uScriptAction_ContentStateActiveChanged_23.Listen( logic_uScriptAction_ContentStateActiveChanged_stateName_23 );
   }

   /// <summary>
   /// Same rewire-then-set procedure as Relay_True_3, applied to TimeToggle and the _29 handlers.
   /// </summary>
   void Relay_True_25() {
      if ( TimeToggle_previous != TimeToggle || m_RegisteredForEvents == false ){
         if ( null != TimeToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null != temp )
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
         TimeToggle_previous = TimeToggle;
         if ( null != TimeToggle )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               temp = TimeToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_25 = TimeToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_25.True( logic_uScriptAct_uGUISetToggleState_toggle_25 );
   }

   /// <summary>
   /// Off counterpart of Relay_True_25: rewire if needed, then the node's False call on TimeToggle.
   /// </summary>
   void Relay_False_25() {
      if ( TimeToggle_previous != TimeToggle || m_RegisteredForEvents == false ){
         if ( null != TimeToggle_previous )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null != temp )
            {
               temp.ToggleOnCallback -= new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback -= new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback -= new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
         TimeToggle_previous = TimeToggle;
         if ( null != TimeToggle )
         {
            uScript_uGUIToggleButtonEvents temp = TimeToggle.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null == temp )
            {
               temp = TimeToggle.AddComponent<uScript_uGUIToggleButtonEvents>();
            }
            if ( null != temp )
            {
               temp.ToggleOnCallback += new System.EventHandler(Instance_ToggleOnCallback_29);
               temp.ToggleOffCallback += new System.EventHandler(Instance_ToggleOffCallback_29);
               temp.ToggleCallback += new System.EventHandler(Instance_ToggleCallback_29);
            }
         }
      }
      logic_uScriptAct_uGUISetToggleState_toggle_25 = TimeToggle;
      logic_uScriptAct_uGUISetToggleState_uScriptAct_uGUISetToggleState_25.False( logic_uScriptAct_uGUISetToggleState_toggle_25 );
   }

   /// <summary>
   /// Requests Day from local_26, reached when TimeToggle is turned on.
   /// </summary>
   void Relay_Switch_28() {
      logic_uScriptAct_ActivateContentState_stateName_28 = local_26_System_String;
      logic_uScriptAct_ActivateContentState_uScriptAct_ActivateContentState_28.Switch( logic_uScriptAct_ActivateContentState_stateName_28 );
   }

   /// <summary>
   /// TimeToggle on leads to Day through Relay_Switch_28, and off leads to Night through
   /// Relay_Switch_20.
   /// </summary>
   void Relay_ToggleOnCallback_29() {
      Relay_Switch_28();
   }

   void Relay_ToggleOffCallback_29() {
      Relay_Switch_20();
   }

   /// <summary>
   /// As with StageToggle, the general toggle event leads nowhere.
   /// </summary>
   void Relay_ToggleCallback_29() {
   }

}
