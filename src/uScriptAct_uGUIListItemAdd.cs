/*
 * Adds an item to a ListViewImpl by cloning a template, activating and naming the clone and
 * passing its ListItemImpl to AddItem. The clone is returned through item.
 */
using UnityEngine;
using Daltalia.UI;
[NodePath("Actions/uGUI")]
[FriendlyName("uGUI ListView Item Add")]
public class uScriptAct_uGUIListItemAdd : uScriptLogic {

    public bool Out {
        get {
            return true;
        }
    }

    public void Add(GameObject list, GameObject template, string name, out GameObject item) {
        var listView = list.GetComponent<ListViewImpl>();

        item = MonoBehaviour.Instantiate(template);
        item.SetActive(true);
        item.name = name;

        var listItem = item.GetComponent<ListItemImpl>();

        listView.AddItem(listItem);
    }
}
