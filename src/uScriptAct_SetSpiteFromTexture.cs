/*
 * Replaces an Image's sprite with a new Sprite built from the whole texture, pivoted at its
 * centre, at 100 pixels per unit.
 */
using UnityEngine;
using UnityEngine.UI;
[NodePath("Actions/uGUI")]
[FriendlyName("Set Sprite from Texture")]
public class uScriptAct_SetSpiteFromTexture : uScriptLogic {

    public
    bool
    Out {
        get {
            return true;
        }
    }

    public
    void
    In(GameObject imageObject, Texture2D textureSprite) {
        Image caveImage = imageObject.GetComponent<Image>();
        caveImage.sprite = Sprite.Create(textureSprite, new Rect(0, 0, textureSprite.width, textureSprite.height), new Vector2(0.5f, 0.5f), 100.0f);
    }
}
