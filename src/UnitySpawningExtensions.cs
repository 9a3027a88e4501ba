/*
 * Adds extension methods so any GameObject can be spawned, despawned or prespawned by calling them
 * directly on the object. Each method only forwards its arguments to the matching Spawner call and
 * returns that call's result unchanged.
 */
using UnityEngine;

using System;

public static class UnitySpawningExtensions
{
    public static GameObject Spawn(this GameObject go, Vector3 position, Quaternion rotation, string poolName)
    {
        return Spawner.CreateSpawn(go, position, rotation, poolName);
    }

    public static GameObject Spawn(this GameObject go, Vector3 position, Quaternion rotation)
    {
        return Spawner.CreateSpawn(go, position, rotation);
    }

    /// <summary>
    /// The callback overloads pass the action straight through, so Spawner decides when it runs.
    /// </summary>
    public static GameObject Spawn(this GameObject go, Vector3 position, Quaternion rotation, Action<GameObject> spawnedAction)
    {
        return Spawner.CreateSpawn(go, position, rotation, spawnedAction);
    }

    public static GameObject Spawn(this GameObject go, Vector3 position, Quaternion rotation, string poolName, Action<GameObject> spawnedAction)
    {
        return Spawner.CreateSpawn(go, position, rotation, poolName, spawnedAction);
    }

    public static void Despawn(this GameObject go)
    {
        Spawner.Despawn(go);
    }

    public static void PreSpawn(this GameObject go, int count)
    {
        Spawner.Prespawn(go, count);
    }
}
