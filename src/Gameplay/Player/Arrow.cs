/*
 * Flies a physics arrow and reports where it lands. Go must be called first: it stores the
 * callbacks and shot input, fetches the Rigidbody and launches it. Until then FixedUpdate does
 * nothing, because body is null. Each physics step adds wind and extra gravity and, in flight,
 * turns the arrow along its velocity. The first collision removes the body and collider, parents
 * the arrow to what it struck and sends a HitInfo to the enemy or scenery callback by layer. On
 * Wood or Stone tags it also starts a damped quiver.
 */
using UnityEngine;

namespace Gameplay.Player
{
	[RequireComponent(typeof(ArrowSmudge))]
	public class Arrow : MonoBehaviour
	{
		public delegate void OnHit(ShootingManager.ShootInput input, HitInfo hitInfo);
		
		public class HitInfo
		{
			public Arrow arrow;
			public Vector3 hitPoint;
			public Vector3 hitDir;
			public Vector3 hitNormal;
			public GameObject hitGameObject;
		}

		private enum Mode
		{
			WAITING_FOR_INIT,
			FLYING,
			HIT
		}

		public Transform transformToShake;
		public MeshRenderer arrowRenderer;
		public float gravityAdditionalPower = 0.5f;
		private Rigidbody body;
		private Animator arrowAnimator;
		private ArrowSmudge arrowSmudge;
		private float wind;
		private ShootingManager.ShootInput input;
		OnHit onHitEnemy;
		OnHit onHitScenery;
		private Mode mode = Mode.WAITING_FOR_INIT;
		private float shakeStartTime;
		private float shakeLength;
		private bool hitHardSurface = false;
		private const float EP = 2.718281828f;

		public void Go(ShootingManager.ShootInput input, OnHit onHitEnemy, OnHit onHitScenery)
		{
			this.onHitEnemy = onHitEnemy;
			this.onHitScenery = onHitScenery;
			this.input = input;
			float speed = input.speed;
			wind = input.wind;
			body = GetComponent<Rigidbody>();
			body.AddForce(transform.forward * speed, ForceMode.Impulse);
			mode = Mode.FLYING;
		}

		void FixedUpdate()
		{
			if (body != null)
			{
				// Wind is a sideways acceleration along the arrow's right, so it ignores mass. The
				// extra gravity uses ForceMode.Force and does depend on mass: for a mass of 1 it
				// adds half of Physics.gravity as acceleration.
				body.AddForce(transform.right * wind * GlobalConfig.get.windMaxPower, ForceMode.Acceleration);
				body.AddForce(gravityAdditionalPower * Physics.gravity, ForceMode.Force);
				
				if (mode == Mode.FLYING)
				{
					LookAtVelocityDirPlusRandom();
				}
			}
			// The hit destroys body, so the quiver runs outside the body check.
			else if (mode == Mode.HIT && hitHardSurface)
			{
				Shake();
			}
		}

		void LookAtVelocityDirPlusRandom()
		{
			// Below 1 unit per second the facing is left alone. The Lerp weight of 0 returns the
			// velocity direction unchanged.
			if (body.velocity.magnitude > 1)
			{
				Vector3 randomDir = Vector3.Lerp(body.velocity.normalized, Random.insideUnitSphere, 0);
				body.MoveRotation(Quaternion.LookRotation(randomDir, Vector3.up));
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
			var damp = GlobalConfig.get.arrowHitShakePower * Mathf.Cos(timeElapsed / shakeLength) *
				Mathf.Pow(EP, -(Mathf.Abs(timeElapsed) * GlobalConfig.get.arrowHitShakeDamp));
			return damp;
		}

		void OnCollisionEnter(Collision collision)
		{
			// Once the destroyed body compares equal to null, later collisions stop here.
			if (body == null)
			{
				return;
			}

			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
			Destroy(body);
			Destroy(GetComponent<Collider>());
			
			GetComponent<ArrowSmudge>().StopShowingLine();
			
			transform.SetParent(collision.collider.transform, true);

			var hitInfo = new HitInfo
			              {
				              arrow = this,
				              hitPoint = transform.position,
				              hitDir = transform.forward,
				              hitNormal = collision.contacts[0].normal,
				              hitGameObject = collision.collider.gameObject
			              };
			Debug.LogWarning("ARROW Layer " + LayerMask.LayerToName(collision.collider.gameObject.layer));
			if (LayerMask.LayerToName(collision.collider.gameObject.layer) == "Enemy")
			{
				// Both callbacks are called without a null check, so Go must receive both.
				onHitEnemy(input, hitInfo);
			}
			else
			{
				onHitScenery(input, hitInfo);
			}


			mode = Mode.HIT;

			transform.LookAt(collision.gameObject.transform.position + Camera.main.transform.forward + Vector3.down / 2f);

			shakeStartTime = Time.time;
			shakeLength = Random.Range(GlobalConfig.get.arrowHitShakeLengthMin, GlobalConfig.get.arrowHitShakeLengthMax);
			// Only these two tags switch on the quiver in FixedUpdate.
			hitHardSurface = (collision.gameObject.tag == "Wood" || collision.gameObject.tag == "Stone");
			transformToShake.localEulerAngles = Vector3.zero;
		}
	}
}
