/*
 * Component holding a helpName string for a help UI object.
 */
using UnityEngine;

public class HelpElement : MonoBehaviour
{
    public string helpName = string.Empty;
}
