/*
 * Holds one verbatim string of comma-separated, fully qualified type names, exposed through the
 * public Types field and carrying no other state or logic.
 */
using System;

public class uScriptUserTypes
{
    public String Types = @"Daltalia.UI.ComboBox, Daltalia.UI.DynamicContainer, UnityEngine.UI.Scrollbar, UnityEngine.QualitySettings, UnityEngine.UI.Slider, Daltalia.UI.DynamicRangeScrollbar, Daltalia.UI.InputField, UnityEngine.UI.InputField, UnityEngine.RectTransform, Daltalia.UI.TreeViewImpl, uGUIViewPointsWholeUiView, Daltalia.ObjectsLibrary.LibraryObject, Daltalia.VirtualTours.VirtualTourSequence";
}
