/*
 * Turns three UI controls into named signals: a click on the info button, a click on the
 * screenshot button, and the item pin toggle turning on or off each send a fixed message through a
 * uScriptAct_SendSignal node to a GameObject found by name. OnEnable and Start attach a click or
 * toggle event component to each control object, adding it if absent, and subscribe the Instance_
 * handlers; OnDisable removes those subscriptions. Each Instance_ handler calls a Relay_ method
 * that runs one node with its stored target and signal name. m_RegisteredForEvents and the
 * _previous fields are shared by these lifecycle methods, so each control holds one subscription
 * and moves it when its field is reassigned.
 */
using System;
using UnityEngine;

[FriendlyName("Untitled", "")]
[NodePath( "Graphs" )]
[Serializable]
public class uScriptGraph_ControlPanel : uScriptLogic
{

    private GameObject parentGameObject;
    private uScript_GUI thisScriptsOnGuiListener;
    /// <summary>
    /// False until OnEnable or Start has run a register pass, and set back to false by OnDisable;
    /// while false, every block in the two register methods runs whether or not a control field
    /// changed.
    /// </summary>
    private bool m_RegisteredForEvents = false;

    //externally serialized field members
    public GameObject ButtonInfoExt;
    /// <summary>
    /// Control object the click handler was last attached to; comparing it with ButtonInfoExt shows
    /// whether the field was reassigned, so the old object can be unsubscribed before the new one
    /// is subscribed.
    /// </summary>
    private GameObject ButtonInfoExt_previous;
    public GameObject ButtonItemPinPanel;
    /// <summary>
    /// Toggle object that last received the three toggle handlers, used the same way as
    /// ButtonInfoExt_previous.
    /// </summary>
    private GameObject ButtonItemPinPanel_previous;
    public GameObject ButtonScreenShot;
    /// <summary>
    /// Screenshot button object that last received Instance_Clicked_4, used the same way as
    /// ButtonInfoExt_previous.
    /// </summary>
    private GameObject ButtonScreenShot_previous;

    //functions
    public override void SetParent(GameObject g)
    {
        // Stored here and also passed to each of the four SendSignal nodes below.
        parentGameObject = g;

        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_2.SetParent(g);
        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_3.SetParent(g);
        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_7.SetParent(g);
        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_9.SetParent(g);


    }


    // self-registering Unity Events


    void SyncUnityHooks()
    {
        // Besides the subscriptions that RegisterForUnityHooks also makes, this method looks up
        // the signal targets by name, and it is only called from Start.
        SyncEventListeners();

        // If OnEnable has already run, the flag is true here, so Find runs only while the target
        // is still null; on the first Start all four targets are null and all are looked up.
        // GameObject.Find returns only an active object with that name, or null, and a target left
        // null is not looked up again by any later call.
        if (  null == logic_uScriptAct_SendSignal_objectToSignal_2 ||
             !m_RegisteredForEvents            )
        {
            // Nodes 2, 7 and 9 all send to the object named "GUI"; only node 3 targets a different
            // object.
            logic_uScriptAct_SendSignal_objectToSignal_2 = GameObject.Find("GUI");
        }

        if (  null == logic_uScriptAct_SendSignal_objectToSignal_3 ||
             !m_RegisteredForEvents            )
        {
            logic_uScriptAct_SendSignal_objectToSignal_3 = GameObject.Find("ScreenshotPanel");
        }

        if (  null == logic_uScriptAct_SendSignal_objectToSignal_7 ||
             !m_RegisteredForEvents            )
        {
            logic_uScriptAct_SendSignal_objectToSignal_7 = GameObject.Find("GUI");
        }

        if (  null == logic_uScriptAct_SendSignal_objectToSignal_9 ||
             !m_RegisteredForEvents            )
        {
            logic_uScriptAct_SendSignal_objectToSignal_9 = GameObject.Find("GUI");
        }


        // Runs when the field differs from the object last wired or when no register pass has run
        // yet. Removing first and then adding leaves exactly one subscription even when previous
        // and current are the same object, because a new delegate for the same instance and method
        // is equal to the old one, so -= removes it.
        if ( ButtonInfoExt_previous != ButtonInfoExt || !m_RegisteredForEvents)
        {
            if ( null != ButtonInfoExt_previous  )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonInfoExt_previous.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null != eventActArrowComponent )
                {
                    // The component is only looked up, never added, on the old object; if it has
                    // none there is nothing to unsubscribe.
                    eventActArrowComponent.Clicked -= new System.EventHandler(this.Instance_Clicked_0);
                }
            }

