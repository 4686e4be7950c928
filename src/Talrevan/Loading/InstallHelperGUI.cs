/*
 * Writes installer status messages into a single Text, where each setter replaces the previous
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.Loading
{
    public class InstallHelperGUI : MonoBehaviour
    {
        public Text text;

        public void SetNotLoaded()
        {
            text.text = "Не загружено!";
        }

        public void SetGuiError()
        {
            text.text = "Ошибка!";
        }

        public void SetUpdateCheckError()
        {
            text.text = "Не смог проверить обновления!";
        }

        public void SetGuiLoaded()
        {
            text.text = "Загружено";
        }           
    

        public void UpdateProgress(float progress)
        {
            text.text = ProgressTextFromFloat(progress);
        }

        public static string ProgressTextFromFloat(float progress)
        {
            // Turns a 0..1 fraction into a percentage with default float formatting; for example,
            // 0.25 gives "25%".
            return (progress * 100) + "%";
        }

        public void SetCheckResult(RelevanceResult result)
        {
            // The result argument is not read, so the message is always the same.
            text.text = "Есть новая версия";
        }
    }
}
