/*
 * Plays audio clips sent by animation events through one shared sound configuration.
 */
using Common.Managers.Audio;
using UnityEngine;

namespace Gameplay.Audio
{
    public class AnimationSoundPlayer : MonoBehaviour
    {
        public Sound soundConfig;
        public void Play(AnimationEvent ev)
        {
            if (ev.objectReferenceParameter != null)
            {
                AudioClip clip = ev.objectReferenceParameter as AudioClip;
                if (clip != null)
                {
                    // Overwrites the shared clip, so each event replaces the previous one; objects
                    // that are not clips are ignored.
                    soundConfig.clip = clip;
                    soundConfig.Play();
                }
            }
        }
    }
}
