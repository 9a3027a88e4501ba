using UnityEngine;

public class GridAttributeOverride : MonoBehaviour {

	[Header("Particles")]
	public bool areParticlesEnabled = true;
	[Range(0.1f,10)]public float particleFrequency = 1;
	[Range(0.1f,10)]public float particleRadius = 4;
	[Range(1,10)]public float particleLife = 1;
	[Range(1,10)]public float particleStrength = 2;

	[Header("Food")]
	public bool isFoodEnabled = true;
	[Range(0.1f,10)]public float foodFrequency = 1;
	[Range(0.1f,10)]public float foodTime = 0.1f;
	[Range(0.1f,10)]public float foodRadius = 4;

	/// <summary>
	/// Copies the values set here into the scene's Grid, overriding its own.
	/// </summary>
	public void Start(){
		Grid grid = FindObjectOfType<Grid>();

		// Without a Grid there is nothing to override.
		if (grid == null){
			Debug.LogError("Grid not found");
			return;
		}

		grid.areParticlesEnabled = areParticlesEnabled;
		grid.particleFrequency = particleFrequency;
		grid.particleRadius = particleRadius;
		grid.particleLife = particleLife;
		grid.particleStrength = particleStrength;

		grid.isFoodEnabled = isFoodEnabled;
		grid.foodFrequency = foodFrequency;
		grid.foodTime = foodTime;
		grid.foodRadius = foodRadius;
	}

}
