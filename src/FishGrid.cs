using System.Reflection;
using UnityEngine;

/// <summary>
/// Fish AI on the Grid: Grid.Update calls Move on each enabled fish, which steers by the grid
/// field, food and the fish it follows, then hands the speed on to FishSpine.
/// </summary>
[RequireComponent(typeof(FishSpine))]
public class FishGrid : MonoBehaviour
{
	/// <summary>
	/// How strongly food pulls the fish (0..1).
	/// </summary>
	public float sensitivity = 0.5f;
	public float smellRadius = 2f;
	public float smellStrength = 1f;
	public float minSpeed = 0.2f;
	public float maxSpeed = 1f;
	/// <summary>
	/// Degrees per second.
	/// </summary>
	public int turningSpeed = 90;
	public bool isSpeedModifierEnabled;
	/// <summary>
	/// Seconds over which speedModifier runs once; it repeats.
	/// </summary>
	public float curveTime = 1f;
	public AnimationCurve speedModifier = AnimationCurve.Linear(0f, 1f, 1f, 1f);

	public bool boids;
	public int boidId;
	public int targetBoidId;
	public float boidWeight;

	[HideInInspector] public int gridId;
	[HideInInspector] public float gridX;
	[HideInInspector] public float gridY;

	private Grid grid;
	private FishSpine spine;
	private float time;

	private void Start()
	{
		spine = GetComponent<FishSpine>();
		grid = FindObjectOfType<Grid>();
		gridId = grid.AddFish(this);
	}

	public void Move()
	{
		Vector2 gridPosition = grid.GetGridPosition(transform.position);
		gridX = gridPosition.x;
		gridY = gridPosition.y;

		Vector2 field = grid.GetValue(transform.position, gridId);
		Vector3 food = grid.GetFoodValue(transform.position);
		Vector3 steer = new Vector3(field.x + food.x * sensitivity, 0f, field.y + food.y * sensitivity);
		if (boids)
		{
			steer += GetBoidDirection() * boidWeight;
		}

		if (steer != Vector3.zero)
		{
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(steer), turningSpeed * Time.deltaTime);
		}
		time += Time.deltaTime;
		float speed = Mathf.Lerp(minSpeed, maxSpeed, steer.magnitude);
		if (isSpeedModifierEnabled)
		{
			speed *= speedModifier.Evaluate(time % curveTime / curveTime);
		}
		Vector3 forward = transform.forward;
		forward.y = 0f;
		transform.position += forward.normalized * speed * Time.deltaTime;
		spine.Move(Mathf.InverseLerp(0f, maxSpeed, speed));
	}

	/// <summary>
	/// Toward the middle of the fish whose boidId is targetBoidId; zero when there are none.
	/// </summary>
	private Vector3 GetBoidDirection()
	{
		Vector3 sum = Vector3.zero;
		int count = 0;
		foreach (FishGrid fish in grid.fishes)
		{
			if (fish != this && fish.boidId == targetBoidId)
			{
				sum += fish.transform.position;
				count++;
			}
		}
		if (count == 0)
		{
			return Vector3.zero;
		}
		Vector3 direction = sum / count - transform.position;
		direction.y = 0f;
		return direction.normalized;
	}

	/// <summary>
	/// Takes the values of the server model: same-named fields, each spread by its variance, the
	/// speed curve from its flat list (time, value, in tangent, out tangent per key), and the
	/// swimming animation of FishSpine.
	/// </summary>
	public void FillBehaviourModel(FishBehaviourModel model)
	{
		foreach (FieldInfo info in GetType().GetFields())
		{
			FieldInfo modelInfo = model.GetType().GetField(info.Name);
			if (modelInfo != null && modelInfo.FieldType == info.FieldType)
			{
				info.SetValue(this, modelInfo.GetValue(model));
			}
		}
		sensitivity += Random.Range(-model.sensitivityVariance, model.sensitivityVariance);
		smellRadius += Random.Range(-model.smellRadiusVariance, model.smellRadiusVariance);
		smellStrength += Random.Range(-model.smellStrengthVariance, model.smellStrengthVariance);
		float speedSpread = Random.Range(-model.speedVariance, model.speedVariance);
		minSpeed += speedSpread;
		maxSpeed += speedSpread;
		turningSpeed += Random.Range(-model.turningVariance, model.turningVariance + 1);
		if (model.speedModifier != null)
		{
			var keys = new Keyframe[model.speedModifier.Count / 4];
			for (int i = 0; i < keys.Length; i++)
			{
				keys[i] = new Keyframe(model.speedModifier[i * 4], model.speedModifier[i * 4 + 1], model.speedModifier[i * 4 + 2], model.speedModifier[i * 4 + 3]);
			}
			speedModifier = new AnimationCurve(keys);
		}
		GetComponent<FishSpine>().FillBehaviourModel(model);
	}
}
