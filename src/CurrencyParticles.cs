/*
 * Places a particle effect using start, middle and end positions and drives it with Animator
 * triggers; subclasses add sound by overriding PlaySound.
 */
using UnityEngine;

public class CurrencyParticles : MonoBehaviour {
    public GameObject particles;
    public Transform middlePoin;
    public Transform endPoint;
    public Animator animator;

    const string BURST_TRIGGER = "Burst";

    public void SetParticles(Vector3 position, Vector3 middlePos, Vector3 endPos)
    {
        particles.transform.position = position;
        middlePoin.position = middlePos;
        endPoint.position = endPos;
    }

    public void PlayParticles()
    {
        // Idle is reset first so a pending Idle trigger cannot override the burst.
        animator.ResetTrigger("Idle");
        animator.SetTrigger(BURST_TRIGGER);
        PlaySound();
    }

    public void StopParticles()
    {
        animator.SetTrigger("Idle");
    }

    protected virtual void PlaySound()
    {

    }


}
