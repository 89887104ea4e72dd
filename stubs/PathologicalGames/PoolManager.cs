// Small working replacement of PathologicalGames' PoolManager (it can't be had here): named pools that
// reuse despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	/// <summary>Registers itself under poolName in Awake.</summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName;

		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		readonly Dictionary<Transform, List<Transform>> idle = new Dictionary<Transform, List<Transform>>();

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		/// <summary>Reuses a despawned instance of the prefab or instantiates one, places and activates it.</summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			List<Transform> free;
			if (!idle.TryGetValue(prefab, out free))
				idle[prefab] = free = new List<Transform>();
			Transform instance;
			if (free.Count > 0)
			{
				instance = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
				instance.position = pos;
				instance.rotation = rot;
			}
			else
			{
				instance = (Transform)Object.Instantiate(prefab, pos, rot);
				prefabOf[instance] = prefab;
			}
			instance.gameObject.SetActive(true);
			return instance;
		}

		/// <summary>Deactivates the instance and keeps it for reuse.</summary>
		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			idle[prefabOf[instance]].Add(instance);
		}
	}
}
