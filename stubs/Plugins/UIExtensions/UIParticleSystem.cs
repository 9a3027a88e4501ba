// Stand-in for UI Extensions' UIParticleSystem (see README): it would draw a particle system into the UI; the engine stand-in draws nothing, so it only keeps its settings.
namespace UnityEngine.UI.Extensions
{
	public class UIParticleSystem : MaskableGraphic
	{
		public ParticleSystem pSystem;
		Vector3 scale = Vector3.one;
		bool drawing;

		/// <summary>
		/// Scale applied to the particles drawn, against the canvas scale.
		/// </summary>
		public void SetScaleMatrix(float x, float y, float z)
		{
			scale = new Vector3(x, y, z);
		}

		public void Initialize()
		{
			if (pSystem == null)
				pSystem = GetComponent<ParticleSystem>();
		}

		public void SetEnabled(bool value)
		{
			drawing = value;
		}
	}
}
