using System.Collections;
using System.Collections.Generic;
using System.Linq;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

public class ParticleNavigator : MonoBehaviour
{
	[Header("Animation Parameters")]
	public float delay = 1.0f;
	public float maxDelay = 1.0f;
	public float minTransformTime = 1.0f;
	public float maxTransformTime = 2.0f;
	public float maxChangeTime = 1.0f;
	public float minChangeTime;
	public float smoothFactor = 30.0f;
	public float spreadFactor = 1.0f;
	public Vector3 targetRotation;

	[Header("Objects")]
	public ParticleNavigator[] others;
	public ParticleSystem[] particleSystems;
	public Animator animator;
	public Transform middle;
	public Transform middle2;
	public Transform destination;

	private Quaternion targetQuaternion;
	private bool isFinished = true;

	private void OnEnable()
	{
		targetQuaternion = Quaternion.Euler(targetRotation);
		StartCoroutine(Implode());
	}

	private IEnumerator Implode()
	{
		isFinished = false;
		var particlesArray = new List<ParticleSystem.Particle[]>(particleSystems.Length);
		for (int j = 0; j < particleSystems.Length; j++)
			particlesArray.Add(new ParticleSystem.Particle[particleSystems[0].main.maxParticles]);

		for (int i = 1; i < particleSystems.Length; i++)
			particleSystems[i].randomSeed = particleSystems[0].randomSeed;

		var timeSinceStart = 0.0f;
		while (timeSinceStart <= delay)
		{
			timeSinceStart += Time.deltaTime;
			for (int j = 0; j < particleSystems.Length; j++)
				particleSystems[j].GetParticles(particlesArray[j]);

			for (int i = 1; i < particleSystems.Length; i++)
				for (int j = 0; j < particlesArray[i].Length; j++)
					particlesArray[i][j].position = particlesArray[0][j].position;

			for (int i = 1; i < particleSystems.Length; i++)
				particleSystems[i].SetParticles(particlesArray[i], particlesArray[i].Length);

			yield return null;
		}

		var goToIdle = false;
		var startPositions = particlesArray[0].Select(particle => Vector3.left).ToArray();
		var particleDelays = new float[particleSystems[0].main.maxParticles];
		var particleTransformTime = new float[particleSystems[0].main.maxParticles];
		var particleChangeTimes = new float[particleSystems[0].main.maxParticles];
		var tangents = new Vector3[particleSystems[0].main.maxParticles];
		var tangents2 = new Vector3[particleSystems[0].main.maxParticles];
		var startRotations = new Quaternion[particleSystems[0].main.maxParticles];
		for (int i = 0; i < particleDelays.Length; i++)
		{
			particleTransformTime[i] = Random.Range(minTransformTime, maxTransformTime);
			particleDelays[i] = Random.Range(0.0f, maxDelay);
			particleChangeTimes[i] = Random.Range(minChangeTime, maxChangeTime);
		}

		for (float t = 0.0f; !goToIdle; t += Time.deltaTime)
		{
			var previousPositions = particlesArray[0].Select(particle => particle.position).ToArray();
			for (int j = 0; j < particleSystems.Length; j++)
				particleSystems[j].GetParticles(particlesArray[j]);

			var count = particlesArray[0].Length;
			for (int i = 0; i < count; i++)
			{
				if (particleDelays[i] < t)
				{
					if (startPositions[i] == Vector3.left)
					{
						startPositions[i] = particlesArray[0][i].position;
						startRotations[i] = Quaternion.Euler(particlesArray[0][i].rotation3D);
						tangents[i] = (startPositions[i] - previousPositions[i]) * smoothFactor;
						tangents[i].z = 90.0f;
						tangents2[i] = middle2.position + new Vector3((startPositions[i].x - destination.position.x) * spreadFactor, 0.0f, 0.0f);
					}

					var position = BezierCurveUtils.CalculateBezierPoint(
									   Mathf.Min(1.0f, (t - particleDelays[i]) / particleTransformTime[i]),
									   startPositions[i],
									   tangents[i],
									   tangents2[i],
									   destination.position
					              );
					var slerp = position - previousPositions[i];
					var direction = particlesArray[0][i].position - previousPositions[i];
					var qStart = Quaternion.Euler(particlesArray[0][i].rotation3D);
					var qStartSlerp = Quaternion.Slerp(startRotations[i], targetQuaternion, (t - particleDelays[i]) / particleTransformTime[i]);
					var newPos = previousPositions[i] + Vector3.Lerp(direction, slerp, (t - particleDelays[i]) / particleChangeTimes[i]);
					var newRot = Quaternion.Slerp(qStart, qStartSlerp, (t - particleDelays[i]) / particleChangeTimes[i]);
					for (int j = 0; j < particleSystems.Length; j++)
					{
						particlesArray[j][i].position = newPos;
						if (j == 0)
							particlesArray[j][i].rotation3D = newRot.eulerAngles;
					}
				}
				else
				{
					for (int j = 1; j < particleSystems.Length; j++)
						particlesArray[j][i].position = particlesArray[0][i].position;
				}
			}

			for (int j = 0; j < particleSystems.Length; j++)
				particleSystems[j].SetParticles(particlesArray[j], count);

			yield return null;
			if (t >= maxTransformTime + maxDelay)
			{
				isFinished = true;
				goToIdle = true;
				for (int i = 0; i < others.Length; i++)
					goToIdle = goToIdle && others[i].isFinished;
				if (goToIdle)
					animator.SetTrigger("Idle");
			}
		}
	}
}
