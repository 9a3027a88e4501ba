/*
 * Places a lure object on a rod bone or a line bone and plays particle triggers with matching
 * clips for the splash, catch, reel-in and lost moments. SetupRodBone stores the rod bone,
 * attaches the lure there and reads the mute setting. SetupLineBone only stores its bone, so it
 * must run before AttachToLine. Detach hides the lure and puts it back under the parent it had in
 * Awake. The animation methods play clips on the object's own AudioSource, each replacing the clip
 * before it. Accuracy bonus sounds go through the global sound manager instead.
 */
using UnityEngine;

public class LureAnimationController : MonoBehaviour
{
    [SerializeField]
    private Animator fishParticlesAnimator;

    [Header("Sounds")]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip fishInSound;
    [SerializeField]
    private AudioClip fishSplashSound;
    [SerializeField]
    private AudioClip fishOutSound;

    [SerializeField]
    private AudioClip fishLostSound;
    [SerializeField]
    private AudioClip wrongFishSound;

    public AudioClip awesomeSound;
    public AudioClip perfectSound;
    public AudioClip greatSound;
    public AudioClip biteSound;

    public AudioClip bobberUnderWaterSound;

    /// <summary>
    /// Trigger hashes are computed once per instance, so SetTrigger calls skip the string lookup.
    /// </summary>
    private readonly int SPLASH_TRIGGER = Animator.StringToHash("Splash");
    private readonly int CATCH_TRIGGER = Animator.StringToHash("Catch");
    private readonly int FIGHT_TRIGGER = Animator.StringToHash("Fight");
    private readonly int REEL_IN_TRIGGER = Animator.StringToHash("ReelIn");

    /// <summary>
    /// Parent recorded in Awake; Detach returns the lure here.
    /// </summary>
    private Transform defaultTransform;

    private Transform rodLureBoneTransform;

    private Transform lineLureBoneTransform;

    public void SetupRodBone(Transform rodLureBoneTransform)
    {
        this.rodLureBoneTransform = rodLureBoneTransform;
        AttachToRod();
        // The mute state is read only here, at setup, from the sound manager's current setting.
        audioSource.mute = !SoundManager.instance.IsSoundEnabled;
    }

    public void SetupLineBone(Transform lineLureBoneTransform)
    {
        this.lineLureBoneTransform = lineLureBoneTransform;
    }

    public void ReleaseFromRod()
    {
        Detach();
    }

    public void OnLineFellIntoWater()
    {
        Detach();
    }

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        defaultTransform = transform.parent;
    }

    public void AttachToRod()
    {
        gameObject.SetActive(true);
        SetParent(rodLureBoneTransform);
        // SetParent leaves scale untouched, so each attach method sets its own: 4 on the rod bone,
        // 1 on the line bone.
        transform.localScale = new Vector3(4f, 4f, 4f);
    }

    public void AttachToLine()
    {
        gameObject.SetActive(true);
        SetParent(lineLureBoneTransform);
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void SetParent(Transform parent)
    {
        // With worldPositionStays false the local transform is kept, then zeroed, so the lure sits
        // exactly on the bone's origin with no rotation.
        transform.SetParent(parent, false);
        transform.localPosition = new Vector3(0f, 0f, 0f);
        transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    private void Detach()
    {
        gameObject.SetActive(false);
        SetParent(defaultTransform);
    }

    public void FishSplashAnimation()
    {
        SetAudioAndPlay(fishInSound, false);
        fishParticlesAnimator.SetTrigger(SPLASH_TRIGGER);
    }

    public void FishCatchAnimation()
    {
        // The catch clip loops until a later SetAudioAndPlay replaces it or StopAnimationAndSound
        // stops it.
        SetAudioAndPlay(fishSplashSound, true);
        fishParticlesAnimator.SetTrigger(CATCH_TRIGGER);
    }

    public void FishFightAnimation()
    {
        fishParticlesAnimator.SetTrigger(FIGHT_TRIGGER);
    }

    public void FishReelInAnimation()
    {
        SetAudioAndPlay(fishOutSound, false);
        fishParticlesAnimator.SetTrigger(REEL_IN_TRIGGER);
    }

    public void StopAnimationAndSound()
    {
        audioSource.Stop();
        // The ReelIn trigger is reused to end the particle animation.
        fishParticlesAnimator.SetTrigger(REEL_IN_TRIGGER);
    }

    public void FishLostAnimation()
    {
        SetAudioAndPlay(fishLostSound, false);
        fishParticlesAnimator.SetTrigger(REEL_IN_TRIGGER);
    }

    public void FishLostSound()
    {
        SetAudioAndPlay(fishLostSound, false);
    }

    public void WrongFishSound()
    {
        SetAudioAndPlay(wrongFishSound, false);
    }

    public void PlayBobberUnderWaterSound()
    {
        SetAudioAndPlay(bobberUnderWaterSound, false);
    }

    public void PlayAccuracyBonusSound(AccuracyBonus accuracyBonus)
    {
        // Each id maps to one clip and any other id plays nothing. The global sound manager is
        // used, so the lure's current clip keeps playing.
        if (accuracyBonus.id == 3)
        {
            GlobalManager.instance.soundManager.PlaySingle(awesomeSound, false);
        }
        else if (accuracyBonus.id == 4)
        {
            GlobalManager.instance.soundManager.PlaySingle(perfectSound, false);
        }
        else if (accuracyBonus.id == 2)
        {
            GlobalManager.instance.soundManager.PlaySingle(greatSound, false);
        }
        else if (accuracyBonus.id == 5)
        {
            GlobalManager.instance.soundManager.PlaySingle(biteSound, false);
        }
    }

    /// <summary>
    /// Always restarts playback, even when the same clip is already playing.
    /// </summary>
    private void SetAudioAndPlay(AudioClip clip, bool loop)
    {
        audioSource.loop = loop;
        audioSource.clip = clip;
        audioSource.Play();
    }
}