            // Recorded before the null check, so clearing the field also clears previous and the
            // next pass skips this block.
            ButtonInfoExt_previous = ButtonInfoExt;
            if ( null != ButtonInfoExt )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonInfoExt.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null == eventActArrowComponent )
                {
                    // Adds the click event component when the button object lacks one, so
                    // assigning a plain object is enough for clicks to reach this graph.
                    eventActArrowComponent = ButtonInfoExt.AddComponent<uScript_uGUIButtonClickEvent>() as uScript_uGUIButtonClickEvent;
                }

                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.Clicked += new System.EventHandler(this.Instance_Clicked_0);
                }
            }
        }

        // Same unsubscribe-then-subscribe pass as above, for the screenshot button and
        // Instance_Clicked_4.
        if ( ButtonScreenShot_previous != ButtonScreenShot || !m_RegisteredForEvents)
        {
            if ( null != ButtonScreenShot_previous  )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonScreenShot_previous.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.Clicked -= new System.EventHandler(this.Instance_Clicked_4);
                }
            }

            ButtonScreenShot_previous = ButtonScreenShot;
            if ( null != ButtonScreenShot )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonScreenShot.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null == eventActArrowComponent )
                {
                    eventActArrowComponent = ButtonScreenShot.AddComponent<uScript_uGUIButtonClickEvent>() as uScript_uGUIButtonClickEvent;
                }

                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.Clicked += new System.EventHandler(this.Instance_Clicked_4);
                }
            }
        }

        // The toggle control gets three handlers: on and off each send a signal, while the general
        // toggle handler leads to an empty relay.
        if ( ButtonItemPinPanel_previous != ButtonItemPinPanel || !m_RegisteredForEvents)
        {
            if ( null != ButtonItemPinPanel_previous  )
            {
                uScript_uGUIToggleButtonEvents eventActArrowComponent = ButtonItemPinPanel_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
                if ( null != eventActArrowComponent )
                {
                    // All three callbacks are removed together, matching the three added below, so
                    // a move to another toggle object carries every handler.
                    eventActArrowComponent.ToggleOnCallback -= new System.EventHandler(this.Instance_ToggleOnCallback_8);
                    eventActArrowComponent.ToggleOffCallback -= new System.EventHandler(this.Instance_ToggleOffCallback_8);
                    eventActArrowComponent.ToggleCallback -= new System.EventHandler(this.Instance_ToggleCallback_8);
                }
            }

            ButtonItemPinPanel_previous = ButtonItemPinPanel;
            if ( null != ButtonItemPinPanel )
            {
                uScript_uGUIToggleButtonEvents eventActArrowComponent = ButtonItemPinPanel.GetComponent<uScript_uGUIToggleButtonEvents>();
                if ( null == eventActArrowComponent )
                {
                    // Adds the toggle event component when the object lacks one, as is done for
                    // the click buttons.
                    eventActArrowComponent = ButtonItemPinPanel.AddComponent<uScript_uGUIToggleButtonEvents>() as uScript_uGUIToggleButtonEvents;
                }

                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.ToggleOnCallback += new System.EventHandler(this.Instance_ToggleOnCallback_8);
                    eventActArrowComponent.ToggleOffCallback += new System.EventHandler(this.Instance_ToggleOffCallback_8);
                    eventActArrowComponent.ToggleCallback += new System.EventHandler(this.Instance_ToggleCallback_8);
                }
            }
        }
    }



    /// <summary>
    /// Same subscription logic as SyncUnityHooks but without the target lookup. Called from
    /// OnEnable; after OnDisable has cleared the flag, every block runs again. For example, if
    /// ButtonInfoExt was reassigned while disabled, the handler is removed from the old object
    /// still held in _previous and added to the new one.
    /// </summary>
    void RegisterForUnityHooks()
    {
        SyncEventListeners();

        if ( ButtonInfoExt_previous != ButtonInfoExt || !m_RegisteredForEvents)
        {
            if ( null != ButtonInfoExt_previous  )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonInfoExt_previous.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.Clicked -= new System.EventHandler(this.Instance_Clicked_0);
                }
            }

            ButtonInfoExt_previous = ButtonInfoExt;
            if ( null != ButtonInfoExt )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonInfoExt.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null == eventActArrowComponent )
                {
                    eventActArrowComponent = ButtonInfoExt.AddComponent<uScript_uGUIButtonClickEvent>() as uScript_uGUIButtonClickEvent;
                }

                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.Clicked += new System.EventHandler(this.Instance_Clicked_0);
                }
            }
        }

        if ( ButtonScreenShot_previous != ButtonScreenShot || !m_RegisteredForEvents)
        {
            if ( null != ButtonScreenShot_previous  )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonScreenShot_previous.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.Clicked -= new System.EventHandler(this.Instance_Clicked_4);
                }
            }

            ButtonScreenShot_previous = ButtonScreenShot;
            if ( null != ButtonScreenShot )
            {
                uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonScreenShot.GetComponent<uScript_uGUIButtonClickEvent>();
                if ( null == eventActArrowComponent )
                {
                    eventActArrowComponent = ButtonScreenShot.AddComponent<uScript_uGUIButtonClickEvent>() as uScript_uGUIButtonClickEvent;
                }

                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.Clicked += new System.EventHandler(this.Instance_Clicked_4);
                }
            }
        }

        if ( ButtonItemPinPanel_previous != ButtonItemPinPanel || !m_RegisteredForEvents)
        {
            if ( null != ButtonItemPinPanel_previous  )
            {
                uScript_uGUIToggleButtonEvents eventActArrowComponent = ButtonItemPinPanel_previous.GetComponent<uScript_uGUIToggleButtonEvents>();
                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.ToggleOnCallback -= new System.EventHandler(this.Instance_ToggleOnCallback_8);
                    eventActArrowComponent.ToggleOffCallback -= new System.EventHandler(this.Instance_ToggleOffCallback_8);
                    eventActArrowComponent.ToggleCallback -= new System.EventHandler(this.Instance_ToggleCallback_8);
                }
            }

            ButtonItemPinPanel_previous = ButtonItemPinPanel;
            if ( null != ButtonItemPinPanel )
            {
                uScript_uGUIToggleButtonEvents eventActArrowComponent = ButtonItemPinPanel.GetComponent<uScript_uGUIToggleButtonEvents>();
                if ( null == eventActArrowComponent )
                {
                    eventActArrowComponent = ButtonItemPinPanel.AddComponent<uScript_uGUIToggleButtonEvents>() as uScript_uGUIToggleButtonEvents;
                }

                if ( null != eventActArrowComponent )
                {
                    eventActArrowComponent.ToggleOnCallback += new System.EventHandler(this.Instance_ToggleOnCallback_8);
                    eventActArrowComponent.ToggleOffCallback += new System.EventHandler(this.Instance_ToggleOffCallback_8);
                    eventActArrowComponent.ToggleCallback += new System.EventHandler(this.Instance_ToggleCallback_8);
                }
            }
        }


    }


    /// <summary>
    /// Has an empty body, so the calls from the register methods and from Update do nothing.
    /// </summary>
    void SyncEventListeners()
    {
    }


    /// <summary>
    /// Works from the current fields rather than the _previous ones. If a field was reassigned
    /// after the last register pass, this call finds no handler on the new object, and the old
    /// object's subscription is removed by the next RegisterForUnityHooks through _previous.
    /// </summary>
    void UnregisterEventListeners()
    {
        if ( null != ButtonInfoExt )
        {
            uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonInfoExt.GetComponent<uScript_uGUIButtonClickEvent>();
            if ( null != eventActArrowComponent )
            {
                eventActArrowComponent.Clicked -= new System.EventHandler(this.Instance_Clicked_0);
            }
        }

        if ( null != ButtonScreenShot )
        {
            uScript_uGUIButtonClickEvent eventActArrowComponent = ButtonScreenShot.GetComponent<uScript_uGUIButtonClickEvent>();
            if ( null != eventActArrowComponent )
            {
                eventActArrowComponent.Clicked -= new System.EventHandler(this.Instance_Clicked_4);
            }
        }

        if ( null != ButtonItemPinPanel )
        {
            uScript_uGUIToggleButtonEvents eventActArrowComponent = ButtonItemPinPanel.GetComponent<uScript_uGUIToggleButtonEvents>();
            if ( null != eventActArrowComponent )
            {
                eventActArrowComponent.ToggleOnCallback -= new System.EventHandler(this.Instance_ToggleOnCallback_8);
                eventActArrowComponent.ToggleOffCallback -= new System.EventHandler(this.Instance_ToggleOffCallback_8);
                eventActArrowComponent.ToggleCallback -= new System.EventHandler(this.Instance_ToggleCallback_8);
            }
        }
    }

    public void Awake()
    {
    }

    // Use this for initialization
    public void Start()
    {
        // If OnEnable has run first, the flag is already true, so this call only fills the null
        // signal targets and leaves the button subscriptions alone.
        SyncUnityHooks();
        // Marks the subscriptions as current, so later passes rewire a control only when its field
        // changes.
        m_RegisteredForEvents = true;
    }

    public void OnEnable()
    {
        // Re-subscribes every control on each enable, because OnDisable cleared the flag; it does
        // not look up signal targets again.
        RegisterForUnityHooks();
        m_RegisteredForEvents = true;
    }

    public void OnDisable()
    {
        UnregisterEventListeners();
        // Clearing the flag makes the next OnEnable run every block in RegisterForUnityHooks
        // instead of only changed fields.
        m_RegisteredForEvents = false;
    }

    // Update is called once per frame
    public void Update()
    {
        // The only per-frame work, and it calls the empty SyncEventListeners.
        SyncEventListeners();
    }


    public void OnDestroy()
    {
    }

    /// <summary>
    /// The sender and event arguments are ignored; every click on the info button object leads to
    /// the same signal.
    /// </summary>
    private void Instance_Clicked_0(System.Object o, System.EventArgs e)
    {
        Relay_Clicked_0();
    }

    /// <summary>
    /// Reached by clicks on the screenshot button object; forwards to the screenshot relay.
    /// </summary>
    private void Instance_Clicked_4(System.Object o, System.EventArgs e)
    {
        Relay_Clicked_4();
    }

    /// <summary>
    /// Each toggle state handler forwards to its own relay: on opens and off closes the item pin
    /// panel.
    /// </summary>
    private void Instance_ToggleOnCallback_8(System.Object o, System.EventArgs e)
    {
        Relay_ToggleOnCallback_8();
    }

    private void Instance_ToggleOffCallback_8(System.Object o, System.EventArgs e)
    {
        Relay_ToggleOffCallback_8();
    }

    /// <summary>
    /// Forwarded like the others, but Relay_ToggleCallback_8 is empty, so this event sends nothing.
    /// </summary>
    private void Instance_ToggleCallback_8(System.Object o, System.EventArgs e)
    {
        Relay_ToggleCallback_8();
    }

    ///////////////////////////////////////////////////
    // uScriptAct_SendSignal
    //
    // Description:
    //    Sends a Signal event to a specified object. 
    //
    // Inputs
    //   objectToSignal
    //     Description:
    //        The GameObject to send the signal to.
    //     
    //     Default Value: null
    //     Accepts Connections: True
    //   signalName
    //     Description:
    //        The name of the message to send. The Object specified by objectToSignal will process this.
    //     
    //     Default Value: Open InfoPanel
    //     Accepts Connections: True
    //
    // Outputs
    //   Out
    //     Is Publicly Visible: False
    //     Is Visible In UI: False
    //     Is Dependent: False
    //
    ///////////////////////////////////////////////////
    private bool logic_uScriptAct_SendSignal_Out_2 = true;
    /// <summary>
    /// Filled in SyncUnityHooks with the object named "GUI"; it keeps its default of null until
    /// that lookup runs.
    /// </summary>
    private GameObject logic_uScriptAct_SendSignal_objectToSignal_2 ;
    /// <summary>
    /// Fixed message name; nothing in this class changes it, so every run of node 2 sends the same
    /// text.
    /// </summary>
    private string logic_uScriptAct_SendSignal_signalName_2 = @"Open InfoPanel";
    /// <summary>
    /// Created with the graph, so SetParent can reach it before Start runs.
    /// </summary>
    private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_2 = new uScriptAct_SendSignal( );
    void Relay_SendSignal_2()
    {
        // Runs the node with whatever target is stored at the time of the click, including a
        // target that is still null.
        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_2.SendSignal( logic_uScriptAct_SendSignal_objectToSignal_2 , logic_uScriptAct_SendSignal_signalName_2 );            
    }

    /// <summary>
    /// Path of an info button click: Instance_Clicked_0, then here, then node 2, which sends "Open
    /// InfoPanel" to the object found as "GUI".
    /// </summary>
    void Relay_Clicked_0()
    {
        Relay_SendSignal_2();
    }

    ///////////////////////////////////////////////////
    // uScriptAct_SendSignal
    //
    // Description:
    //    Sends a Signal event to a specified object. 
    //
    // Inputs
    //   objectToSignal
    //     Description:
    //        The GameObject to send the signal to.
    //     
    //     Default Value: null
    //     Accepts Connections: True
    //   signalName
    //     Description:
    //        The name of the message to send. The Object specified by objectToSignal will process this.
    //     
    //     Default Value: Create Screenshot
    //     Accepts Connections: True
    //
    // Outputs
    //   Out
    //     Is Publicly Visible: False
    //     Is Visible In UI: False
    //     Is Dependent: False
    //
    ///////////////////////////////////////////////////
    private bool logic_uScriptAct_SendSignal_Out_3 = true;
    /// <summary>
    /// The only target looked up by a name other than "GUI", in SyncUnityHooks.
    /// </summary>
    private GameObject logic_uScriptAct_SendSignal_objectToSignal_3 ;
    /// <summary>
    /// Fixed message sent by node 3; nothing in this class changes it.
    /// </summary>
    private string logic_uScriptAct_SendSignal_signalName_3 = @"Create Screenshot";
    private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_3 = new uScriptAct_SendSignal( );
    /// <summary>
    /// Runs node 3 with its stored target and message, each time the screenshot button is clicked.
    /// </summary>
    void Relay_SendSignal_3()
    {
        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_3.SendSignal( logic_uScriptAct_SendSignal_objectToSignal_3 , logic_uScriptAct_SendSignal_signalName_3 );            
    }

    /// <summary>
    /// Path of a screenshot button click: Instance_Clicked_4, then here, then node 3, which sends
    /// "Create Screenshot" to the object found as "ScreenshotPanel".
    /// </summary>
    void Relay_Clicked_4()
    {
        Relay_SendSignal_3();
    }

    ///////////////////////////////////////////////////
    // uScriptAct_SendSignal
    //
    // Description:
    //    Sends a Signal event to a specified object. 
    //
    // Inputs
    //   objectToSignal
    //     Description:
    //        The GameObject to send the signal to.
    //     
    //     Default Value: null
    //     Accepts Connections: True
    //   signalName
    //     Description:
    //        The name of the message to send. The Object specified by objectToSignal will process this.
    //     
    //     Default Value: Open ItemPinPanel
    //     Accepts Connections: True
    //
    // Outputs
    //   Out
    //     Is Publicly Visible: False
    //     Is Visible In UI: False
    //     Is Dependent: False
    //
    ///////////////////////////////////////////////////
    private bool logic_uScriptAct_SendSignal_Out_7 = true;
    /// <summary>
    /// Looked up as "GUI" in SyncUnityHooks, the same name used for nodes 2 and 9.
    /// </summary>
    private GameObject logic_uScriptAct_SendSignal_objectToSignal_7 ;
    /// <summary>
    /// Fixed message for the toggle turning on.
    /// </summary>
    private string logic_uScriptAct_SendSignal_signalName_7 = @"Open ItemPinPanel";
    private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_7 = new uScriptAct_SendSignal( );
    /// <summary>
    /// Runs node 7 with its stored target and message each time the toggle turns on.
    /// </summary>
    void Relay_SendSignal_7()
    {
        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_7.SendSignal( logic_uScriptAct_SendSignal_objectToSignal_7 , logic_uScriptAct_SendSignal_signalName_7 );            
    }

    /// <summary>
    /// Path of the toggle turning on: Instance_ToggleOnCallback_8, then here, then node 7, which
    /// sends "Open ItemPinPanel" to the "GUI" object.
    /// </summary>
    void Relay_ToggleOnCallback_8()
    {
        Relay_SendSignal_7();
    }

    ///////////////////////////////////////////////////
    // uScriptAct_SendSignal
    //
    // Description:
    //    Sends a Signal event to a specified object. 
    //
    // Inputs
    //   objectToSignal
    //     Description:
    //        The GameObject to send the signal to.
    //     
    //     Default Value: null
    //     Accepts Connections: True
    //   signalName
    //     Description:
    //        The name of the message to send. The Object specified by objectToSignal will process this.
    //     
    //     Default Value: Close ItemPinPanel
    //     Accepts Connections: True
    //
    // Outputs
    //   Out
    //     Is Publicly Visible: False
    //     Is Visible In UI: False
    //     Is Dependent: False
    //
    ///////////////////////////////////////////////////
    private bool logic_uScriptAct_SendSignal_Out_9 = true;
    /// <summary>
    /// Looked up as "GUI" in SyncUnityHooks, so the open and close signals for the item pin panel
    /// reach the same object.
    /// </summary>
    private GameObject logic_uScriptAct_SendSignal_objectToSignal_9 ;
    /// <summary>
    /// Fixed message for the toggle turning off.
    /// </summary>
    private string logic_uScriptAct_SendSignal_signalName_9 = @"Close ItemPinPanel";
    private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_9 = new uScriptAct_SendSignal( );
    /// <summary>
    /// Runs node 9 with its stored target and message each time the toggle turns off.
    /// </summary>
    void Relay_SendSignal_9()
    {
        logic_uScriptAct_SendSignal_uScriptAct_SendSignal_9.SendSignal( logic_uScriptAct_SendSignal_objectToSignal_9 , logic_uScriptAct_SendSignal_signalName_9 );            
    }

    /// <summary>
    /// Path of the toggle turning off: Instance_ToggleOffCallback_8, then here, then node 9, which
    /// sends "Close ItemPinPanel" to the "GUI" object.
    /// </summary>
    void Relay_ToggleOffCallback_8()
    {
        Relay_SendSignal_9();
    }

    /// <summary>
    /// Empty, so the general toggle event is subscribed but sends no signal; only the separate on
    /// and off callbacks do.
    /// </summary>
    void Relay_ToggleCallback_8()
    {
    }

}
