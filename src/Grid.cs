/*
 * Builds a vector field over a rectangular area on the XZ plane, measured in fractional grid
 * cells. GetValue and GetFoodValue turn a world position into cell coordinates. GetHeat sums a
 * pull toward the area's center, pushes away from timed particles and from other registered
 * fishes, and an optional push along x away from baitPointX. Each Update calls Move on every
 * enabled registered FishGrid, ages and expires particles and food, then spawns new ones on
 * fixed-period timers. Cell counts come from Start, so the field means nothing before it runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grid : MonoBehaviour {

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

	public int size = 30;

	List<float[,]> heat = new List<float[,]>();
	/// <summary>
	/// Filled in Start: each cell points toward the center, with length equal to its distance from
	/// the center divided by the center-to-corner distance, so 0 in the middle and 1 at the
	/// corners.
	/// </summary>
	public Vector2[,] grid;

	public float width = 1;
	public float height = 1;

	[HideInInspector] public List<FishGrid> fishes = new List<FishGrid>();

	/// <summary>
	/// Cell counts along width and height; the smaller side gets exactly size cells.
	/// </summary>
	[HideInInspector] public int wSize;
	[HideInInspector] public int hSize;

	[HideInInspector] public float fishRadius = 1.5f;

	[HideInInspector] public Vector3 center; 

	/// <summary>
	/// When set, GetValue no longer pulls out-of-bounds positions back, and GetHeat adds a fixed
	/// push along x away from baitPointX.
	/// </summary>
	[HideInInspector] public bool shouldSwimFromBait;
	public float baitPointX;
	float time;

 	List<Particle> particles = new List<Particle>();
	List<Particle> foodParticles = new List<Particle>();
	float foodT;
	int idGen;

	void Awake(){
		fishes.Clear();
	}

	void Start () {
		// Starting at one full period makes the first particle spawn on the first Update with
		// particles enabled.
		time = 1/particleFrequency;
		float minSize = Mathf.Min(width,height);
		// Example: width 60, height 30 and size 30 give a cell size of 1, so wSize is 60 and hSize
		// is 30.
		float wsize = minSize/size;
		wSize = Mathf.RoundToInt(width/wsize);
		hSize = Mathf.RoundToInt(height/wsize);
		grid = new Vector2[wSize,hSize];
		// The first food therefore appears after 1/foodFrequency minus foodTime seconds, 0.9 s
		// with the defaults.
		foodT = foodTime;
		float xOrigin = wSize/2f;
		float yOrigin = hSize/2f;
		for(int i = 0; i < wSize; i++){
			for(int j = 0; j < hSize; j++){
				float length = Mathf.Sqrt(((i-xOrigin)*(i-xOrigin)+(j-yOrigin)*(j-yOrigin)))/Mathf.Sqrt(xOrigin*xOrigin+yOrigin*yOrigin);
				grid[i,j] = new Vector2(xOrigin-i,yOrigin-j).normalized*length;
			}
		}

		center = transform.position+new Vector3(width/2,0,height/2);
	}
	
	public int AddFish(FishGrid fishGrid){
		fishes.Add(fishGrid);
		return fishes.Count-1;
	}
 
	public void RemoveFish(GameObject fish){
		fishes.Remove(fish.GetComponent<FishGrid>());
	}

	public Vector2 GetValue(Vector3 pos, int id){
		pos -= transform.position;
		// Maps local x from 0..width onto 0..wSize-1, and z likewise, so the result can fall
		// outside the grid.
		float i = (pos.x)/(width)*(wSize-1);
		float j = (pos.z)/(height)*(hSize-1);
		if (!shouldSwimFromBait){
			if (i < 0 || i > wSize-1 || j<0 || j > hSize-1){
				Vector2 dir = new Vector2(wSize/2f-i, hSize/2f-j);
				// Example: wSize 60, hSize 30, i 70, j 15 gives dir (-40,0) and length
				// max(10,-15)=10, so (-5,0) is returned, pointing back inside.
				float length = Mathf.Max(Mathf.Abs(dir.x)-wSize/2f,Mathf.Abs(dir.y)-hSize/2f);
				return dir.normalized*length/2;
			}
		}

		return GetHeat(i,j,id);
	}

	public Vector2 GetGridPosition(Vector3 worldPos){
		worldPos -= transform.position;
		float i = (worldPos.x)/(width)*(wSize-1);
		float j = (worldPos.z)/(height)*(hSize-1);
		return new Vector2(i,j);
	}

	public Vector3 GetFoodValue(Vector3 pos){
		pos -= transform.position;
		float i = (pos.x)/(width)*(wSize-1);
		float j = (pos.z)/(height)*(hSize-1);
		return GetFood(i,j);
	}

	Vector3 GetFood(float i, float j){
		Vector2 v = Vector2.zero;
		foreach(Particle p in foodParticles){
			float d = Mathf.Sqrt( (i-p.gridX)*(i-p.gridX)+(j-p.gridY)*(j-p.gridY));
			if (d <= p.gridRadius){
				// Only the first food covering the point counts; the vector points toward its
				// center and grows from 0 there to full strength at its edge.
				v = new Vector2(p.gridX-i,p.gridY-j).normalized*d/p.gridRadius*ParticleFunction(1-Mathf.Clamp01(p.time/foodTime),0.15f);
				// z carries the food id; with no food in range the result is Vector3.zero.
				return new Vector3(v.x,v.y,p.id);
			}
		}
		return Vector3.zero;
	}

	Vector2 GetHeat(float i, float j, int id){
		Vector2 v = Vector2.zero;
		foreach(Particle p in particles){
			float d = Mathf.Sqrt( (i-p.gridX)*(i-p.gridX)+(j-p.gridY)*(j-p.gridY));
			if (d <= p.gridRadius){
				// Each particle pushes away from its center, fading linearly to 0 at its radius
				// and shaped by its age curve.
				v += new Vector2(i-p.gridX,j-p.gridY).normalized*particleStrength*(1-d/p.gridRadius)*ParticleFunction(1-Mathf.Clamp01(p.time/particleLife),0.15f);
			}
		}
		Vector2 g = Vector2.zero;

		// Find fish.
		foreach(FishGrid fish in fishes){
			if (fish.gridId != id){
				// smellRadius is converted from world units to cells; fishes whose gridId equals
				// id are skipped.
				float r = fish.smellRadius/width*(wSize-1);
				float x = (i - fish.gridX);
				float y = (j - fish.gridY);
				float d = Mathf.Sqrt( x*x+y*y);
				if (d <= r){
					g += new Vector2(i-fish.gridX,j-fish.gridY).normalized*fish.smellStrength*(1-d/r);
				}
			}
		}
		float xOrigin = wSize/2f;
		float yOrigin = hSize/2f;
		float length = Mathf.Sqrt(((i-xOrigin)*(i-xOrigin)+(j-yOrigin)*(j-yOrigin)))/Mathf.Sqrt(xOrigin*xOrigin+yOrigin*yOrigin);
		Vector2 grid = new Vector2(xOrigin-i,yOrigin-j).normalized*length;
		// If the bait lies at larger x, the sign is +1 and the push of 1.7 points toward -x, away
		// from it.
		Vector2 b = (shouldSwimFromBait ? Mathf.Sign(baitPointX - GetPosition(i,j).x) * Vector2.left : Vector2.zero)*1.7f;

		return grid+v+g+b;
	}

	/// <summary>
	/// Tent curve: rises from 0 at x=0 to 1 at x=c, then falls to 0 at x=1. With c=0.15, x=0.075
	/// gives 0.5, and so does x=0.575.
	/// </summary>
	float ParticleFunction(float x, float c){
		if (x <= c){
			return x/c;
		}else return (x-1)/(c-1);
	}

	Vector3 GetPosition(float i, float j){
		return transform.position+new Vector3(i/(wSize-1)*width,0,j/(hSize-1)*height);
	}

	void Update(){
		foreach(FishGrid fish in fishes){
			if (fish.enabled) fish.Move();
		}
		foreach(Particle p in particles){
			p.time -= Time.deltaTime;
		}
		// Walking backwards keeps RemoveAt from skipping the element after each removed one.
		for(int i = particles.Count-1; i >= 0; i--){
			if (particles[i].time <= 0){
				particles.RemoveAt(i);
			}
		}
		for(int i = foodParticles.Count-1; i >= 0; i--){
			Particle p = foodParticles[i];
			p.time -= Time.deltaTime;
			if (p.time <= 0){
				foodParticles.RemoveAt(i);
			}
		}
		if (areParticlesEnabled){
			time += Time.deltaTime;
			// Subtracting the period keeps the leftover time, so the average rate stays at
			// particleFrequency, with at most one spawn per frame.
			if (time >= 1/particleFrequency){
				time -= 1/particleFrequency;
				float gridRadius = particleRadius/width*(wSize-1);
				// The integer Random.Range excludes its maximum, so cells run from 0 to wSize-2.
				SpawnParticle(Random.Range(0,wSize-1),Random.Range(0,hSize-1),gridRadius);
			}
		}
		if (isFoodEnabled){
			foodT += Time.deltaTime;
			if (foodT >= 1/foodFrequency){
				foodT -= 1/foodFrequency;
				float gridRadius = foodRadius/width*(wSize-1);
				// Keeps food that many cells away from the edges, e.g. 2 for a radius of 4.
				int edgeOffset = Mathf.FloorToInt(foodRadius/2);
				SpawnFood(Random.Range(edgeOffset,wSize-1-edgeOffset),Random.Range(edgeOffset,hSize-1-edgeOffset),gridRadius,foodTime);
			}
		}
	}

	public void SpawnParticle(Vector3 worldPos, float size, float time){
		// size is a world radius; the world radius computed next converts back to it.
		float gridRadius = size/width*(wSize-1);
		float worldRadius = gridRadius/(wSize-1) * width;
		Vector2 gridPosition = GetGridPosition(worldPos);
		
		Particle p = new Particle();
		// Fractional cell coordinates are truncated toward zero.
		p.gridX = (int)gridPosition.x; 
		p.gridY = (int)gridPosition.y; 
		p.pos = worldPos;
		p.radius = worldRadius; 
		p.gridRadius = gridRadius; 
		p.time = time;
		particles.Add(p);
	}

	void SpawnParticle(int x, int y, float gridRadius){
		Vector3 pos = GetPosition(x,y);
		float worldRadius = gridRadius/(wSize-1) * width;
		Particle p = new Particle();
		p.gridX = x; 
		p.gridY = y; 
		p.pos = pos;
		p.radius = worldRadius; 
		p.gridRadius = gridRadius; 
		p.time = particleLife;
		particles.Add(p);
	}

	void SpawnFood(int x, int y, float gridRadius, float time){
		Vector3 pos = GetPosition(x,y);
		float worldRadius = gridRadius/(wSize-1) * width;
		Particle p = new Particle();
		// Each food gets a new, increasing id.
		p.id = idGen++;
		p.pos = pos;
		p.radius = worldRadius; 
		p.gridRadius = gridRadius; 
		p.gridX = x; 
		p.gridY = y; 
		p.time = time; 
		foodParticles.Add(p);
	}
	
	void OnDrawGizmos(){
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube(transform.position+new Vector3(width/2,0,height/2),new Vector3(width,0.1f,height));
		Gizmos.color = Color.red;
		foreach(Particle p in particles){
			Gizmos.DrawWireSphere(p.pos,p.radius);
		}
		Gizmos.color = Color.green;
		foreach(Particle p in foodParticles){
			Gizmos.DrawWireSphere(p.pos,p.radius);
		}
		Gizmos.color = Color.red;
		if (grid != null){
			for(int k = 0; k < wSize; k++){
				for(int j = 0; j < hSize; j++){
					// Passing -1 excludes only fishes whose gridId is -1.
					Vector2 v = GetHeat(k,j,-1);
					Vector3 v2 = GetFood(k,j);
					// Draws the combined particle and food vector at each cell, in cell units.
					Gizmos.DrawLine(GetPosition(k,j), GetPosition(k+v.x+v2.x,j+v.y+v2.y));
				}
			}
		}
	}

	private class Particle{
		public int id;
		public int gridX;
		public int gridY;
		public Vector3 pos;
		public float gridRadius;
		public float radius;
		/// <summary>
		/// Remaining life in seconds, counted down in Update until the particle is removed.
		/// </summary>
		public float time;
	}

}
