/*
 * Base enemy component. It tracks hit points, drives an assigned movement every fixed step, and
 * scores hits by where they land relative to a head sphere and two body spheres around a heart
 * point. At death, hits and kills stop the movement and can hand the body to physics with an
 * impulse. Subclasses react through the OnSpawn, OnHit and OnPathEnd hooks and may override Kill
 * and Dispose. Point thresholds and knockback strength come from GlobalConfig.
 */
using Gameplay.Enemies.Movements;
using UnityEngine;

namespace Gameplay.Enemies
{
    public class Enemy : MonoBehaviour
    {
        [Header("Hit spheares")]
        public Transform bestTargetTransform;
        public Transform worstTargetTransform;
        public Transform Center
        {
            get
            {
                if (bestTargetTransform == null)
                {
                    return null;
                }
                return bestTargetTransform;
            }
        }
        public Transform headTargetTransform;

        public float overalSize = 2;
        public float smallSize = 0.5f;
        public float headSize = 0.5f;

        public bool lookAtCameraBack = false;
        public bool addRigidbodyOnDeath = false;
        public bool forbiddenToShoot = false;

        /// <summary>
        /// Inverse of the scoring: picks a local point that would earn roughly the given points.
        /// Values above pointsHeart map to the heart point and values above pointsHead map to the
        /// head. Any other value maps to a spot on the line from the heart toward
        /// worstTargetTransform.
        /// </summary>
        public Vector3 GetLocalPositionForPoints(float points)
        {
            if (points > BetterSingleton<GlobalConfig>.get.pointsHeart)
            {
                return transform.InverseTransformPoint(bestTargetTransform.position);
            }
            else if (points > BetterSingleton<GlobalConfig>.get.pointsHead)
            {
                return transform.InverseTransformPoint(headTargetTransform.position);
            }
            else
            {
                points = 100 - points;

                // With points 60, smallSize 0.5 and overalSize 2, points becomes 40 and dist is
                // 0.5 + 1.5 × 0.4 = 1.1 units from the heart.
                float dist = smallSize + (overalSize - smallSize) * (points / 100);
                Vector3 fromCenter = bestTargetTransform.position + (worstTargetTransform.position - bestTargetTransform.position).normalized * dist;
                return transform.InverseTransformPoint(fromCenter);
            }
        }

        [Header("Other settings")]
        public uint maxHp = 1;
        uint hp;

        protected EnemyMovement movement;
        public int mobId = 0;

        private void OnEnable()
        {
            // Re-enabling the object restores full hp before the spawn hook runs.
            hp = maxHp;
            OnSpawn();
            if (lookAtCameraBack)
            {
                // Turns the enemy so its forward axis points opposite to the main camera's forward
                // direction.
                transform.rotation = Quaternion.LookRotation(-Camera.main.transform.forward);
            }
        }

        public void AssignAndInitializeMovement(EnemyMovement movementInPrefab)
        {
            movement = MovementsManager.get.GetInstantiatedMovement(movementInPrefab);
            movement.InitMovement(this);
        }

        public void GotHit(Vector3 hitPoint, Vector3 hitDir)
        {
            // OnHit runs after the decrement, so overrides see the new isDead value. The movement
            // is dropped and the rigidbody added only after the hook.
            hp--;
            OnHit();

            if (isDead)
            {
                if (movement != null)
                {
                    movement.StopMovement(this);
                    movement = null;
                }

                if (addRigidbodyOnDeath)
                {
                    AddRigidbody(hitPoint, hitDir);
                }
            }
        }

        private void AddRigidbody(Vector3 hitPoint, Vector3 hitDir)
        {
            Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();
            rigidbody.AddForceAtPosition(hitDir * BetterSingleton<GlobalConfig>.get.enemyKnockoffPower, hitPoint, ForceMode.Impulse);
        }

        /// <summary>
        /// The head sphere is checked first, so a point inside both the head and heart spheres
        /// scores as a head hit.
        /// </summary>
        public int GetPointsForHitIn(Vector3 hitPoint, Vector3 hitNormal)
        {
            var distForHead = Vector3.Distance(hitPoint, headTargetTransform.position);
            if (distForHead <= headSize)
            {
                return BetterSingleton<GlobalConfig>.get.pointsHead;
            }

            var distForHeart = Vector3.Distance(hitPoint, bestTargetTransform.position);
            if (distForHeart <= smallSize)
            {
                return BetterSingleton<GlobalConfig>.get.pointsHeart;
            }

            distForHeart = Mathf.Clamp(distForHeart, 0, overalSize);
            // Beyond smallSize the distance is scaled to 0..1 across the outer band. With
            // smallSize 0.5 and overalSize 2, a hit 1.25 units away gives 0.5, halfway between
            // pointsMinBody and pointsMaxBody. Anything beyond overalSize gives pointsMinBody, and
            // the int cast truncates the result.
            distForHeart = Mathf.Clamp((distForHeart - smallSize) / (overalSize - smallSize), 0f, 1f);

            var resultPoints = Mathf.Lerp(
                BetterSingleton<GlobalConfig>.get.pointsMinBody, 
                BetterSingleton<GlobalConfig>.get.pointsMaxBody,
                1f - distForHeart);
            return (int)resultPoints;
        }
        private void FixedUpdate()
        {
            if (movement != null)
            {
                movement.UpdateMovement(this);
                // When the movement reports its end, it is stopped and cleared before OnPathEnd,
                // which by default disposes the enemy.
                if (movement.HasEnded(this))
                {
                    movement.StopMovement(this);
                    movement = null;
                    OnPathEnd();
                }
            }
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public virtual void Dispose()
        {
            Destroy(gameObject);
        }

        public virtual void ApplyCurrentSpeed(float currentSpeed)
        {

        }

        public bool isDead { get { return hp == 0; } }

        public bool isWounded { get { return hp < maxHp; } }

        public virtual bool IsAgressor { get { return false; } }

        protected virtual void OnSpawn() { }
        protected virtual void OnHit() { }

        protected virtual void OnPathEnd()
        {
            Dispose();
        }

        private Renderer meshRenderer;
        /// <summary>
        /// Cached in Awake, and looked up again lazily if the cache is empty.
        /// </summary>
        public Renderer Renderer
        {
            get
            {
                if (meshRenderer == null)
                {
                    meshRenderer = GetComponentInChildren<Renderer>();
                }
                return meshRenderer;
            }
        }

        public virtual void Kill(Vector3 hitPoint)
        {
            // Sets hp to zero directly, so one call kills at any hp; the knockback impulse uses a
            // fixed Vector3.one direction.
            hp = 0;
            if (movement != null)
            {
                movement.StopMovement(this);
                movement = null;
            }

            if (addRigidbodyOnDeath)
            {
                AddRigidbody(hitPoint, Vector3.one);
            }
        }

        private void Awake()
        {
            meshRenderer = GetComponentInChildren<Renderer>();
        }

        /// <summary>
        /// Green and red spheres show the heart and outer body radii, and yellow shows the head
        /// radius used by GetPointsForHitIn.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (bestTargetTransform != null && headTargetTransform != null && this != null)
            {
                var before = Gizmos.color;
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(bestTargetTransform.position, smallSize);
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(bestTargetTransform.position, overalSize);
                Gizmos.color = before;

                Gizmos.color = Color.yellow;
                Gizmos.DrawWireSphere(headTargetTransform.position, headSize);
                Gizmos.color = before;
            }
        }
    }
}
