namespace Gameplay
{
	/// <summary>
	/// Cast to int, the id ParticlesSpawner registers each prefab under.
	/// </summary>
	public enum ParticleType
	{
		BLOOD,
		GROUND
	}
}
