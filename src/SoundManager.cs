/*
 * Plays short effects over a pool of AudioSources and music over one dedicated source, with each
 * configured sound pairing a clip and a volume. Effects take the first idle pooled source, so a
 * sound is dropped when every source is busy. The MangoSound overload also skips a clip that is
 * already playing. Muting comes from a PlayerPrefs flag and is applied to the pool and the music
 * source in Start and whenever SetSoundMuted is called. The static instance is set in Start.
 */
using UnityEngine;
using Gameplay;

public class SoundManager : MonoBehaviour
{
    [System.Serializable]
    public class MangoSound
    {
        public AudioClip clip;
        /// <summary>
        /// Applied to the chosen source on each play, replacing whatever volume that source had.
        /// </summary>
        [Range(0, 1)] public float volume = 1;
    }

    public AudioSource[] sources;
    public AudioSource musicSource;

    [Header("Sound effects")] public MangoSound buttonClick;
    public MangoSound windowPop;
    public MangoSound softCurrencyParticles;
    public MangoSound hardCurrencyParticles;
    public MangoSound mainScreenMusic;
    public MangoSound miniRoundStart;
    public MangoSound pullButton;

    public MangoSound shortCast;
    public MangoSound mediumCast;
    public MangoSound longCast;
    public MangoSound ticking;
    public MangoSound slideInGear;
    public MangoSound noHardCurrency;

    [Header("GearScreen")] public MangoSound equipGear;
    public MangoSound upgradeGear;

    [Header("Round summary")] public MangoSound roundWin;

    public MangoSound roundSummaryStars;
    public MangoSound roundSummaryPoints;

    [Header("Game summary")] public MangoSound[] medals;
    public MangoSound winningSound;

    [Header("Chests")] public MangoSound chestAppears;
    public MangoSound openingSong;
    public MangoSound newCardParticles;
    public MangoSound newCardSound;
    public MangoSound newGear;
    public MangoSound chestClick;

    [Header("Powerplay selection")] public MangoSound ppEquip;
    public MangoSound ppUnequip;

    [Header("Shop")] public MangoSound buyConfirmation;

    [Header("Powerplays")] public MangoSound reeling;
    public MangoSound inktopus;
    public MangoSound electricEel;

    public static SoundManager instance;
    public const string soundEnabledPlayerPrefsKey = "sound_enabled";

    private void Awake()
    {
    }

    public bool IsSoundEnabled
    {
        // Defaults to enabled when the key is absent. Any stored value other than 1 counts as
        // disabled.
        get { return PlayerPrefs.GetInt(soundEnabledPlayerPrefsKey, 1) == 1; }
    }

    // Start is called before the first frame update
    private void Start()
    {
        instance = this;
        SetSoundMuted();
    }

    /// <summary>
    /// Unlike the MangoSound overload, this one leaves the source's volume as its last play set it
    /// and does not check for the clip already playing.
    /// </summary>
    public void PlaySingle(AudioClip clip, bool loop = false)
    {
        foreach (AudioSource source in sources)
        {
            if (source.isPlaying == false)
            {
                source.clip = clip;
                source.Play();
                source.loop = loop;
                break;
            }
        }
    }

    public void PlaySingle(MangoSound sound, bool loop = false)
    {
        foreach (AudioSource source in sources)
        {
            // If the same clip is already sounding on any pooled source, nothing new starts, which
            // prevents overlapping copies.
            if (source.isPlaying && source.clip == sound.clip)
            {
                return;
            }
        }
        foreach (AudioSource source in sources)
        {
            if (source.isPlaying == false)
            {
                source.clip = sound.clip;
                source.volume = sound.volume;
                source.Play();
                source.loop = loop;
                break;
            }
        }
    }

    /// <summary>
    /// Stops every pooled source holding the clip, whether or not it is playing.
    /// </summary>
    public void StopSound(AudioClip clip)
    {
        foreach (AudioSource source in sources)
        {
            if (source.clip == clip)
            {
                source.Stop();
            }
        }
    }

    public void StopSound(MangoSound sound)
    {
        foreach (AudioSource source in sources)
        {
            if (source.clip == sound.clip)
            {
                source.Stop();
            }
        }
    }

    /// <summary>
    /// Reads the preference each time, so call it after changing the key for the change to take
    /// effect.
    /// </summary>
    public void SetSoundMuted()
    {
        bool isMuted = !IsSoundEnabled;
        foreach (AudioSource source in sources)
        {
            source.mute = isMuted;
        }

        musicSource.mute = isMuted;
    }

    /// <summary>
    /// This overload keeps the music source's previous volume.
    /// </summary>
    public void PlayMusic(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void PlayMusic(MangoSound sound)
    {
        musicSource.clip = sound.clip;
        musicSource.volume = sound.volume;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }

    /// <summary>
    /// Chooses music from the level config for the room's scene bundle, using the AudioClip
    /// overload, so the volume is left unchanged.
    /// </summary>
    public void PlayFisheryMusic(RoomModel roomModel)
    {
        var config = BetterSingleton<LevelsManager>.get.GetCurrentLevelConfig(roomModel.sceneBundle);
        PlayMusic(config.musicClip);
    }
}
