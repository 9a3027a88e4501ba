/*
 * Drives an arrow that outside code moves instead of physics, then finds where it landed and makes
 * it quiver. While the arrow flies, an outside caller runs UpdateForward each step. GetHit then
 * raycasts along that heading, snaps the arrow to what it finds, parents it there and reports a
 * HitInfo through onArrowHit. wasHit splits the two phases: it freezes UpdateForward and starts
 * the damped shake in FixedUpdate.
 */
using System;
using Gameplay;
using Gameplay.Enemies;
using Gameplay.Player;
using UnityEngine;

public class FakeArrow : MonoBehaviour
{
	public Action<Arrow.HitInfo> onArrowHit;
	private Vector3 lastPosition;
	bool wasHit = false;

	public Transform transformToShake;
	private float shakeStartTime;
	private float shakeLength;
	private const float EP = 2.718281828f;

	public void UpdateForward()
	{
		if (!wasHit)
		{
			// Points the arrow along its displacement since the last recorded position. Before the
			// first move, lastPosition is the world origin.
			transform.forward = (transform.position - lastPosition);
			if (Vector3.Distance(transform.position, lastPosition) > 0)
			{
				lastPosition = transform.position;
			}
		}
	}

	void FixedUpdate()
	{
		if (wasHit)
		{
			Shake();
		}
	}

	void Shake()
	{
		if (Time.time < shakeStartTime + GlobalConfig.get.arrowHitShakeDuration)
		{
			float timeElapsed = Time.time - shakeStartTime;
			float damp = Damp(timeElapsed);
			transformToShake.localEulerAngles = new Vector3(0, damp, 0);
		}
	}

	private float Damp(float timeElapsed)
	{
		// Mathf.Pow(EP, x) approximates e^x, so the angle is power·cos(t/shakeLength)·e^(−t·damp).
		// At t = 0 it equals arrowHitShakePower, and the envelope then decays toward zero.
		var damp = GlobalConfig.get.arrowHitShakePower * Mathf.Cos(timeElapsed / shakeLength) *
		           Mathf.Pow(EP, -(Mathf.Abs(timeElapsed) * GlobalConfig.get.arrowHitShakeDamp));
		return damp;
	}

	RaycastHit GetTarget(Vector3 start, Vector3 direction, float length = 1.0f, bool canHitEnemy = true)
	{
		var mask = canHitEnemy
			           ? LayerMask.GetMask("Enemy", "Obstacles")
			           : LayerMask.GetMask("Obstacles");
		var hits = Physics.RaycastAll(start, direction, length, mask);
		// Enemy hits are checked before sorting, so any enemy on the ray wins over a nearer
		// obstacle.
		foreach (var hit in hits)
		{
			if (hit.collider.GetComponentInParent<Enemy>() == true)
			{
				return hit;
			}
		}

		if (hits.Length > 0)
		{
			Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
			return hits[0];
		}

		return new RaycastHit();
	}

	public void GetHit(Vector3 hitPoint, Transform enemyTransform)
	{
		Arrow.HitInfo hitInfo = new Arrow.HitInfo();
		// The ray starts 5 units behind the arrow and runs 10, so it covers 5 units on either side
		// of the arrow's current position.
		Vector3 start = transform.position - transform.forward.normalized * 5;
		RaycastHit hit = GetTarget(start, transform.forward, 10, enemyTransform != null);

		// If nothing is found, the arrow is destroyed and onArrowHit is never called.
		if (hit.collider == null)
		{
			Destroy(gameObject);
			return;
		}

		hitInfo.hitGameObject = hit.collider.gameObject;
		hitInfo.hitDir = transform.forward.normalized;
		hitInfo.hitPoint = transform.position = hit.point;
		hitInfo.hitNormal = hitInfo.hitDir;
		transform.SetParent(hit.collider.transform, true);

		var enemy = hit.collider.GetComponentInParent<Enemy>();
		if (enemy != null && !enemy.isDead)
		{
			hitInfo.hitGameObject = hit.collider.gameObject;
		}

		wasHit = true;

		shakeStartTime = Time.time;
		shakeLength = UnityEngine.Random.Range(GlobalConfig.get.arrowHitShakeLengthMin, GlobalConfig.get.arrowHitShakeLengthMax);

		// Expects an ArrowSmudge on the same object.
		GetComponent<ArrowSmudge>().StopShowingLine();

		transform.LookAt(transform.position + Camera.main.transform.forward + Vector3.down / 2f);

		if (onArrowHit != null)
		{
			onArrowHit.Invoke(hitInfo);
		}
	}
}
