/*
 * Copies text from the first Text under a source object onto a target Text. When no target is
 * given, the target object's own Text is used, and the target is returned for caching.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
    public class UpdateTextFromObject : MonoBehaviour
    {
        public Text TextField;

        public static Text UpdateText(Text targetText, GameObject targetObject, string sourceText, GameObject sourceObject)
        {
            if (targetText == null)
            {
                targetText = targetObject.GetComponent<Text>();
            }

            if (targetText != null)
            {
                if (sourceText == null)
                {
                    var sourceTexts = sourceObject == null ? null : sourceObject.GetComponentsInChildren<Text>(true);
                    if (sourceTexts != null && sourceTexts.Length > 0)
                    {
                        sourceText = sourceTexts[0].text;
                    }
                }

                // A missing source text gives an empty string rather than null. A given
                // sourceText, even an empty one, is used as it is.
                targetText.text = sourceText ?? string.Empty;
            }

            return targetText;
        }
        
        public void UpdateText(GameObject source)
        {
            TextField = UpdateText(TextField, gameObject, null, source);
        }
    }
}
