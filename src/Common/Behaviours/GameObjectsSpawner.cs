/*
 * Keeps one prefab per int id and clones it on request at a given position and rotation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common.Behaviours
{
	/// <summary>
	/// Instantiates prefabs registered under int ids.
	/// </summary>
	public class GameObjectsSpawner : MonoBehaviour
	{
		private Dictionary<int, GameObject> prefabs = new Dictionary<int, GameObject>();

		public void RegisterPrefab(int id, GameObject prefab)
		{
			// Assigning through the indexer lets a repeated id replace the earlier prefab instead
			// of throwing.
			prefabs[id] = prefab;
		}

		public GameObject Spawn(int id, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
		{
			// An id never registered throws KeyNotFoundException.
			return Instantiate(prefabs[id], position, rotation);
		}
	}
}
