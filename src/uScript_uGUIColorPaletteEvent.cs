/*
 * Declares a ColorChanged event whose arguments expose a Color as SelectedColor. The event has an
 * empty default handler, so it can be raised without a null check.
 */
using System;
using UnityEngine;

public class uScript_uGUIColorPaletteEvent : uScriptEvent
{
    public event EventHandler<ColorChangedEventArgs> ColorChanged = (a, b) => { };

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public class ColorChangedEventArgs : EventArgs
    {
        private readonly Color color;

        public ColorChangedEventArgs(Color color)
        {
            this.color = color;
        }

        public Color SelectedColor
        {
            get { return color; }
        }
    }
}
