using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.UI;

/// <summary>
/// component for changing combobox items list appearance according to values from unputfield
/// </summary>
public class UpdateComboListFromInputField : MonoBehaviour
{
    /// <summary>
    /// callback for inputfied onChanged event
    /// </summary>
    /// <param name="inputField"></param>
    public void UpdateFromInputField(UnityEngine.UI.InputField inputField)
    {
        var text = inputField.text;
        UpdateFromInputFieldByMask(text);
    }

    /// <summary>
    /// find and hide items that not conforms filter
    /// </summary>
    /// <param name="textMask"></param>
    public void UpdateFromInputFieldByMask(string textMask)
    {
        var comboBox = GetComponent<ComboBox>();
        var listItemImpls = comboBox.ListView.KnownItems.ToArray();
        // unsafe check, can cast reference to gameobject, used runtime casting
        var differenceImpls = listItemImpls.Where(i => !i.Name.ToLower().Contains(textMask.ToLower())).ToArray();

        // reset all items visibility
        foreach (var impl in listItemImpls)
        {
            var obj = (ListItemImpl)impl;
            if (obj != null)
            {
                obj.gameObject.SetActive(true);
            }
        }

        // hide not conforms items
        foreach (var difference in differenceImpls)
        {
            var obj = (ListItemImpl)difference;

            if (obj != null)
            {
                obj.gameObject.SetActive(false);
            }
        }
    }
}
