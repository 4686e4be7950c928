/*
 * Removes the item whose Name matches from a ListViewImpl and reports through success whether one
 * was found.
 */
using UnityEngine;
using Daltalia.UI;
[NodePath("Actions/uGUI")]
[FriendlyName("uGUI ListView Item Remove")]
public class uScriptAct_uGUIListItemRemove : uScriptLogic {

    public bool Out {
        get {
            return true;
        }
    }

    public void Remove(GameObject list, string name, out bool success) {
        var listView = list.GetComponent<ListViewImpl>();

        foreach (var item in listView.Items) {
            if (item.Name != name) continue;
            // Returning right after the removal stops at the first match, so at most one item is
            // removed per call.
            listView.RemoveItem(item);

            success = true;
            return;
        }

        success = false;
    }
    
}
