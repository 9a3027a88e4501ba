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
	/// Copies the Grid's values into this component and overwrites what is set here. The Grid
	/// itself is left unchanged.
	/// </summary>
	public void Start(){
		Grid grid = FindObjectOfType<Grid>();

		// Without a Grid, this component keeps its own inspector values.
		if (grid == null){
			Debug.LogError("Grid not found");
			return;
		}

		areParticlesEnabled = grid.areParticlesEnabled;
		particleFrequency = grid.particleFrequency;
		particleRadius = grid.particleRadius;
		particleLife = grid.particleLife;
		particleStrength = grid.particleStrength;

		isFoodEnabled = grid.isFoodEnabled;
		foodFrequency = grid.foodFrequency;
		foodTime = grid.foodTime;
		foodRadius = grid.foodRadius;
	}

}
