/*
 * Forwards the local player's aim and shots to ServerBetting. While the monitor is running, a
 * coroutine sends the monitored weapon's pitch and yaw about every 0.3 seconds, and static
 * PlayerWeapon and PlayerArchery events relay weapon swaps, shots and hits. StartPlayer subscribes
 * to those events and launches the loop; StopPlayer ends the loop and unsubscribes. Awake
 * publishes the instance through Instance.
 */
using System.Collections;
using Common.Utils;
using Gameplay;
using Gameplay.Enemies;
using Gameplay.Enemies.Movements;
using Gameplay.Player;
using Brarimex.Xcraft.Server;
using UnityEngine;

public class PlayerMonitor : MonoBehaviour
{
    public enum PlayerState
    {
        NOT_INITIALIZED,
        RUNNING,
        STOPPED
    }

    public GameObject objectToMonitor;

    public PlayerState playerState;

    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened monitor.
    /// </summary>
    public static PlayerMonitor Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    [ContextMenu("Initialize player")]
    public void Initialize(GameObject newObjectToMonitor = null)
    {
        if (newObjectToMonitor != null)
        {
            OnWeaponChange(newObjectToMonitor.transform);
        }
    }

    [ContextMenu("Start player")]
    public void StartPlayer()
    {
        // Removing each handler before adding it stops repeated StartPlayer calls from subscribing
        // twice. The subscriptions are renewed even when the monitor is already running.
        PlayerWeapon.onWeaponCreated -= OnWeaponChange;
        PlayerWeapon.onWeaponCreated += OnWeaponChange;
        PlayerArchery.OnShoot -= OnShoot;
        PlayerArchery.OnShoot += OnShoot;
        PlayerArchery.OnHit -= OnArrowHit;
        PlayerArchery.OnHit += OnArrowHit;
        // A call made while already running returns here instead of starting another UpdatePlayer
        // loop.
        if (playerState == PlayerState.RUNNING)
        {
            return;
        }
        playerState = PlayerState.RUNNING;
        StartCoroutine(UpdatePlayer());
    }

    private void OnWeaponChange(Transform newWeapon)
    {
        if (newWeapon != null)
        {
            objectToMonitor = newWeapon.gameObject;
        }
    }

    private IEnumerator UpdatePlayer()
    {
        // The state is checked only between waits. After StopPlayer the loop exits at its next
        // check without sending another rotation.
        while (playerState == PlayerState.RUNNING)
        {
            UpdateRotation();
            yield return new WaitForSeconds(0.3f);
        }
    }

    [ContextMenu("StopPlayer")]
    public void StopPlayer()
    {
        // A NOT_INITIALIZED monitor keeps that state; only a running monitor is marked STOPPED.
        if (playerState == PlayerState.RUNNING)
        {
            playerState = PlayerState.STOPPED;
        }
        PlayerWeapon.onWeaponCreated -= OnWeaponChange;
        PlayerArchery.OnShoot -= OnShoot;
        PlayerArchery.OnHit -= OnArrowHit;
    }

    private void UpdateRotation()
    {
        if (objectToMonitor == null)
        {
            return;
        }
        // Unity reports Euler angles in degrees from 0 to 360, so a slight upward tilt arrives as
        // an x near 350 rather than -10.
        BetterSingleton<ServerBetting>.get.SendRotationInfo(objectToMonitor.transform.eulerAngles.x, objectToMonitor.transform.eulerAngles.y);
    }

    private void OnShoot(Vector3 direction, float power)
    {
        BetterSingleton<ServerBetting>.get.ShootArow(direction, power);
    }

    private void OnArrowHit(int mobId, int score, Vector3 point)
    {
        EnemiesSpawnersManager eManager = BetterSingleton<EnemiesSpawnersManager>.get;
        var mob = eManager.GetMob(mobId);
        // When the mob is found, the hit point is converted into the mob's local space so the
        // server receives a position relative to it. Otherwise the world point is sent unchanged.
        if (mob != null) point = mob.transform.InverseTransformPoint(point);
        BetterSingleton<ServerBetting>.get.OnHit(mobId, score, point);
    }

    private void CreateDebugObject(Enemy enemy, Vector3 localPoint)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        go.transform.localScale = Vector3.one * 0.5f;
        Renderer renderer = go.transform.GetComponent<Renderer>();
        renderer.material.color = Color.blue;
        go.transform.position = enemy.transform.TransformPoint(localPoint);
    }
}
