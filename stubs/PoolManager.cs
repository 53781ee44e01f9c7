// Stand-in for PathologicalGames' PoolManager: named pools that spawn copies of their prefabs and keep despawned ones for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>The pools of the scene, by their object's name.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	/// <summary>A pool in the scene, named by its object: its prefabs are spawned by name, as children of its object.</summary>
	public class SpawnPool : MonoBehaviour
	{
		public List<Transform> prefabs = new List<Transform>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		void Awake() => PoolManager.Pools[name] = this;
		void OnDestroy() => PoolManager.Pools.Remove(name);

		/// <summary>An active instance of the named prefab: a despawned one again, or a new copy.</summary>
		public Transform Spawn(string prefabName)
		{
			Transform prefab = prefabs.Find(p => p.name == prefabName);
			foreach (var pair in prefabOf)
				if (pair.Value == prefab && pair.Key && !pair.Key.gameObject.activeSelf)
				{
					pair.Key.gameObject.SetActive(true);
					return pair.Key;
				}
			Transform inst = (Transform)Instantiate(prefab, transform);
			prefabOf[inst] = prefab;
			return inst;
		}

		/// <summary>Deactivates the instance and keeps it under the pool for reuse.</summary>
		public void Despawn(Transform inst)
		{
			inst.parent = transform;
			inst.gameObject.SetActive(false);
		}

		public void Despawn(Transform inst, float seconds) => StartCoroutine(DespawnLater(inst, seconds));

		IEnumerator DespawnLater(Transform inst, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (inst) Despawn(inst);
		}
	}
}
