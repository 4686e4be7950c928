using UnityEngine;

/// <summary>
/// A part of the scene that RayCastController clicks when a tap hits its collider.
/// </summary>
public class RayCastable : MonoBehaviour
{
    public virtual void ClickAction()
    {
    }
}
