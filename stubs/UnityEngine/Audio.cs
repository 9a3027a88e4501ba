// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get { return 0; } }
	}

	// Plays nothing: a source never reports that it is playing.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool isPlaying { get { return false; } }

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
