/*
 * Sets the sibling Graphic's color to on or off according to the boolean passed in, and does
 * nothing when no Graphic exists; ExecuteInEditMode lets Awake run in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ToggleColor : MonoBehaviour
{
    Graphic graphic;
    public Color on = new Color(1, 1, 1, 1);
    public Color off = new Color(1, 1, 1, 1);

    void Awake()
    {
        graphic = GetComponent<Graphic>();
    }

    public void ToggleGraphicColor(bool toggle)
    {
        if (graphic != null)
        {
            if (toggle)
            {
                graphic.color = on;
            }
            else
            {
                graphic.color = off;
            }
        }
    }
}
