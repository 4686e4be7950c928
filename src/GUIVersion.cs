/*
 * On awake, writes the version string loaded from the version resource into this object's Text, if
 * it has one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIVersion : MonoBehaviour
{
    private Text textLabel;

    private void Awake()
    {
        textLabel = GetComponent<Text>();

        if (textLabel != null)
        {
            textLabel.text = VersionDesc.Data.version;
        }
    }
}
