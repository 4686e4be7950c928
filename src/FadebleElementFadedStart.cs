/*
 * Fades a FadeableUIElementMonoBehavior in from zero. Start sets its externalAlpha to 0 and
 * applies it at once. Update then raises alpha linearly over fadeTime seconds and disables itself
 * when done or when the component is missing.
 */
using UnityEngine;
using Daltalia.UI.RelativeToCamera.Fader;

public class FadebleElementFadedStart : MonoBehaviour
{
    FadeableUIElementMonoBehavior fadeableUIElementMonoBehavior;
    float timePases;
    public float fadeTime = 0.5f;

    void Start () {
        fadeableUIElementMonoBehavior = GetComponent<FadeableUIElementMonoBehavior>();
        if (fadeableUIElementMonoBehavior != null)
        {
            fadeableUIElementMonoBehavior.externalAlpha = 0.0f;
            fadeableUIElementMonoBehavior.ProcessExternalUpdate();
        }

        timePases = 0;
    }

    void Update()
    {
	    if (fadeableUIElementMonoBehavior == null)
        {
            enabled = false;
            return;
        }

        timePases += Time.deltaTime;
        if (timePases >= fadeTime)
        {
            timePases = fadeTime;
            enabled = false;
        }
        // With fadeTime 0.5 and 0.1 s elapsed, alpha is 0.2; the clamp above makes the final frame
        // exactly 1.
        fadeableUIElementMonoBehavior.externalAlpha = timePases/fadeTime;
    }
}
