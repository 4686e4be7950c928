/*
 * Draws a small square at each finger currently down, tracking positions by finger id from the
 * touch events it receives after subscribing in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using Daltalia;
using Daltalia.DependencyInjection;
using Daltalia.Input;
#pragma warning disable 0649

public class VisualizeTouchPoints : MonoBehaviourInject, Touches.EventTarget
{
    [Inject] readonly InputSystem InputSystem;
    Texture2D texture;

    Dictionary<int, Vector2> touches = new Dictionary<int, Vector2>();

    /// <summary>
    /// Ended or canceled fingers are dropped; any other phase stores the latest position.
    /// </summary>
    public void HandleEvent(Touches.Event ev)
    {
        if (ev.Touch.Phase == Touches.Phase.Ended || ev.Touch.Phase == Touches.Phase.Canceled)
            this.touches.Remove(ev.Touch.FingerId);
        else
            this.touches[ev.Touch.FingerId] = ev.Touch.Position;
    }

    void Start()
    {
        texture = new Texture2D(2, 2);
        this.InputSystem.Subscribe(this);

    }

    void OnGUI()
    {
        foreach (var touch in touches)
        {
            // Touch y is measured from the bottom while GUI rects start at the top, so y is
            // flipped; the 5-pixel offsets center the 10-pixel square on the touch.
            GUI.DrawTexture(new Rect(touch.Value.x - 5f, Screen.height - touch.Value.y - 5f, 10, 10), texture);
        }
    }
}
