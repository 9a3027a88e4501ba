using UnityEngine;

/// <summary>
/// Plays a clip forward or backward by sampling it on this object each frame.
/// </summary>
public class PlayAnimationSample : MonoBehaviour
{
    public AnimationClip clip;

    private float time;
    private float direction;

    /// <summary>
    /// Puts the object in the clip's first frame.
    /// </summary>
    public void Init()
    {
        time = 0f;
        direction = 0f;
        clip.SampleAnimation(gameObject, time);
    }

    public void PlayForward()
    {
        direction = 1f;
    }

    public void PlayBackward()
    {
        direction = -1f;
    }

    private void Update()
    {
        if (direction == 0f)
        {
            return;
        }

        time = Mathf.Clamp(time + direction * Time.deltaTime, 0f, clip.length);
        clip.SampleAnimation(gameObject, time);

        // Stops at either end of the clip.
        if (time == 0f || time == clip.length)
        {
            direction = 0f;
        }
    }
}
