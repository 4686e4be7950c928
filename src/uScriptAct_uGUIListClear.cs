/*
 * Removes every item from the ListViewImpl component on the given object by calling its Clear
 * method.
 */
using UnityEngine;
using Daltalia.UI;
[NodePath("Actions/uGUI")]
[FriendlyName("uGUI ListView Clear")]
public class uScriptAct_uGUIListClear : uScriptLogic {

    public bool Out {
        get {
            return true;
        }
    }

    public void Remove(GameObject list) {
        var listView = list.GetComponent<ListViewImpl>();
        listView.Clear();
    }
}
