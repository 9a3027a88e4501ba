using Gameplay.Audio;
using UnityEngine;

namespace Common.Audio
{
    /// <summary>
    /// Gives the clip of each GameSound from the EnumToClip table beside it.
    /// </summary>
    [RequireComponent(typeof(EnumToClip))]
    public class ClipsManager : BetterSingleton<ClipsManager>
    {
        private EnumToClip clips;

        private void Awake()
        {
            clips = GetComponent<EnumToClip>();
        }

        public AudioClip GetClipFor(GameSound sound)
        {
            return clips.GetValueFor(sound);
        }
    }
}
