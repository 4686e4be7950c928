/*
 * Action node that passes a title, text and image file path straight to the sharing singleton,
 * with Out always true so flow continues.
 */
using UnityEngine;

[NodePath("Actions/Share")]
[FriendlyName("Share text & Image")]
public class uScriptAct_ShareTextAndImage : uScriptLogic
{
    public bool Out
    {
        get
        {
            return true;
        }
    }

    public void In(string title, string text, string filePath)
    {
        GeneralSharing.Instance.OnShareTextWithImage(title, text, filePath);
    }
}
