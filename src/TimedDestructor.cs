/*
 * Destroys its GameObject when the first Animation found in its children stops playing or, if
 * there is none, after LiveTime seconds.
 */
using UnityEngine;
using System.Collections;

public class TimedDestructor : MonoBehaviour {
    float LiveTime = 10;
    Animation anim;
    void Start()
    {
        anim = GetComponentInChildren<Animation>();
        if (anim == null)
            StartCoroutine(TimedDestroy());
        else
            StartCoroutine(AnimEventDestroy());
    }

    System.Collections.IEnumerator AnimEventDestroy()
    {
        // Checked once per frame; if the animation is not playing at the first check, the object
        // is destroyed on that frame.
        while (anim.isPlaying)
        {
            yield return null;
        }
        Destroy(gameObject);
    }

    System.Collections.IEnumerator TimedDestroy()
    {
        // Scaled time, so the countdown stops while Time.timeScale is 0.
        yield return new WaitForSeconds(LiveTime);
        Destroy(gameObject);
    }

}
