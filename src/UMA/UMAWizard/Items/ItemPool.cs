/*
 * Keeps a stack of inactive instances for each prefab so items can be reused. Start fills each
 * stack with capacity copies through PlaceInPool; GetFromPool pops one and activates it, and
 * PlaceInPool pushes one back. Objects are matched to their pool only by a GameObject name equal
 * to the prefab's name.
 */
using UnityEngine;

namespace UMA.UMAWizard.Items
{
	// item pool
	[System.Serializable]
	public class ItemPool : MonoBehaviour
	{

		[System.Serializable]
		public class ItemInPool
		{
			public GameObject prefab;
			public GameObject[]	pool;
			public int capacity;
			/// <summary>
			/// available is the stack top: slots 0 to available-1 hold pooled objects.
			/// </summary>
			public int available;			// available in pool
		}

		public ItemInPool[] itemsInPool;

		void Start() {
			int i;
			for (i=0;i<itemsInPool.Length;i++) {
				ItemInPool	iip = itemsInPool[i];
				iip.pool = new GameObject[iip.capacity];
				int j;
				for (j=0;j<iip.capacity;j++) {
					GameObject	obj = Instantiate (iip.prefab) as GameObject;
					// Instantiate appends "(Clone)" to the name; resetting it lets PlaceInPool
					// match this object to its prefab.
					obj.name = iip.prefab.name;
					PlaceInPool(obj);
				}
			}
		}

		public bool PlaceInPool(GameObject item) {
			int itemidx;
			for(itemidx=0; itemidx<itemsInPool.Length; itemidx++) {
				if (itemsInPool[itemidx].prefab.name == item.name) {
					item.SetActive(false);
					item.transform.parent = gameObject.transform;
					if (item.rigidbody!=null)
					{
						item.rigidbody.velocity = Vector3.zero;
					}
					itemsInPool[itemidx].pool[itemsInPool[itemidx].available++] = item;
					return true;
				}
			}
			return false;
		}

		public	GameObject GetFromPool(string itemname, bool onlyIfAvailable) {
			int itemidx;
			for (itemidx=0; itemidx<itemsInPool.Length; itemidx++) {
				GameObject prefabobj = itemsInPool[itemidx].prefab;
				if (prefabobj.name == itemname) {
					if (itemsInPool[itemidx].available>0) {
						// Pops from the top: with capacity 3 right after Start, available is 3, so
						// this takes pool[2] and leaves available at 2.
						GameObject obj = itemsInPool[itemidx].pool[--itemsInPool[itemidx].available];
						obj.transform.parent = null;
						obj.SetActive(true);
						return obj;
					} else {
						if (!onlyIfAvailable) {
							GameObject	obj = Instantiate (itemsInPool[itemidx].prefab) as GameObject;
							// Combined with the "(Clone)" that Instantiate adds, this name never
							// equals the prefab's, so PlaceInPool returns false for such an
							// object.
							obj.name = obj.name + "_not_in_pool";
							return obj;
						}
					}
				}
			}
			return null;
		}

	}
}
