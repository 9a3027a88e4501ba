using System;
using UnityEngine;

namespace Common.Managers.Audio
{
    /// <summary>
    /// A clip with its volume and pitch spread, played on a source of its own.
    /// </summary>
    [Serializable]
    public class Sound
    {
        public AudioClip clip;
        [Range(0, 1)] public float volume = 1;
        /// <summary>
        /// Each play shifts the pitch by a random amount up to this, either way.
        /// </summary>
        public float randomizePitch;

        public void Play()
        {
            Play(null);
        }

        /// <summary>
        /// Plays at the position of the given transform (at the origin for null); the source goes
        /// when the clip ends. Muted as SoundManager mutes its sources.
        /// </summary>
        public void Play(Transform at)
        {
            if (clip == null)
            {
                return;
            }
            var go = new GameObject("Sound");
            if (at != null)
            {
                go.transform.position = at.position;
            }
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.pitch = 1f + UnityEngine.Random.Range(-randomizePitch, randomizePitch);
            source.mute = PlayerPrefs.GetInt(SoundManager.soundEnabledPlayerPrefsKey, 1) != 1;
            source.Play();
            UnityEngine.Object.Destroy(go, clip.length);
        }
    }
}
