/*
 * Counts time each frame and, after lifeTime seconds, returns this object to the pool named
 * PoolName.
 */
using UnityEngine;

public class RecycleParticle : MonoBehaviour {

	public string PoolName;
	public float  lifeTime;
	private float lifePadding;

	void Update () {
	
		lifePadding += Time.deltaTime;

		if (lifePadding >= lifeTime) {
			lifePadding = 0;
			PathologicalGames.PoolManager.Pools[PoolName].Despawn (this.transform);
		}
	}
}
