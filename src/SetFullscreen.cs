/*
 * Flips Screen.fullScreen on each call and logs the resulting state.
 */
using UnityEngine;


public class SetFullscreen : MonoBehaviour
{
    public void OnChangeFullscreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
        Debug.Log(string.Format("OnChangeFullscreen {0}", Screen.fullScreen));
    }
}
