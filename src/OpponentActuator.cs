/*
 * Drives the remote opponent's bow from server messages. Initialize subscribes to three
 * ServerBetting events, builds the bow from the enemy gear prefab paths, finds its spawn points
 * and resets the reload animation; OnDisable drops the subscriptions. A draw message sets the bow
 * holder's aim and a shoot message fires a real arrow through ShootingManager. A scored message
 * turns the holder toward the hit point over 0.2 seconds, then flies a visual arrow along an arc
 * to it and calls onEnd when it lands.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using Game;
using Game.Shooting;
using Gameplay.Player;
using HitInfo = Gameplay.Player.Arrow.HitInfo;
using System;
using System.Collections;
using UnityEngine;

public class OpponentActuator : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened actuator.
    /// </summary>
    public static OpponentActuator instance;
    public Transform weaponHolder;
    private Transform weapon;
    /// <summary>
    /// Current flight target, overwritten on each ShootArrowToTarget call and again every frame
    /// when the target moves.
    /// </summary>
    public Vector3 vEnd;
    public float heightModifier = 100f;
    public float speed = 20f;
    public GameObject arrowPrefab;
    private Gradient arrowSmudgeGradient;
    [HideInInspector]
    public PlayerWeaponAnimator playerWeaponAnimator;

    private Transform arrowSpawnTransform;
    private Transform scopeSpawnTransform;

    private ShootingGameplayGear gear;

    void Awake()
    {
        instance = this;
        playerWeaponAnimator = GetComponent<PlayerWeaponAnimator>();
    }

    public void Initialize()
    {
        // Removing each handler before adding it keeps repeated Initialize calls from subscribing
        // twice.
        ServerBetting.get.onOpponentDrawBow -= OpponentDrawBow;
        ServerBetting.get.onOpponentDrawBow += OpponentDrawBow;

        ServerBetting.get.onOpponentShootArow -= OnOpponentShootArrow;
        ServerBetting.get.onOpponentShootArow += OnOpponentShootArrow;

        ServerBetting.get.onOpponentHit -= OnOpponentHit;
        ServerBetting.get.onOpponentHit += OnOpponentHit;

        CreateWeapon();
        SetGearTransforms();

        // UnloadGameplay reads this gear, so it needs Initialize to have run first.
        this.gear = new ShootingGameplayGear(GameplayContext.Get.gameplayInput.enemyGear);
        playerWeaponAnimator.Reset(gear.bowReloadTime);
    }

    private void CreateWeapon()
    {
        // The previous bow is destroyed so repeated Initialize calls do not stack weapons.
        if (this.weapon != null)
        {
            Destroy(this.weapon.gameObject);
        }

        this.weapon = Instantiate(Resources.Load<GameObject>(GameplayContext.Get.gameplayInput.enemyGear.gear1PrefabPath)).transform;
        // Passing false keeps the prefab's local transform; the local position is then zeroed so
        // the bow sits on the holder.
        this.weapon.SetParent(this.weaponHolder, false);
        this.weapon.GetComponent<PlayerWeaponAttacher>().SetGearAttachments(GameplayContext.Get.gameplayInput.enemyGear);
        // The trail colours come from the LineRenderer on the gear3 prefab and are applied to
        // every visual arrow.
        arrowSmudgeGradient = Resources.Load<GameObject>(GameplayContext.Get.gameplayInput.enemyGear.gear3PrefabPath).GetComponent<LineRenderer>().colorGradient;
        this.weapon.localPosition = Vector3.zero;
    }

    private void OnOpponentHit(OpponentScored msg, Action onEnd)
    {
        // The message's x, y and z form the world point the bow turns toward and the arrow flies
        // to.
        StartCoroutine(BowMoveInterpolator(weaponHolder.transform.eulerAngles, new Vector3((float)msg.Pointx, (float)msg.Pointy, (float)msg.Pointz), onEnd));
    }

    private IEnumerator BowMoveInterpolator(Vector3 startRotation, Vector3 endPoint, Action onEnd)
    {
        float time = 0;
        float maxTime = 0.2f;

        var relativePos = endPoint - weaponHolder.transform.position;
        var rotation = weaponHolder.transform.rotation;
        var newRotation = Quaternion.LookRotation(relativePos);

        // Time over 0.2 s gives the blend factor; Quaternion.Lerp clamps it, so an overshoot on
        // the last frame lands exactly on the target rotation.
        while (time < maxTime)
        {
            time += Time.deltaTime;

            weaponHolder.transform.rotation = Quaternion.Lerp(rotation, newRotation, time / maxTime);

            yield return null;
        }

        StartCoroutine(ShootArrowToTarget(endPoint, onEnd));
    }

    public IEnumerator ShootArrowToTarget(Vector3 endPoint, Action onEnd, Transform movingTarget = null, Action<HitInfo> onArrowHit = null)
    {
        var vStart = this.transform.position;

        if (movingTarget == null)
            vEnd = endPoint;
        else
        {
            // With a moving target, endPoint is in the target's local space and is converted again
            // every frame so the arrow follows it.
            vEnd = movingTarget.TransformPoint(endPoint);
        }

        var halfPoint = Vector3.Lerp(vStart, vEnd, 0.5f);

        float distance = Vector3.Distance(vStart, vEnd);

        this.playerWeaponAnimator.Shoot();

        var arrow = Instantiate(arrowPrefab);
        arrow.GetComponent<LineRenderer>().colorGradient = this.arrowSmudgeGradient;
        this.arrowPrefab.transform.position = this.arrowSpawnTransform.transform.position;

        var fakeArrow = arrow.GetComponent<FakeArrow>();
        fakeArrow.onArrowHit = onArrowHit;

        // The apex lift grows with range: at distance 100 and heightModifier 100 it is 100 × 0.05
        // × e, about 13.6 units, then clamped between the actuator's height and 1000.
        var goldenPoint = halfPoint + Vector3.up * distance * 0.05f * Mathf.Exp(distance / heightModifier);

        goldenPoint.y = Mathf.Clamp(goldenPoint.y, transform.position.y, 1000f);

        // Only the starting orientation uses the apex; the arrow's forward is set to point from
        // the apex toward the actuator.
        arrow.transform.rotation = Quaternion.LookRotation(-(goldenPoint - transform.position), Vector3.up);

        float currentDistance = distance;
        var lastPosition = this.transform.position;
        float time = 0;
        float currentVal = 0;
        arrow.transform.position = vStart;

        float height = 1.0f;

        height = Mathf.Clamp(-1.0f, 1.0f, height);

        // Once progress passes 1, Lerp holds the arrow at vEnd, which ends the loop within 0.01.
        while (currentDistance > 0.01f)
        {
            if (movingTarget != null)
                vEnd = movingTarget.TransformPoint(endPoint);

            time += Time.deltaTime;
            // Progress is distance travelled at speed divided by range: at distance 40 and speed
            // 20 it reaches 1 after 2 seconds.
            currentVal = (1 / Vector3.Distance(vStart, vEnd)) * time * speed;

            var currentPos = Vector3.Lerp(vStart, vEnd, currentVal);
            // Adds a sine bump of up to 1 unit, zero at both ends and highest halfway.
            currentPos.y += Mathf.Sin(Mathf.Clamp01(currentVal) * Mathf.PI) * 1f;

            arrow.transform.position = currentPos;

            fakeArrow.UpdateForward();

            currentDistance = Vector3.Distance(arrow.transform.position, vEnd);
            yield return null;
        }

        // onEnd runs only after the visual arrow reports its hit.
        fakeArrow.GetHit(vEnd, movingTarget);

        onEnd?.Invoke();
    }

    void OnDisable()
    {
        // Skips unsubscribing when ServerBetting is already gone.
        if (ServerBetting.get == null) return;
        ServerBetting.get.onOpponentDrawBow -= OpponentDrawBow;
        ServerBetting.get.onOpponentShootArow -= OnOpponentShootArrow;
        ServerBetting.get.onOpponentHit -= OnOpponentHit;
    }

    private void OpponentDrawBow(OpponentDrawBow obj)
    {
        // Only the x and y Euler angles change; z is kept from the current rotation.
        var rotation = weaponHolder.transform.eulerAngles;
        rotation.x = (float)obj.Pointx;
        rotation.y = (float)obj.Pointz;
        weaponHolder.transform.eulerAngles = rotation;
    }


    private void OnOpponentShootArrow(OpponentShootArow obj)
    {
        // The spawn point is looked up again on every shot, from the current weapon.
        arrowSpawnTransform = this.weapon.FindChildRecursively("arrowSpawn");

        playerWeaponAnimator.Shoot();

        // Direction and speed come straight from the message.
        ShootingManager.ShootInput input = new ShootingManager.ShootInput()
        {
            position = this.arrowSpawnTransform.transform.position,
            direction = new Vector3((float)obj.Dirx, (float)obj.Diry, (float)obj.Dirz),
            wind = GetGlobalWind(),
            speed = obj.Strength
        };

        ShootingManager.get.RequestShoot(input);
    }

    private void SetGearTransforms()
    {
        arrowSpawnTransform = this.weapon.FindChildRecursively("arrowSpawn");
        scopeSpawnTransform = this.weapon.FindChildRecursively("scopeSpawn");
    }

    private float GetGlobalWind()
    {
        return 0;
    }

    public void UnloadGameplay()
    {
        // Uses gear, so Initialize must have run before this.
        this.playerWeaponAnimator.Reset(gear.bowReloadTime);
        this.playerWeaponAnimator.HideWeapon();

    }
}
