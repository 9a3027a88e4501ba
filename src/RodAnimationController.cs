/*
 * Drives the rod and reel Animators: triggers for cast, reel-in, idle and fish lost, float
 * parameters for reel speed, left/right and cast speed, and the weights of the Down and Shake
 * layers. SetAnimators must run before the other animator calls. It caches both animators and the
 * layer indices and hooks ReleaseLure to the rod's AnimationEventWrapper. Init stores the callback
 * that ReleaseLure forwards to when that event fires. CastAnimation, ReelInAnimation and
 * IdleAnimation first start a one-second fade of the floats and layer weights back to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RodAnimationController : MonoBehaviour
{
    private static readonly string SHAKE_LAYER = "Shake";
    private static readonly string DOWN_LAYER = "Down";

    private static readonly int IDLE_TRIGGER_PARAMETER_HASH = Animator.StringToHash("Idle");
    private static readonly int CAST_TRIGGER_PARAMETER_HASH = Animator.StringToHash("Cast");
    private static readonly int REEL_IN_TRIGGER_PARAMETER_HASH = Animator.StringToHash("ReelIn");

    private static readonly int REEL_SPEED_FLOAT_PARAMETER_HASH = Animator.StringToHash("ReelSpeed");
    private static readonly int LEFT_RIGHT_FLOAT_PARAMETER_HASH = Animator.StringToHash("LeftRight");
    private static readonly int CAST_SPEED_FLOAT_PARAMETER_HASH = Animator.StringToHash("CastSpeed");
    private static readonly int CAST_STATE_NAME_HASH = Animator.StringToHash("Cast");
    private static readonly int FISH_LOST_TRIGGER_PARAMETER_HASH = Animator.StringToHash("FishLost");

    private static readonly string TURN_REEL_LAYER = "TurnReel";

    [Header("Reel rotation speed")]
    [Range(0f, 1f)]
    public float reelingSpeedForward = 1f;
    [Range(0f, 1f)]
    public float reelingSpeedBackward = 1f;

    /// <summary>
    /// Scale the left/right value in SetLeftRight: negative and zero values use the left one,
    /// positive values the right one.
    /// </summary>
    [Range(0f, 1f)]
    public float leftRotationMultiplier;
    [Range(0f, 1f)]
    public float rightRotationMultiplier;

    [Header("Rod shake parameters")]
    [Range(0f, 0.25f)]
    public float shakeInterval = 0.1f;
    [Range(0f, 1f)]
    public float shakeStrength = 1f;
    [Range(0f, 1f)]
    public float lowHPShakeInterval = 0.1f;
    [Range(0f, 1f)]
    public float lowHPShakeStrength = 1f;

    /// <summary>
    /// SetShakeLayerWeight divides by this, so a time equal to it gives full shake weight.
    /// </summary>
    public float fullShakeTime = 1f;

    public Transform rodLineEndTransform;

    public Transform lureBoneTransform;

    [Header("Sounds")]
    public List<AudioClip> reelingSounds;
    public AudioClip castSound;

    private GameObject rodStart;

    /// <summary>
    /// Captured in SetAnimators from the parent's local rotation when there is a parent, otherwise
    /// from this transform.
    /// </summary>
    public Quaternion initialRotation;

    private int turnReelLayerIndex;
    private int shakeLayerIndex;
    private int downLayerIndex;

    private Animator rodAnimator;
    private Animator reelAnimator;

    private Action onReleaseLure;

    private AudioSource audioSource;

    public GameObject RodStart
    {
        get
        {
            // Looked up lazily by child name and cached once found; if it is not found, the lookup
            // repeats on each access.
            if (rodStart == null)
            {
                rodStart = gameObject.GetChildRecursively("RodRoot");
            }

            return rodStart;
        }
    }

    public void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void SetAnimators(Animator rodAnimator, Animator reelAnimator)
    {
        audioSource.mute = !SoundManager.instance.IsSoundEnabled;
        this.rodAnimator = rodAnimator;
        this.reelAnimator = reelAnimator;

        AnimationEventWrapper animationEventWrapper = rodAnimator.gameObject.GetComponent<AnimationEventWrapper>();
        // Each call adds another subscription, so calling SetAnimators twice with the same
        // animator makes ReleaseLure fire twice per event.
        animationEventWrapper.onEvent += ReleaseLure;

        shakeLayerIndex = rodAnimator.GetLayerIndex(SHAKE_LAYER);
        downLayerIndex = rodAnimator.GetLayerIndex(DOWN_LAYER);

        if (transform.parent != null)
        {
            initialRotation = transform.parent.localRotation;
        }
        else
        {
            initialRotation = transform.localRotation;
        }
    }

    public void Init(Action onReleaseLure)
    {
        this.onReleaseLure = onReleaseLure;
    }

    public void CastAnimation(float castingSpeed)
    {
        // The fade is started before the trigger, so the floats ease to zero over the next second
        // while the cast plays.
        ResetAnimation();

        rodAnimator.SetTrigger(CAST_TRIGGER_PARAMETER_HASH);
        reelAnimator.SetTrigger(CAST_TRIGGER_PARAMETER_HASH);

        PlayCastingSound(castingSpeed);
    }

    private void PlayCastingSound(float castingSpeed)
    {
        // The thresholds are midpoints between the min/avg and avg/max speeds. With min 0, avg 10
        // and max 20: below 5 is short, 5 up to below 15 is medium, and 15 or more is long.
        if (castingSpeed < ((Model.Get.avgCastingSpeed + Model.Get.minCastingSpeed) / 2))
        {
            GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.shortCast, false);
        }
        else if (castingSpeed < (Model.Get.avgCastingSpeed + Model.Get.maxCastingSpeed) / 2)
        {
            GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.mediumCast, false);
        }
        else
        {
            GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.longCast, false);
        }
    }

    public void ReelInAnimation()
    {
        ResetAnimation();

        // A trigger stays set until a transition consumes it, so clearing Idle stops a queued Idle
        // from overriding the reel-in.
        rodAnimator.ResetTrigger(IDLE_TRIGGER_PARAMETER_HASH);
        rodAnimator.SetTrigger(REEL_IN_TRIGGER_PARAMETER_HASH);
    }

    public void IdleAnimation()
    {
        ResetAnimation();

        rodAnimator.SetTrigger(IDLE_TRIGGER_PARAMETER_HASH);
    }

    public void FishLostAnimation()
    {
        rodAnimator.SetTrigger(FISH_LOST_TRIGGER_PARAMETER_HASH);
    }

    public void SetReelSpeed(float speed)
    {
        reelAnimator.SetFloat(REEL_SPEED_FLOAT_PARAMETER_HASH, speed);
    }

    /// <summary>
    /// reelZoneSize must lie strictly between 0 and 1, because the two branches divide by it and by
    /// 1 minus it.
    /// </summary>
    public void SetReelSpeed(float aggression, float reelZoneSize)
    {
        float speed = 0;

        // Gives 0.5 at aggression 0.5, falling linearly to 0 at aggression 0 and at aggression 1.
        float pointOnLine = -Mathf.Abs(aggression - 0.5f) + 0.5f;
        float k = 0;
        float b = 0;
        // Inside the zone centred on 0.5 the speed rises from 0 at the zone edge to
        // reelingSpeedForward at the centre. With zone 0.2 and forward 1: k = 10 and b = -4, so
        // 0.5 gives 1 and 0.4 gives 0. Outside the zone, with backward 1: k = 2.5 and b = -1, so 0
        // gives -1 and 0.4 gives 0. The speed is therefore continuous and changes sign at the zone
        // edges.
        if (aggression >= (0.5f - reelZoneSize / 2) && aggression <= (0.5f + reelZoneSize / 2))
        {
            k = (2 * reelingSpeedForward) / reelZoneSize;
            b = -reelingSpeedForward * (1 - reelZoneSize) / reelZoneSize;
        }
        else
        {
            k = (2 * reelingSpeedBackward) / (1 - reelZoneSize);
            b = -reelingSpeedBackward;
        }

        speed = k * pointOnLine + b;
        reelAnimator.SetFloat(REEL_SPEED_FLOAT_PARAMETER_HASH, speed);
    }

    public void SetLeftRight(float leftRight, float progress)
    {
        // From progress 0.5 the value shrinks linearly to 0 at progress 1; progress 0.75 halves
        // it.
        if (progress >= 0.5f)
        {
            leftRight = leftRight * (1f - progress) / 0.5f;
        }

        if (leftRight <= 0f)
        {
            leftRight = leftRotationMultiplier * leftRight;
        }
        else
        {
            leftRight = rightRotationMultiplier * leftRight;
        }

        rodAnimator.SetFloat(LEFT_RIGHT_FLOAT_PARAMETER_HASH, leftRight);
    }

    public void SetCastSpeed(float castSpeed)
    {
        rodAnimator.SetFloat(CAST_SPEED_FLOAT_PARAMETER_HASH, castSpeed);
        reelAnimator.SetFloat(CAST_SPEED_FLOAT_PARAMETER_HASH, castSpeed);
    }

    public void SetDownLayerWeight(float weight)
    {
        rodAnimator.SetLayerWeight(downLayerIndex, weight);
    }

    public void SetShakeLayerWeight(float time)
    {
        // Clamped to 0..1; with fullShakeTime 1, a time of 0.5 gives weight 0.5 and any time from
        // 1 upward gives 1.
        rodAnimator.SetLayerWeight(shakeLayerIndex, Mathf.Clamp01(time / fullShakeTime));
    }

    public void PlayReelingSound(int index)
    {
        // The index must be valid for reelingSounds. The clip loops and is not restarted when it
        // is already playing.
        SetAudioAndPlay(reelingSounds[index], true);
    }

    public void StopAudio()
    {
        audioSource.Stop();
    }

    public void ReleaseLure()
    {
        if (onReleaseLure != null)
        {
            onReleaseLure();
        }
    }

    public void ResetAnimation()
    {
        // The current values are snapshotted as the fade's starting points.
        float reelSpeed = reelAnimator.GetFloat(REEL_SPEED_FLOAT_PARAMETER_HASH);
        float leftRight = rodAnimator.GetFloat(LEFT_RIGHT_FLOAT_PARAMETER_HASH);
        float down = rodAnimator.GetLayerWeight(downLayerIndex);
        float shake = rodAnimator.GetLayerWeight(shakeLayerIndex);

        // Each call starts a separate coroutine, and earlier fades are not stopped here.
        StartCoroutine(ResetAnimationCo(1f, reelSpeed, leftRight, down, shake));
    }

    private IEnumerator ResetAnimationCo(float time, float reelSpeed, float leftRight, float down, float shake)
    {
        var t = 0f;
        while (t < time)
        {
            // Yields first, so the first change lands on the next frame. Clamping t to time makes
            // the last pass use p = 1 and set exact zeros.
            yield return null;
            t = Mathf.Min(t + Time.deltaTime, time);
            var p = t / time;

            reelAnimator.SetFloat(REEL_SPEED_FLOAT_PARAMETER_HASH, Mathf.Lerp(reelSpeed, 0, p));
            rodAnimator.SetFloat(LEFT_RIGHT_FLOAT_PARAMETER_HASH, Mathf.Lerp(leftRight, 0, p));
            rodAnimator.SetLayerWeight(downLayerIndex, Mathf.Lerp(down, 0, p));
            rodAnimator.SetLayerWeight(shakeLayerIndex, Mathf.Lerp(shake, 0, p));
        }
    }

    private void SetAudioAndPlay(AudioClip clip, bool value)
    {
        // The clip is not restarted when it is the same as the current one and still playing, so a
        // looping reel sound keeps playing across repeated calls.
        if (audioSource.clip != clip || !audioSource.isPlaying)
        {
            audioSource.loop = value;
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
