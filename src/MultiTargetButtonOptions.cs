/*
 * Tints a button's graphics for each selection state. The graphic on the button's own GameObject
 * fades to the ColorBlock colour, and every child graphic fades to the Alt colour set for that
 * state. MultiTargetButton calls DoStateTransition, which picks the tint and, for the ColorTint
 * transition only, hands it to ColorTween.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiTargetButtonOptions : MonoBehaviour
{
    public enum SelectionState
    {
        Normal, Highlighted, Pressed, Disabled
    }

    /// <summary>
    /// Filled on first use from GetComponentsInChildren, which includes this object's own graphics
    /// and skips inactive children. Graphics added or activated later are not picked up.
    /// </summary>
    private Graphic[] m_graphics;
    protected Graphic[] Graphics
    {
        get
        {
            if(m_graphics == null)
            {
                m_graphics = transform.GetComponentsInChildren<Graphic>();
            }
 
            return m_graphics;
        }
    }
 
    /// <summary>
    /// Alt colours for child graphics, white unless set in the inspector.
    /// </summary>
    public Color AltNormal = Color.white;
    public Color AltHigh = Color.white;
    public Color AltPressed = Color.white;
    public Color AltDisabled = Color.white;
 
    public void DoStateTransition(SelectionState state, bool instant, ColorBlock colors, Selectable.Transition transition,  Graphic targetGraphic)
    {
        Color tintColor;
        switch (state)
        {
            case SelectionState.Normal:
                tintColor = colors.normalColor;
                break;
            case SelectionState.Highlighted:
                tintColor = colors.highlightedColor;
                break;
            case SelectionState.Pressed:
                tintColor = colors.pressedColor;
                break;
            case SelectionState.Disabled:
                tintColor = colors.disabledColor;
                break;
            default:
                tintColor = Color.black;
                break;
        }
 
        // On an inactive object no colours change, though the tint was already chosen.
        if (!gameObject.activeInHierarchy)
            return;
 
        switch (transition)
        {
            case Selectable.Transition.ColorTint:
                // The tint is scaled by the multiplier per channel; for example, a 0.5 grey with
                // multiplier 2 becomes 1.0 white.
                ColorTween(tintColor * colors.colorMultiplier, instant, state, targetGraphic, colors);
                break;
            // Other transition modes only log and change nothing.
            default:
                Debug.Log("bad transition");
                break;
        }
    }
 
    public void ColorTween(Color targetColor, bool instant, SelectionState state, Graphic targetGraphic, ColorBlock colors)
    {
        // Without a target graphic, neither the button's graphic nor its children are tinted.
        if (targetGraphic == null)
        {
            return;
        }
 
        foreach(var graphic in Graphics)
        {
            // The button's own graphic takes the ColorBlock tint, and the loop then skips the alt
            // colour for it.
            if(graphic.gameObject == gameObject)
            {
                // An instant transition uses zero fade time; the fade ignores time scale and
                // includes alpha.
                graphic.CrossFadeColor(targetColor, instant ? 0f : colors.fadeDuration, true, true);
                continue;
            }
 
            // Child graphics use the alt colour of the current state, or black for an unknown
            // state.
            var alt = Color.black;
            switch (state)
            {
                case SelectionState.Normal:
                    alt = AltNormal;
                    break;
                case SelectionState.Highlighted:
                    alt = AltHigh;
                    break;
                case SelectionState.Pressed:
                    alt = AltPressed;
                    break;
                case SelectionState.Disabled:
                    alt = AltDisabled;
                    break;
                default:
                    alt = Color.black;
                    break;
            }
            if (state == SelectionState.Normal)
            {
                graphic.CrossFadeColor(alt, instant ? 0f : colors.fadeDuration, true, true);
            }
            else
            {
                graphic.CrossFadeColor(alt, instant ? 0f : colors.fadeDuration, true, true);
            }
        }
    }
}
