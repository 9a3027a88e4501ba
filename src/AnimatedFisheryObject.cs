/*
 * Fires an Animate trigger, and plays the sound if an AudioSource is set. The first trigger comes
 * after startTimeSeconds, then it repeats after random delays between the min and max settings for
 * as long as the object stays enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatedFisheryObject : MonoBehaviour
{
    private static readonly int ANIMATE_TRIGGER_HASH = Animator.StringToHash("Animate");
    public Animator animator;
    public AudioSource audioSource;

    public float startTimeSeconds = 5;
    public float minDelayTimeSeconds = 1;
    public float maxDelayTimeSeconds = 5;

    void OnEnable()
    {
        StartCoroutine(AnimateCoroutine());
    }

    void OnDisable()
    {
        // Because stopping happens here and starting in OnEnable, each re-enable restarts the
        // cycle with the full start delay.
        StopAllCoroutines();
    }

    IEnumerator AnimateCoroutine()
    {
        yield return new WaitForSeconds(startTimeSeconds);
        Animate();
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(minDelayTimeSeconds, maxDelayTimeSeconds));
            Animate();
        }
    }

    void Animate()
    {
        animator.SetTrigger(ANIMATE_TRIGGER_HASH);
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
