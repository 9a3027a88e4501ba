// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public enum ParticleSystemScalingMode
	{
		Hierarchy,
		Local,
		Shape
	}

	// Simulates nothing: a system never has live particles.
	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Vector3 rotation3D;
		}

		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public int maxParticles
			{
				get { return system.maxParticles; }
				set { system.maxParticles = value; }
			}

			public ParticleSystemScalingMode scalingMode
			{
				get { return system.scalingMode; }
				set { system.scalingMode = value; }
			}
		}

		int maxParticles = 1000;
		ParticleSystemScalingMode scalingMode = ParticleSystemScalingMode.Local;
		public uint randomSeed;
		public float duration = 5;
		public MainModule main { get { return new MainModule(this); } }

		public void Play()
		{
		}

		public int GetParticles(Particle[] particles)
		{
			return 0;
		}

		public void SetParticles(Particle[] particles, int size)
		{
		}
	}
}
