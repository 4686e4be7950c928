/*
 * Runs a screenshot-and-share screen driven by signals and button clicks. A "Create Screenshot"
 * signal on the parent object starts a capture that Update then polls each frame. The capture's
 * ScreenCaptured event sends "Open ScreenshotPanel" to the object named "GUI". An "Open
 * ScreenshotPanel" signal activates Panel and loads the captured texture into ScreenshotImage,
 * keeping the image transparent until the sprite is set. Three button clicks either share the AR
 * target's title and text with the saved file, open a browser on the file path, or deactivate
 * Panel and send "Close InfoPanel". The captured path and texture sit in shared fields that these
 * later steps read, so sharing or opening before any capture passes the initial empty path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Object=UnityEngine.Object;

/// <summary>
/// Every node's result is copied into a field of this class. The Relay_ methods chain the nodes by
/// calling the next relay only when a node's Out, Same or SetTrue flag is true.
/// </summary>
[Serializable]
[FriendlyName("Untitled", "")]
[NodePath("Graphs")]
public class uScriptGraph_ARGrabarScreenShotMain : uScriptLogic
{
   	/// <summary>
   	/// Set only by SetParent. SyncUnityHooks attaches both signal receivers to this object, so
   	/// SetParent has to run before Start or no signal is ever heard.
   	/// </summary>
   	private GameObject parentGameObject;
   	private uScript_GUI thisScriptsOnGuiListener;
   	/// <summary>
   	/// When false, it forces every lookup and handler attachment in SyncUnityHooks and
   	/// RegisterForUnityHooks to run again, whatever the cached _previous values say. OnDisable
   	/// resets it so that re-enabling re-attaches the handlers that UnregisterEventListeners
   	/// removed.
   	/// </summary>
   	private bool m_RegisteredForEvents = false;
   	/// <summary>
   	/// Unlike the other buttons, it is never looked up by name, so only an assigned object gets the
   	/// close handler.
   	/// </summary>
   	public UnityEngine.GameObject ButtonClose;
   	/// <summary>
   	/// Each _previous field holds the object a handler is currently attached to. When the public
   	/// field changes, the sync code detaches the handler from the old object and attaches it to the
   	/// new one.
   	/// </summary>
   	private UnityEngine.GameObject ButtonClose_previous;
   	/// <summary>
   	/// Found by the name "GUI" and passed to the screenshot node as its GUI object on every call.
   	/// </summary>
   	private UnityEngine.GameObject local_0_UnityEngine_GameObject = default(UnityEngine.GameObject);
   	private UnityEngine.GameObject local_0_UnityEngine_GameObject_previous = default(UnityEngine.GameObject);
   	/// <summary>
   	/// URL built by Relay_In_25 from the screenshot path and opened by Relay_In_24.
   	/// </summary>
   	private System.String local_27_System_String = string.Empty;
   	/// <summary>
   	/// Name of the last signal received by the first receiver; compared against "Open
   	/// ScreenshotPanel".
   	/// </summary>
   	private System.String local_34_System_String = string.Empty;
   	/// <summary>
   	/// Name of the last signal received by the second receiver; compared against "Create
   	/// Screenshot".
   	/// </summary>
   	private System.String local_44_System_String = string.Empty;
   	/// <summary>
   	/// Written when a capture starts, during polling and by the three capture events. Read by
   	/// Relay_In_3 to build the sprite shown in ScreenshotImage.
   	/// </summary>
   	private UnityEngine.Texture2D local_ScreenshotTexture_UnityEngine_Texture2D = default(UnityEngine.Texture2D);
   	/// <summary>
   	/// Title and text are filled by the AR target-info node just before the share node reads them.
   	/// </summary>
   	private System.String local_Message_Text_System_String = string.Empty;
   	private System.String local_Message_Title_System_String = string.Empty;
   	/// <summary>
   	/// Passed to the screenshot node as the file name on every capture, both at start and while
   	/// polling.
   	/// </summary>
   	private System.String local_ScreenshotName_System_String = "WeaponsHeroes";
   	/// <summary>
   	/// Kept in step with the screenshot node's file path output. Both the share action and the
   	/// browser action read it.
   	/// </summary>
   	private System.String local_ScreenshotPath_System_String = string.Empty;
   	public UnityEngine.GameObject OpenButton;
   	private UnityEngine.GameObject OpenButton_previous;
   	/// <summary>
   	/// Never looked up by name. If it is unassigned, both active setters below change nothing.
   	/// </summary>
   	public UnityEngine.GameObject Panel;
   	private UnityEngine.GameObject Panel_previous;
   	public UnityEngine.GameObject ScreenShareButton;
   	private UnityEngine.GameObject ScreenShareButton_previous;
   	/// <summary>
   	/// Found by the name "ScreenshotImage" when null. The color refresh methods call GetComponent
   	/// on it directly.
   	/// </summary>
   	public UnityEngine.GameObject ScreenshotImage;
   	private UnityEngine.GameObject ScreenshotImage_previous;
   	/// <summary>
   	/// Both fields end up pointing at parentGameObject. Once either is non-null, SyncUnityHooks
   	/// stops reattaching its receiver unless the registered flag is false.
   	/// </summary>
   	private UnityEngine.GameObject owner_Connection_31 = default(UnityEngine.GameObject);
   	private UnityEngine.GameObject owner_Connection_41 = default(UnityEngine.GameObject);
   	private UnityEngine.GameObject logic_uScriptAct_SetSpiteFromTexture_imageObject_3 = default(UnityEngine.GameObject);
   	private UnityEngine.Texture2D logic_uScriptAct_SetSpiteFromTexture_textureSprite_3 = default(UnityEngine.Texture2D);
   	private uScriptAct_SetSpiteFromTexture logic_uScriptAct_SetSpiteFromTexture_uScriptAct_SetSpiteFromTexture_3 = new uScriptAct_SetSpiteFromTexture( );
   	private bool logic_uScriptAct_SetSpiteFromTexture_Out_3 = true;
   	private uScriptAct_ShareTextAndImage logic_uScriptAct_ShareTextAndImage_uScriptAct_ShareTextAndImage_6 = new uScriptAct_ShareTextAndImage( );
   	private System.String logic_uScriptAct_ShareTextAndImage_title_6 = string.Empty;
   	private System.String logic_uScriptAct_ShareTextAndImage_text_6 = string.Empty;
   	private System.String logic_uScriptAct_ShareTextAndImage_filePath_6 = string.Empty;
   	private bool logic_uScriptAct_ShareTextAndImage_Out_6 = true;
   	private System.String logic_uScriptAct_ARGetActiveTargetInfo_title_9 = string.Empty;
   	private System.String logic_uScriptAct_ARGetActiveTargetInfo_text_9 = string.Empty;
   	private uScriptAct_ARGetActiveTargetInfo logic_uScriptAct_ARGetActiveTargetInfo_uScriptAct_ARGetActiveTargetInfo_9 = new uScriptAct_ARGetActiveTargetInfo( );
   	private bool logic_uScriptAct_ARGetActiveTargetInfo_Out_9 = true;
   	/// <summary>
   	/// Alpha 1 makes the image fully visible. Relay_In_16 applies it only after the sprite has been
   	/// assigned.
   	/// </summary>
   	private UnityEngine.Color logic_uScriptAct_SetColor_Value_16 = new Color(1f, 1f, 1f, 1f);
   	private UnityEngine.Color logic_uScriptAct_SetColor_TargetColor_16 = default(UnityEngine.Color);
   	private uScriptAct_SetColor logic_uScriptAct_SetColor_uScriptAct_SetColor_16 = new uScriptAct_SetColor( );
   	private bool logic_uScriptAct_SetColor_Out_16 = true;
   	/// <summary>
   	/// Alpha 0 hides the image. Relay_In_17 applies it before the new sprite is loaded.
   	/// </summary>
   	private UnityEngine.Color logic_uScriptAct_SetColor_Value_17 = new Color(1f, 1f, 1f, 0f);
   	private UnityEngine.Color logic_uScriptAct_SetColor_TargetColor_17 = default(UnityEngine.Color);
   	private uScriptAct_SetColor logic_uScriptAct_SetColor_uScriptAct_SetColor_17 = new uScriptAct_SetColor( );
   	private bool logic_uScriptAct_SetColor_Out_17 = true;
   	private UnityEngine.GameObject logic_uScriptAct_TakeScreenshot_guiObject_21 = default(UnityEngine.GameObject);
   	private System.String logic_uScriptAct_TakeScreenshot_ScreenshotName_21 = string.Empty;
   	private System.String logic_uScriptAct_TakeScreenshot_filePath_21 = string.Empty;
   	private UnityEngine.Texture2D logic_uScriptAct_TakeScreenshot_texture_21 = default(UnityEngine.Texture2D);
   	/// <summary>
   	/// True from the start of a capture until the node's UpdateProgress call returns false. Update
   	/// checks it each frame to decide whether to keep polling.
   	/// </summary>
   	private bool logic_uScriptAct_TakeScreenshot_UpdateProgress_21 = false;
   	private uScriptAct_TakeScreenshot logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21 = new uScriptAct_TakeScreenshot( );
   	private System.String logic_uScriptAct_OpenBrowser_URL_24 = string.Empty;
   	private uScriptAct_OpenBrowser logic_uScriptAct_OpenBrowser_uScriptAct_OpenBrowser_24 = new uScriptAct_OpenBrowser( );
   	private bool logic_uScriptAct_OpenBrowser_Out_24 = true;
   	private System.String logic_uScriptAct_Concatenate_Result_25 = string.Empty;
   	/// <summary>
   	/// A holds one empty string and the separator is empty. B is rebuilt on every click with only
   	/// the screenshot path, so the path is the only non-empty input.
   	/// </summary>
   	private object[] logic_uScriptAct_Concatenate_A_25 = new object[] {string.Empty} ;
   	private object[] logic_uScriptAct_Concatenate_B_25 = new object[] { } ;
   	private System.String logic_uScriptAct_Concatenate_Separator_25 = string.Empty;
   	private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_25 = new uScriptAct_Concatenate( );
   	private bool logic_uScriptAct_Concatenate_Out_25 = true;
   	private string event_UnityEngine_GameObject_Signal_29 = string.Empty;
   	private System.String logic_uScriptCon_CompareString_A_30 = string.Empty;
   	/// <summary>
   	/// The same text that SendSignal_45 sends after a capture. Any other signal name reaching this
   	/// receiver is ignored.
   	/// </summary>
   	private System.String logic_uScriptCon_CompareString_B_30 = "Open ScreenshotPanel";
   	private uScriptCon_CompareString logic_uScriptCon_CompareString_uScriptCon_CompareString_30 = new uScriptCon_CompareString( );
   	private bool logic_uScriptCon_CompareString_Same_30 = true;
   	private bool logic_uScriptCon_CompareString_Different_30 = true;
   	/// <summary>
   	/// Receives the bool written by SetBool node 33, which is then pushed to Panel's active state.
   	/// </summary>
   	private bool logic_uScriptAct_SetBool_Target_33 = (bool)false;
   	private uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_33 = new uScriptAct_SetBool( );
   	private bool logic_uScriptAct_SetBool_Out_33 = true;
   	private bool logic_uScriptAct_SetBool_SetTrue_33 = true;
   	private bool logic_uScriptAct_SetBool_SetFalse_33 = true;
   	private UnityEngine.GameObject logic_uScriptAct_SendSignal_objectToSignal_39 = default(UnityEngine.GameObject);
   	/// <summary>
   	/// Sent to the "GUI" object after Panel is deactivated by the close button.
   	/// </summary>
   	private System.String logic_uScriptAct_SendSignal_signalName_39 = "Close InfoPanel";
   	private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_39 = new uScriptAct_SendSignal( );
   	private bool logic_uScriptAct_SendSignal_Out_39 = true;
   	/// <summary>
   	/// Receives the bool written by SetBool node 40 on close, which is then pushed to Panel's
   	/// active state.
   	/// </summary>
   	private bool logic_uScriptAct_SetBool_Target_40 = (bool)false;
   	private uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_40 = new uScriptAct_SetBool( );
   	private bool logic_uScriptAct_SetBool_Out_40 = true;
   	private bool logic_uScriptAct_SetBool_SetTrue_40 = true;
   	private bool logic_uScriptAct_SetBool_SetFalse_40 = true;
   	private string event_UnityEngine_GameObject_Signal_42 = string.Empty;
   	private System.String logic_uScriptCon_CompareString_A_43 = string.Empty;
   	/// <summary>
   	/// Only a signal with exactly this name starts a capture through Relay_In_21.
   	/// </summary>
   	private System.String logic_uScriptCon_CompareString_B_43 = "Create Screenshot";
   	private uScriptCon_CompareString logic_uScriptCon_CompareString_uScriptCon_CompareString_43 = new uScriptCon_CompareString( );
   	private bool logic_uScriptCon_CompareString_Same_43 = true;
   	private bool logic_uScriptCon_CompareString_Different_43 = true;
   	private UnityEngine.GameObject logic_uScriptAct_SendSignal_objectToSignal_45 = default(UnityEngine.GameObject);
   	/// <summary>
   	/// Sent to the "GUI" object when a capture reports ScreenCaptured. It matches the text
   	/// Relay_In_30 accepts.
   	/// </summary>
   	private System.String logic_uScriptAct_SendSignal_signalName_45 = "Open ScreenshotPanel";
   	private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_45 = new uScriptAct_SendSignal( );
   	private bool logic_uScriptAct_SendSignal_Out_45 = true;
   	/// <summary>
   	/// Cached image color that Relay_In_16 writes and then pushes to ScreenshotImage.
   	/// </summary>
   	private UnityEngine.Color property_color_Detox_ScriptEditor_Parameter_color_15 = Color.black;
   	/// <summary>
   	/// Reads the current color of ScreenshotImage's Image component, falling back to black when the
   	/// object has no Image.
   	/// </summary>
   	private UnityEngine.Color property_color_Detox_ScriptEditor_Parameter_color_15_Get_Refresh()
   	{
   		UnityEngine.UI.Image temp_owner = ScreenshotImage.GetComponent<UnityEngine.UI.Image>();
   		if (null != (temp_owner as UnityEngine.UI.Image))
   		  return (temp_owner as UnityEngine.UI.Image).color;
   		return Color.black;
   	}
   	
   	/// <summary>
   	/// Pushes the cached color to ScreenshotImage's Image. If no Image component is present,
   	/// nothing changes.
   	/// </summary>
   	void property_color_Detox_ScriptEditor_Parameter_color_15_Set_Refresh()
   	{
   		UnityEngine.UI.Image temp_owner = ScreenshotImage.GetComponent<UnityEngine.UI.Image>();
   		if (null != (temp_owner as UnityEngine.UI.Image))
   		  (temp_owner as UnityEngine.UI.Image).color = property_color_Detox_ScriptEditor_Parameter_color_15;
   	}
   	
   	/// <summary>
   	/// Second cached color for the same Image, written by Relay_In_17 when the panel opens.
   	/// </summary>
   	private UnityEngine.Color property_color_Detox_ScriptEditor_Parameter_color_18 = Color.black;
   	/// <summary>
   	/// Same read as the first color getter: the Image color, or black when the component is
   	/// missing.
   	/// </summary>
   	private UnityEngine.Color property_color_Detox_ScriptEditor_Parameter_color_18_Get_Refresh()
   	{
   		UnityEngine.UI.Image temp_owner = ScreenshotImage.GetComponent<UnityEngine.UI.Image>();
   		if (null != (temp_owner as UnityEngine.UI.Image))
   		  return (temp_owner as UnityEngine.UI.Image).color;
   		return Color.black;
   	}
   	
   	/// <summary>
   	/// Pushes the hiding color from Relay_In_17 to the Image, if the component exists.
   	/// </summary>
   	void property_color_Detox_ScriptEditor_Parameter_color_18_Set_Refresh()
   	{
   		UnityEngine.UI.Image temp_owner = ScreenshotImage.GetComponent<UnityEngine.UI.Image>();
   		if (null != (temp_owner as UnityEngine.UI.Image))
   		  (temp_owner as UnityEngine.UI.Image).color = property_color_Detox_ScriptEditor_Parameter_color_18;
   	}
   	
   	/// <summary>
   	/// Cached active flag that the open path writes into Panel.
   	/// </summary>
   	private bool property_active_Detox_ScriptEditor_Parameter_active_28 = (bool)false;
   	/// <summary>
   	/// Reports Panel's active state. It returns false when Panel is unassigned or destroyed,
   	/// because the cast comparison uses Unity's object equality.
   	/// </summary>
   	private bool property_active_Detox_ScriptEditor_Parameter_active_28_Get_Refresh()
   	{
   		UnityEngine.GameObject temp_owner = Panel;
   		if (null != (temp_owner as UnityEngine.GameObject))
   		  return (temp_owner as UnityEngine.GameObject).active;
   		return false;
   	}
   	
   	/// <summary>
   	/// Writes the cached flag to Panel.active. It does nothing if Panel is missing.
   	/// </summary>
   	void property_active_Detox_ScriptEditor_Parameter_active_28_Set_Refresh()
   	{
   		UnityEngine.GameObject temp_owner = Panel;
   		if (null != (temp_owner as UnityEngine.GameObject))
   		  (temp_owner as UnityEngine.GameObject).active = property_active_Detox_ScriptEditor_Parameter_active_28;
   	}
   	
   	/// <summary>
   	/// A second cached flag targeting the same Panel. The close button path writes this one.
   	/// </summary>
   	private bool property_active_Detox_ScriptEditor_Parameter_active_36 = (bool)false;
   	/// <summary>
   	/// Same read as the other active getter, false when Panel is missing.
   	/// </summary>
   	private bool property_active_Detox_ScriptEditor_Parameter_active_36_Get_Refresh()
   	{
   		UnityEngine.GameObject temp_owner = Panel;
   		if (null != (temp_owner as UnityEngine.GameObject))
   		  return (temp_owner as UnityEngine.GameObject).active;
   		return false;
   	}
   	
   	/// <summary>
   	/// Writes the close path's flag to Panel.active, skipping a missing Panel.
   	/// </summary>
   	void property_active_Detox_ScriptEditor_Parameter_active_36_Set_Refresh()
   	{
   		UnityEngine.GameObject temp_owner = Panel;
   		if (null != (temp_owner as UnityEngine.GameObject))
   		  (temp_owner as UnityEngine.GameObject).active = property_active_Detox_ScriptEditor_Parameter_active_36;
   	}
   	
   	/// <summary>
   	/// Resolves scene objects by name, moves click handlers onto the current buttons and attaches
   	/// both signal receivers to the parent. Fields already set are kept unless the registered flag
   	/// is false.
   	/// </summary>
   	void SyncUnityHooks()
   	{	
   		SyncEventListeners();
   		// Both signal senders and the screenshot node target the same object named "GUI". When the
   		// flag is false, all three are looked up again even if already set.
   		if(null == logic_uScriptAct_SendSignal_objectToSignal_39 || m_RegisteredForEvents == false) logic_uScriptAct_SendSignal_objectToSignal_39 = GameObject.Find("GUI");
   		if(null == logic_uScriptAct_SendSignal_objectToSignal_45 || m_RegisteredForEvents == false) logic_uScriptAct_SendSignal_objectToSignal_45 = GameObject.Find("GUI");
   		if(null == local_0_UnityEngine_GameObject || m_RegisteredForEvents == false) local_0_UnityEngine_GameObject = GameObject.Find("GUI");
   		if(local_0_UnityEngine_GameObject_previous != local_0_UnityEngine_GameObject || m_RegisteredForEvents == false) { 
   			local_0_UnityEngine_GameObject_previous = local_0_UnityEngine_GameObject;
   		}
   		// An object set in the inspector is kept. The name lookup runs only when the field is
   		// empty or the flag is false.
   		if(null == ScreenShareButton || m_RegisteredForEvents == false) ScreenShareButton = GameObject.Find("ScreenShareButton");
   		if( ScreenShareButton_previous != ScreenShareButton || m_RegisteredForEvents == false ) {
   			// Detaches from the previously wired button first, so a swapped button does not keep
   			// firing this graph.
   			if(null != ScreenShareButton_previous as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ScreenShareButton_previous.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked -= Instance_Clicked_5;
   			}
   			ScreenShareButton_previous = ScreenShareButton;
   			if(null != ScreenShareButton as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ScreenShareButton.GetComponent<uScript_uGUIButtonClickEvent>();
   				// Adds the click-event component when it is missing so the button's clicks can
   				// reach this graph.
   				if(null == temp_scriptEvents as uScript_uGUIButtonClickEvent) temp_scriptEvents = ScreenShareButton.AddComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked += Instance_Clicked_5;
   			}
   		}
   		// Only the name lookup and the _previous bookkeeping happen here, since the image has no
   		// click handler.
   		if(null == ScreenshotImage || m_RegisteredForEvents == false) ScreenshotImage = GameObject.Find("ScreenshotImage");
   		if( ScreenshotImage_previous != ScreenshotImage || m_RegisteredForEvents == false ) {
   			ScreenshotImage_previous = ScreenshotImage;
   		}
   		// Follows the same detach-then-attach steps as the share button, with the browser handler.
   		if(null == OpenButton || m_RegisteredForEvents == false) OpenButton = GameObject.Find("OpenButton");
   		if( OpenButton_previous != OpenButton || m_RegisteredForEvents == false ) {
   			if(null != OpenButton_previous as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = OpenButton_previous.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked -= Instance_Clicked_23;
   			}
   			OpenButton_previous = OpenButton;
   			if(null != OpenButton as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = OpenButton.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null == temp_scriptEvents as uScript_uGUIButtonClickEvent) temp_scriptEvents = OpenButton.AddComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked += Instance_Clicked_23;
   			}
   		}
   		// Panel is never found by name. Only its _previous copy is updated.
   		if( Panel_previous != Panel || m_RegisteredForEvents == false ) {
   			Panel_previous = Panel;
   		}
   		// The close button gets the same handler move as the other buttons, but without a name
   		// lookup.
   		if( ButtonClose_previous != ButtonClose || m_RegisteredForEvents == false ) {
   			if(null != ButtonClose_previous as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ButtonClose_previous.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked -= Instance_Clicked_38;
   			}
   			ButtonClose_previous = ButtonClose;
   			if(null != ButtonClose as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ButtonClose.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null == temp_scriptEvents as uScript_uGUIButtonClickEvent) temp_scriptEvents = ButtonClose.AddComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked += Instance_Clicked_38;
   			}
   		}
   		// Both receivers live on the parent object, each with its own handler. A missing
   		// uScript_ReceiveSignal component is added first.
   		if(null == owner_Connection_31 || m_RegisteredForEvents == false) { 
   			owner_Connection_31 = parentGameObject;
   			if (null != owner_Connection_31 as GameObject) {
   				uScript_ReceiveSignal ScreenshotImage_receiver = owner_Connection_31.GetComponent<uScript_ReceiveSignal>();
   				if(null == ScreenshotImage_receiver as uScript_ReceiveSignal) ScreenshotImage_receiver = owner_Connection_31.AddComponent<uScript_ReceiveSignal>();
   				if(null != ScreenshotImage_receiver as uScript_ReceiveSignal)
   				   ScreenshotImage_receiver.OnReceiveSignal += Instance_OnReceiveSignal_29;
   			}
   		}
   		// The second receiver handles "Create Screenshot". The first one, above, handles "Open
   		// ScreenshotPanel".
   		if(null == owner_Connection_41 || m_RegisteredForEvents == false) { 
   			owner_Connection_41 = parentGameObject;
   			if (null != owner_Connection_41 as GameObject) {
   				uScript_ReceiveSignal Panel_receiver = owner_Connection_41.GetComponent<uScript_ReceiveSignal>();
   				if(null == Panel_receiver as uScript_ReceiveSignal) Panel_receiver = owner_Connection_41.AddComponent<uScript_ReceiveSignal>();
   				if(null != Panel_receiver as uScript_ReceiveSignal)
   				   Panel_receiver.OnReceiveSignal += Instance_OnReceiveSignal_42;
   			}
   		}
   	}
   	/// <summary>
   	/// Passes the same parent to every node held in a field, so each node knows which object it
   	/// belongs to.
   	/// </summary>
   	public override void SetParent (GameObject g)
   	{
   		parentGameObject = g;
   		logic_uScriptAct_SetSpiteFromTexture_uScriptAct_SetSpiteFromTexture_3.SetParent(g);
   		logic_uScriptAct_ShareTextAndImage_uScriptAct_ShareTextAndImage_6.SetParent(g);
   		logic_uScriptAct_ARGetActiveTargetInfo_uScriptAct_ARGetActiveTargetInfo_9.SetParent(g);
   		logic_uScriptAct_SetColor_uScriptAct_SetColor_16.SetParent(g);
   		logic_uScriptAct_SetColor_uScriptAct_SetColor_17.SetParent(g);
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.SetParent(g);
   		logic_uScriptAct_OpenBrowser_uScriptAct_OpenBrowser_24.SetParent(g);
   		logic_uScriptAct_Concatenate_uScriptAct_Concatenate_25.SetParent(g);
   		logic_uScriptCon_CompareString_uScriptCon_CompareString_30.SetParent(g);
   		logic_uScriptAct_SetBool_uScriptAct_SetBool_33.SetParent(g);
   		logic_uScriptAct_SendSignal_uScriptAct_SendSignal_39.SetParent(g);
   		logic_uScriptAct_SetBool_uScriptAct_SetBool_40.SetParent(g);
   		logic_uScriptCon_CompareString_uScriptCon_CompareString_43.SetParent(g);
   		logic_uScriptAct_SendSignal_uScriptAct_SendSignal_45.SetParent(g);
   	}
   	/// <summary>
   	/// Subscribes to the screenshot node's three events once. OnDestroy removes the same three
   	/// handlers.
   	/// </summary>
   	public void Awake()
   	{
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.ScreenCaptured += uScriptAct_TakeScreenshot_ScreenCaptured_21;
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.ScreenSaved += uScriptAct_TakeScreenshot_ScreenSaved_21;
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.Complete += uScriptAct_TakeScreenshot_Complete_21;
   	}
   	/// <summary>
   	/// Runs the full sync, including name lookups and signal receivers, then marks the handlers as
   	/// registered.
   	/// </summary>
   	public void Start()
   	{
   		SyncUnityHooks();
   		m_RegisteredForEvents = true;
   	}
   	/// <summary>
   	/// Re-attaches handlers without name lookups. Marking them as registered afterwards stops later
   	/// syncs from forcing everything again.
   	/// </summary>
   	public void OnEnable()
   	{
   		RegisterForUnityHooks();
   		m_RegisteredForEvents = true;
   	}
   	/// <summary>
   	/// Clearing the flag makes the next OnEnable or sync treat every object as new and attach its
   	/// handler again.
   	/// </summary>
   	public void OnDisable()
   	{
   		UnregisterEventListeners();
   		m_RegisteredForEvents = false;
   	}
   	/// <summary>
   	/// While a capture is in progress, it polls the screenshot node once per frame.
   	/// </summary>
   	public void Update()
   	{
   		SyncEventListeners();
   		if ( logic_uScriptAct_TakeScreenshot_UpdateProgress_21 == true )
   		{
   			Relay_UpdateProgress_21();
   		}
   	}
   	/// <summary>
   	/// Unlike SyncUnityHooks, it does no name lookups. Signal receivers are attached only when the
   	/// flag is false and their owner is already known.
   	/// </summary>
   	void RegisterForUnityHooks()
   	{
   		SyncEventListeners();
   		// GUI object and ScreenshotImage have no handlers, so only their _previous copies are
   		// refreshed.
   		if(local_0_UnityEngine_GameObject_previous != local_0_UnityEngine_GameObject || m_RegisteredForEvents == false) { 
   			local_0_UnityEngine_GameObject_previous = local_0_UnityEngine_GameObject;
   		}
   		if( ScreenShareButton_previous != ScreenShareButton || m_RegisteredForEvents == false ) {
   			if(null != ScreenShareButton_previous as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ScreenShareButton_previous.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked -= Instance_Clicked_5;
   			}
   			ScreenShareButton_previous = ScreenShareButton;
   			if(null != ScreenShareButton as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ScreenShareButton.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null == temp_scriptEvents as uScript_uGUIButtonClickEvent) temp_scriptEvents = ScreenShareButton.AddComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked += Instance_Clicked_5;
   			}
   		}
   		if( ScreenshotImage_previous != ScreenshotImage || m_RegisteredForEvents == false ) {
   			ScreenshotImage_previous = ScreenshotImage;
   		}
   		if( OpenButton_previous != OpenButton || m_RegisteredForEvents == false ) {
   			if(null != OpenButton_previous as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = OpenButton_previous.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked -= Instance_Clicked_23;
   			}
   			OpenButton_previous = OpenButton;
   			if(null != OpenButton as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = OpenButton.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null == temp_scriptEvents as uScript_uGUIButtonClickEvent) temp_scriptEvents = OpenButton.AddComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked += Instance_Clicked_23;
   			}
   		}
   		if( Panel_previous != Panel || m_RegisteredForEvents == false ) {
   			Panel_previous = Panel;
   		}
   		if( ButtonClose_previous != ButtonClose || m_RegisteredForEvents == false ) {
   			if(null != ButtonClose_previous as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ButtonClose_previous.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked -= Instance_Clicked_38;
   			}
   			ButtonClose_previous = ButtonClose;
   			if(null != ButtonClose as GameObject)
   			{
   				uScript_uGUIButtonClickEvent temp_scriptEvents = ButtonClose.GetComponent<uScript_uGUIButtonClickEvent>();
   				if(null == temp_scriptEvents as uScript_uGUIButtonClickEvent) temp_scriptEvents = ButtonClose.AddComponent<uScript_uGUIButtonClickEvent>();
   				if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				   temp_scriptEvents.Clicked += Instance_Clicked_38;
   			}
   		}
   		// The owner fields are non-null only after Start has run SyncUnityHooks. Before that, this
   		// block attaches nothing.
   		if(m_RegisteredForEvents == false && null != owner_Connection_31 as GameObject) {
   			uScript_ReceiveSignal ScreenshotImage_receiver = owner_Connection_31.GetComponent<uScript_ReceiveSignal>();
   			if(null == ScreenshotImage_receiver as uScript_ReceiveSignal) ScreenshotImage_receiver = owner_Connection_31.AddComponent<uScript_ReceiveSignal>();
   			if(null != ScreenshotImage_receiver as uScript_ReceiveSignal)
   				ScreenshotImage_receiver.OnReceiveSignal += Instance_OnReceiveSignal_29;
   		}
   		if(m_RegisteredForEvents == false && null != owner_Connection_41 as GameObject) {
   			uScript_ReceiveSignal Panel_receiver = owner_Connection_41.GetComponent<uScript_ReceiveSignal>();
   			if(null == Panel_receiver as uScript_ReceiveSignal) Panel_receiver = owner_Connection_41.AddComponent<uScript_ReceiveSignal>();
   			if(null != Panel_receiver as uScript_ReceiveSignal)
   				Panel_receiver.OnReceiveSignal += Instance_OnReceiveSignal_42;
   		}
   	}
   	/// <summary>
   	/// Has no body. It is called at the start of each sync, each registration and each Update.
   	/// </summary>
   	void SyncEventListeners()
   	{
   	}
   	/// <summary>
   	/// Removes handlers from the currently assigned objects, not from the _previous ones. The added
   	/// components stay on the objects.
   	/// </summary>
   	void UnregisterEventListeners()
   	{
   		if(null != ScreenShareButton as GameObject)
   		{
   			uScript_uGUIButtonClickEvent temp_scriptEvents = ScreenShareButton.GetComponent<uScript_uGUIButtonClickEvent>();
   			if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				temp_scriptEvents.Clicked -= Instance_Clicked_5;
   		}
   		if(null != OpenButton as GameObject)
   		{
   			uScript_uGUIButtonClickEvent temp_scriptEvents = OpenButton.GetComponent<uScript_uGUIButtonClickEvent>();
   			if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				temp_scriptEvents.Clicked -= Instance_Clicked_23;
   		}
   		if(null != ButtonClose as GameObject)
   		{
   			uScript_uGUIButtonClickEvent temp_scriptEvents = ButtonClose.GetComponent<uScript_uGUIButtonClickEvent>();
   			if(null != temp_scriptEvents as uScript_uGUIButtonClickEvent)
   				temp_scriptEvents.Clicked -= Instance_Clicked_38;
   		}
   		// Detaches both signal handlers from the parent's receiver, if the owner fields were ever
   		// set.
   		if(null != owner_Connection_31) {
   			uScript_ReceiveSignal ScreenshotImage_receiver = owner_Connection_31.GetComponent<uScript_ReceiveSignal>();
   			if(null != ScreenshotImage_receiver as uScript_ReceiveSignal)
   				ScreenshotImage_receiver.OnReceiveSignal -= Instance_OnReceiveSignal_29;
   		}
   		if(null != owner_Connection_41) {
   			uScript_ReceiveSignal Panel_receiver = owner_Connection_41.GetComponent<uScript_ReceiveSignal>();
   			if(null != Panel_receiver as uScript_ReceiveSignal)
   				Panel_receiver.OnReceiveSignal -= Instance_OnReceiveSignal_42;
   		}
   	}
   	
   	/// <summary>
   	/// Balances Awake. Without it, the node would keep references to this graph's handlers.
   	/// </summary>
   	public void OnDestroy()
   	{
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.ScreenCaptured -= uScriptAct_TakeScreenshot_ScreenCaptured_21;
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.ScreenSaved -= uScriptAct_TakeScreenshot_ScreenSaved_21;
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.Complete -= uScriptAct_TakeScreenshot_Complete_21;
   	}
   	#region Event Relays
   	/// <summary>
   	/// Share button handler: starts the target-info and share chain.
   	/// </summary>
   	void Instance_Clicked_5(object o, System.EventArgs e)
   	{
   		Relay_Clicked_5();
   	}
   	
   	/// <summary>
   	/// Open button handler: starts the concatenate and browser chain.
   	/// </summary>
   	void Instance_Clicked_23(object o, System.EventArgs e)
   	{
   		Relay_Clicked_23();
   	}
   	
   	/// <summary>
   	/// The signal name is stored before relaying, because the relay reads the field rather than the
   	/// event args.
   	/// </summary>
   	void Instance_OnReceiveSignal_29(object o, uScript_ReceiveSignal.ReceiveSignalEventArgs e)
   	{
   	    event_UnityEngine_GameObject_Signal_29 = e.Signal;
   		Relay_OnReceiveSignal_29();
   	}
   	
   	/// <summary>
   	/// Close button handler: deactivates Panel and sends "Close InfoPanel".
   	/// </summary>
   	void Instance_Clicked_38(object o, System.EventArgs e)
   	{
   		Relay_Clicked_38();
   	}
   	
   	/// <summary>
   	/// Stores the signal name for Relay_In_43's comparison, then relays.
   	/// </summary>
   	void Instance_OnReceiveSignal_42(object o, uScript_ReceiveSignal.ReceiveSignalEventArgs e)
   	{
   	    event_UnityEngine_GameObject_Signal_42 = e.Signal;
   		Relay_OnReceiveSignal_42();
   	}
   	
   	/// <summary>
   	/// Copies the node's current path and texture fields into the shared locals. Only this event
   	/// leads further, to the "Open ScreenshotPanel" signal.
   	/// </summary>
   	void uScriptAct_TakeScreenshot_ScreenCaptured_21( object o, EventArgs e )
   	{
   		local_ScreenshotPath_System_String = logic_uScriptAct_TakeScreenshot_filePath_21;
   		local_ScreenshotTexture_UnityEngine_Texture2D = logic_uScriptAct_TakeScreenshot_texture_21;
   		Relay_ScreenCaptured_21();
   	}
   	
   	/// <summary>
   	/// Keeps the shared path and texture current. Its relay has no follow-on step.
   	/// </summary>
   	void uScriptAct_TakeScreenshot_ScreenSaved_21( object o, EventArgs e )
   	{
   		local_ScreenshotPath_System_String = logic_uScriptAct_TakeScreenshot_filePath_21;
   		local_ScreenshotTexture_UnityEngine_Texture2D = logic_uScriptAct_TakeScreenshot_texture_21;
   		Relay_ScreenSaved_21();
   	}
   	
   	/// <summary>
   	/// Keeps the shared path and texture current. Its relay has no follow-on step.
   	/// </summary>
   	void uScriptAct_TakeScreenshot_Complete_21( object o, EventArgs e )
   	{
   		local_ScreenshotPath_System_String = logic_uScriptAct_TakeScreenshot_filePath_21;
   		local_ScreenshotTexture_UnityEngine_Texture2D = logic_uScriptAct_TakeScreenshot_texture_21;
   		Relay_Complete_21();
   	}
   	
   	#endregion
   	
   	
   	/// <summary>
   	/// Builds a sprite from the captured texture on ScreenshotImage. Only when the node reports Out
   	/// does Relay_In_16 make the image visible again; otherwise it stays at alpha 0.
   	/// </summary>
   	void Relay_In_3()
   	{
   		if(ScreenshotImage_previous != ScreenshotImage || m_RegisteredForEvents == false) { 
   			ScreenshotImage_previous = ScreenshotImage;
   		}
   		logic_uScriptAct_SetSpiteFromTexture_imageObject_3 = ScreenshotImage;
   		logic_uScriptAct_SetSpiteFromTexture_textureSprite_3 = (UnityEngine.Texture2D)local_ScreenshotTexture_UnityEngine_Texture2D;
   		logic_uScriptAct_SetSpiteFromTexture_uScriptAct_SetSpiteFromTexture_3.In(logic_uScriptAct_SetSpiteFromTexture_imageObject_3, logic_uScriptAct_SetSpiteFromTexture_textureSprite_3);
   		if ( logic_uScriptAct_SetSpiteFromTexture_uScriptAct_SetSpiteFromTexture_3.Out == true )
   		{
   			Relay_In_16();
   		}
   	}
   	
   	/// <summary>
   	/// Share button path: the target info is fetched first, so the title and text are fresh when
   	/// sharing.
   	/// </summary>
   	void Relay_Clicked_5()
   	{
   		{
   			{
   			}
   			Relay_In_9();
   		}
   	}
   	
   	/// <summary>
   	/// Shares the target's title and text with the file at the stored screenshot path. Before any
   	/// capture, that path is still empty.
   	/// </summary>
   	void Relay_In_6()
   	{
   		{
   			logic_uScriptAct_ShareTextAndImage_title_6 = (System.String)local_Message_Title_System_String;
   			logic_uScriptAct_ShareTextAndImage_text_6 = (System.String)local_Message_Text_System_String;
   			logic_uScriptAct_ShareTextAndImage_filePath_6 = (System.String)local_ScreenshotPath_System_String;
   			logic_uScriptAct_ShareTextAndImage_uScriptAct_ShareTextAndImage_6.In(logic_uScriptAct_ShareTextAndImage_title_6, logic_uScriptAct_ShareTextAndImage_text_6, logic_uScriptAct_ShareTextAndImage_filePath_6);
   		}
   	}
   	
   	/// <summary>
   	/// The title and text are copied into the message fields before checking Out, so they change
   	/// even when the chain stops.
   	/// </summary>
   	void Relay_In_9()
   	{
   		logic_uScriptAct_ARGetActiveTargetInfo_uScriptAct_ARGetActiveTargetInfo_9.In(out logic_uScriptAct_ARGetActiveTargetInfo_title_9, out logic_uScriptAct_ARGetActiveTargetInfo_text_9);
   		local_Message_Title_System_String = (System.String)logic_uScriptAct_ARGetActiveTargetInfo_title_9;
   		local_Message_Text_System_String = (System.String)logic_uScriptAct_ARGetActiveTargetInfo_text_9;
   		if ( logic_uScriptAct_ARGetActiveTargetInfo_uScriptAct_ARGetActiveTargetInfo_9.Out == true )
   		{
   			Relay_In_6();
   		}
   	}
   	
   	/// <summary>
   	/// Runs after the sprite is set and restores the alpha 1 color on ScreenshotImage.
   	/// </summary>
   	void Relay_In_16()
   	{
   		{
   		}
   		logic_uScriptAct_SetColor_uScriptAct_SetColor_16.In((UnityEngine.Color)logic_uScriptAct_SetColor_Value_16, out logic_uScriptAct_SetColor_TargetColor_16);
   		property_color_Detox_ScriptEditor_Parameter_color_15 = logic_uScriptAct_SetColor_TargetColor_16;
   		property_color_Detox_ScriptEditor_Parameter_color_15_Set_Refresh();
   	}
   	
   	/// <summary>
   	/// Pushes the alpha 0 color to ScreenshotImage so the image stays hidden while its sprite is
   	/// replaced.
   	/// </summary>
   	void Relay_In_17()
   	{
   		{
   		}
   		logic_uScriptAct_SetColor_uScriptAct_SetColor_17.In((UnityEngine.Color)logic_uScriptAct_SetColor_Value_17, out logic_uScriptAct_SetColor_TargetColor_17);
   		property_color_Detox_ScriptEditor_Parameter_color_18 = logic_uScriptAct_SetColor_TargetColor_17;
   		property_color_Detox_ScriptEditor_Parameter_color_18_Set_Refresh();
   	}
   	
   	/// <summary>
   	/// After a screen capture, tells the "GUI" object to open the screenshot panel.
   	/// </summary>
   	void Relay_ScreenCaptured_21()
   	{
   		Relay_SendSignal_45();
   	}
   	
   	/// <summary>
   	/// Has no body.
   	/// </summary>
   	void Relay_ScreenSaved_21()
   	{
   	}
   	
   	/// <summary>
   	/// Has no body.
   	/// </summary>
   	void Relay_Complete_21()
   	{
   	}
   	
   	/// <summary>
   	/// Starts a capture with the "GUI" object and the fixed screenshot name. The node's first path
   	/// and texture outputs are copied into the shared locals.
   	/// </summary>
   	void Relay_In_21()
   	{
   		if(local_0_UnityEngine_GameObject_previous != local_0_UnityEngine_GameObject || m_RegisteredForEvents == false) { 
   			local_0_UnityEngine_GameObject_previous = local_0_UnityEngine_GameObject;
   		}
   		logic_uScriptAct_TakeScreenshot_guiObject_21 = (UnityEngine.GameObject)local_0_UnityEngine_GameObject;
   		logic_uScriptAct_TakeScreenshot_ScreenshotName_21 = (System.String)local_ScreenshotName_System_String;
   		logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.In(logic_uScriptAct_TakeScreenshot_guiObject_21, logic_uScriptAct_TakeScreenshot_ScreenshotName_21, out logic_uScriptAct_TakeScreenshot_filePath_21, out logic_uScriptAct_TakeScreenshot_texture_21);
   		// Turns on per-frame polling in Update until the node's UpdateProgress returns false.
   		logic_uScriptAct_TakeScreenshot_UpdateProgress_21 = true;
   		local_ScreenshotPath_System_String = (System.String)logic_uScriptAct_TakeScreenshot_filePath_21;
   		local_ScreenshotTexture_UnityEngine_Texture2D = (UnityEngine.Texture2D)logic_uScriptAct_TakeScreenshot_texture_21;
   	}
   	
   	/// <summary>
   	/// Polled from Update. Each call stores the node's return value, so a false result stops
   	/// polling.
   	/// </summary>
   	void Relay_UpdateProgress_21()
   	{
   		if(local_0_UnityEngine_GameObject_previous != local_0_UnityEngine_GameObject || m_RegisteredForEvents == false) { 
   			local_0_UnityEngine_GameObject_previous = local_0_UnityEngine_GameObject;
   		}
   		logic_uScriptAct_TakeScreenshot_guiObject_21 = (UnityEngine.GameObject)local_0_UnityEngine_GameObject;
   		logic_uScriptAct_TakeScreenshot_ScreenshotName_21 = (System.String)local_ScreenshotName_System_String;
   		// The path and texture are copied only while the node still reports progress. After a
   		// false result, the locals keep the previous values.
   		logic_uScriptAct_TakeScreenshot_UpdateProgress_21 = logic_uScriptAct_TakeScreenshot_uScriptAct_TakeScreenshot_21.UpdateProgress(out logic_uScriptAct_TakeScreenshot_filePath_21, out logic_uScriptAct_TakeScreenshot_texture_21);
   		if ( logic_uScriptAct_TakeScreenshot_UpdateProgress_21 == true )
   		{
   			local_ScreenshotPath_System_String = (System.String)logic_uScriptAct_TakeScreenshot_filePath_21;
   			local_ScreenshotTexture_UnityEngine_Texture2D = (UnityEngine.Texture2D)logic_uScriptAct_TakeScreenshot_texture_21;
   		}
   	}
   	
   	/// <summary>
   	/// Open button path: builds the URL from the screenshot path, then opens it.
   	/// </summary>
   	void Relay_Clicked_23()
   	{
   		{
   			{
   			}
   			Relay_In_25();
   		}
   	}
   	
   	/// <summary>
   	/// Opens the URL that Relay_In_25 has just written into local_27_System_String.
   	/// </summary>
   	void Relay_In_24()
   	{
   		{
   			logic_uScriptAct_OpenBrowser_URL_24 = (System.String)local_27_System_String;
   			logic_uScriptAct_OpenBrowser_uScriptAct_OpenBrowser_24.In(logic_uScriptAct_OpenBrowser_URL_24);
   		}
   	}
   	
   	/// <summary>
   	/// Builds the URL from the empty string in A, a one-element B holding the current screenshot
   	/// path, and an empty separator.
   	/// </summary>
   	void Relay_In_25()
   	{
   		{
   			System.Collections.Generic.List< System.Object > temp_object_list = new System.Collections.Generic.List< System.Object >();
   			temp_object_list.Add((System.String)local_ScreenshotPath_System_String);
   			logic_uScriptAct_Concatenate_B_25 = temp_object_list.ToArray();
   			logic_uScriptAct_Concatenate_uScriptAct_Concatenate_25.In(logic_uScriptAct_Concatenate_A_25, logic_uScriptAct_Concatenate_B_25, logic_uScriptAct_Concatenate_Separator_25, out logic_uScriptAct_Concatenate_Result_25);
   			// The result is stored before Out is checked, so the URL field updates even when the
   			// browser is not opened.
   			local_27_System_String = (System.String)logic_uScriptAct_Concatenate_Result_25;
   			if ( logic_uScriptAct_Concatenate_uScriptAct_Concatenate_25.Out == true )
   			{
   				Relay_In_24();
   			}
   		}
   	}
   	
   	/// <summary>
   	/// Copies the received signal name into the local and hands it to the comparison.
   	/// </summary>
   	void Relay_OnReceiveSignal_29()
   	{
   		local_34_System_String = (System.String)event_UnityEngine_GameObject_Signal_29;
   		Relay_In_30();
   	}
   	
   	/// <summary>
   	/// Continues only on an exact match with "Open ScreenshotPanel". Any other signal ends the
   	/// chain here.
   	/// </summary>
   	void Relay_In_30()
   	{
   		{
   			logic_uScriptCon_CompareString_A_30 = (System.String)local_34_System_String;
   			logic_uScriptCon_CompareString_uScriptCon_CompareString_30.In(logic_uScriptCon_CompareString_A_30, logic_uScriptCon_CompareString_B_30);
   			if ( logic_uScriptCon_CompareString_uScriptCon_CompareString_30.Same == true )
   			{
   				Relay_True_33();
   			}
   		}
   	}
   	
   	/// <summary>
   	/// Activates Panel through SetBool node 33 and the active setter.
   	/// </summary>
   	void Relay_True_33()
   	{
   		logic_uScriptAct_SetBool_uScriptAct_SetBool_33.True(out logic_uScriptAct_SetBool_Target_33);
   		property_active_Detox_ScriptEditor_Parameter_active_28 = logic_uScriptAct_SetBool_Target_33;
   		property_active_Detox_ScriptEditor_Parameter_active_28_Set_Refresh();
   		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_33.SetTrue == true )
   		{
   			// Hiding before loading means a failed sprite build leaves the image transparent,
   			// since Relay_In_16 only runs after a successful one.
   			Relay_In_17();
   			Relay_In_3();
   		}
   	}
   	
   	/// <summary>
   	/// Writes false into Panel's active state through the same node and setter. It runs the
   	/// hide-and-reload steps only when the node reports SetTrue.
   	/// </summary>
   	void Relay_False_33()
   	{
   		logic_uScriptAct_SetBool_uScriptAct_SetBool_33.False(out logic_uScriptAct_SetBool_Target_33);
   		property_active_Detox_ScriptEditor_Parameter_active_28 = logic_uScriptAct_SetBool_Target_33;
   		property_active_Detox_ScriptEditor_Parameter_active_28_Set_Refresh();
   		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_33.SetTrue == true )
   		{
   			Relay_In_17();
   			Relay_In_3();
   		}
   	}
   	
   	/// <summary>
   	/// Close button path: deactivates Panel, then signals the "GUI" object.
   	/// </summary>
   	void Relay_Clicked_38()
   	{
   		{
   			{
   			}
   			Relay_False_40();
   		}
   	}
   	
   	/// <summary>
   	/// Sends "Close InfoPanel" to the object found by name "GUI" in SyncUnityHooks.
   	/// </summary>
   	void Relay_SendSignal_39()
   	{
   		{
   			logic_uScriptAct_SendSignal_uScriptAct_SendSignal_39.SendSignal(logic_uScriptAct_SendSignal_objectToSignal_39, logic_uScriptAct_SendSignal_signalName_39);
   		}
   	}
   	
   	/// <summary>
   	/// Activates Panel through node 40, then sends the close signal when the node reports Out.
   	/// </summary>
   	void Relay_True_40()
   	{
   		logic_uScriptAct_SetBool_uScriptAct_SetBool_40.True(out logic_uScriptAct_SetBool_Target_40);
   		property_active_Detox_ScriptEditor_Parameter_active_36 = logic_uScriptAct_SetBool_Target_40;
   		property_active_Detox_ScriptEditor_Parameter_active_36_Set_Refresh();
   		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_40.Out == true )
   		{
   			Relay_SendSignal_39();
   		}
   	}
   	
   	/// <summary>
   	/// Deactivates Panel through node 40. When the node reports Out, it sends "Close InfoPanel".
   	/// </summary>
   	void Relay_False_40()
   	{
   		logic_uScriptAct_SetBool_uScriptAct_SetBool_40.False(out logic_uScriptAct_SetBool_Target_40);
   		property_active_Detox_ScriptEditor_Parameter_active_36 = logic_uScriptAct_SetBool_Target_40;
   		property_active_Detox_ScriptEditor_Parameter_active_36_Set_Refresh();
   		if ( logic_uScriptAct_SetBool_uScriptAct_SetBool_40.Out == true )
   		{
   			Relay_SendSignal_39();
   		}
   	}
   	
   	/// <summary>
   	/// Copies the received signal name into the local and hands it to the capture comparison.
   	/// </summary>
   	void Relay_OnReceiveSignal_42()
   	{
   		local_44_System_String = (System.String)event_UnityEngine_GameObject_Signal_42;
   		Relay_In_43();
   	}
   	
   	/// <summary>
   	/// Starts a capture only when the signal is exactly "Create Screenshot".
   	/// </summary>
   	void Relay_In_43()
   	{
   		{
   			logic_uScriptCon_CompareString_A_43 = (System.String)local_44_System_String;
   			logic_uScriptCon_CompareString_uScriptCon_CompareString_43.In(logic_uScriptCon_CompareString_A_43, logic_uScriptCon_CompareString_B_43);
   			if ( logic_uScriptCon_CompareString_uScriptCon_CompareString_43.Same == true )
   			{
   				Relay_In_21();
   			}
   		}
   	}
   	
   	/// <summary>
   	/// Sends "Open ScreenshotPanel" to the "GUI" object, the text the first receiver's comparison
   	/// accepts.
   	/// </summary>
   	void Relay_SendSignal_45()
   	{
   		{
   			logic_uScriptAct_SendSignal_uScriptAct_SendSignal_45.SendSignal(logic_uScriptAct_SendSignal_objectToSignal_45, logic_uScriptAct_SendSignal_signalName_45);
   		}
   	}
   	
   
}
