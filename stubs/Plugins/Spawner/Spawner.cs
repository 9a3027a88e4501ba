// Stand-in for the Spawner object pool (see README): spawning instantiates (or takes a copy made by Prespawn), despawning destroys.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Spawner
{
	static readonly Dictionary<GameObject, Stack<GameObject>> prespawned = new Dictionary<GameObject, Stack<GameObject>>();

	/// <summary>
	/// The pool name only sorts copies into named pools in the original; here there is one pool per prefab.
	/// </summary>
	public static GameObject CreateSpawn(GameObject prefab, Vector3 position, Quaternion rotation, string poolName = null, Action<GameObject> spawnedAction = null)
	{
		GameObject go = null;
		Stack<GameObject> copies;
		if (prespawned.TryGetValue(prefab, out copies))
		{
			while (go == null && copies.Count > 0)
				go = copies.Pop();
		}
		if (go != null)
		{
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.SetActive(true);
		}
		else
			go = Object.Instantiate(prefab, position, rotation);
		spawnedAction?.Invoke(go);
		return go;
	}

	public static GameObject CreateSpawn(GameObject prefab, Vector3 position, Quaternion rotation, Action<GameObject> spawnedAction)
	{
		return CreateSpawn(prefab, position, rotation, null, spawnedAction);
	}

	public static void Despawn(GameObject go)
	{
		Object.Destroy(go);
	}

	/// <summary>
	/// Makes count inactive copies for later spawns.
	/// </summary>
	public static void Prespawn(GameObject prefab, int count)
	{
		Stack<GameObject> copies;
		if (!prespawned.TryGetValue(prefab, out copies))
			prespawned[prefab] = copies = new Stack<GameObject>();
		for (int i = 0; i < count; i++)
		{
			GameObject copy = Object.Instantiate(prefab);
			copy.SetActive(false);
			copies.Push(copy);
		}
	}
}
