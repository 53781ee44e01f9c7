/*
 * Removes an effect object after destroyTime, either by destroying it or by despawning it to the
 * Main pool.
 */
using UnityEngine;
using PathologicalGames;

public class DestroyFX : MonoBehaviour {
	public bool pool;
	public float destroyTime;
	void Start()
	{
		if(!pool)
			Destroy(gameObject, destroyTime);
		else
		{
			PoolManager.Pools["Main"].Despawn(transform, destroyTime);
		}
	}
}
