/*
 * Places pooled items at spawn points whenever dirty is set, and spins spawned items about the up
 * axis each frame when rotate is on. Awake takes the ItemPool from the same GameObject and sets
 * dirty from spawnOnStart. Setting dirty again later respawns the items, destroying any item that
 * a new one replaces. spawnPoint and itemName are matched by index, so itemName must be at least
 * as long as spawnPoint.
 */
using UnityEngine;
using UMA;
using UMA.UMAWizard.Items;

namespace UMA.UMAWizard.Scene
{
	[System.Serializable]
	public class SpawnItems: MonoBehaviour
	{
		public ItemPool itemPool;
		public GameObject[] spawnPoint;
		public string[] itemName;
		public GameObject[] spawnedItems;
		public GameObject spawnedItemsContainer;
		public bool spawnIfNotAvailable = false;
		public bool makePickable = false;
		/// <summary>
		/// The rotation speed in degrees per second, since each frame turns by step times
		/// deltaTime; at 120 an item makes one full turn every 3 seconds.
		/// </summary>
		public float step = 120.0f;
		public bool rotate = false;
		public bool spawnOnStart = false;
		public bool dirty = false;
		private GameObject lastitem;

		void Awake()
		{
			itemPool = this.gameObject.GetComponent<ItemPool>();
			lastitem = null;
			spawnedItems = null;
			dirty = spawnOnStart;
		}

		void Update()
		{
			// Rotate spawned items
			if (rotate && spawnedItems != null) {
				for (int i = 0; i < spawnedItems.Length; i++) {
					if (spawnedItems [i] == null) {
						continue;
					}
					// Only items still parented to the container spin, or items with no parent
					// when there is no container, so an item moved under another parent stops
					// rotating.
					if (spawnedItemsContainer != null) {
						if (spawnedItems [i].transform.parent == spawnedItemsContainer.transform) {
							spawnedItems [i].transform.Rotate (Vector3.up, step * Time.deltaTime);
						}
					} else {
						if (spawnedItems [i].transform.parent == null) {
							spawnedItems [i].transform.Rotate (Vector3.up, step * Time.deltaTime);
						}
					}
				}
			}

			// Should items spawn
			if (dirty && itemPool != null) {
				// Make sure we have an array
				if (spawnedItems == null) {
					// The array is sized from spawnPoint only when it is missing or empty, so
					// later changes to the length of spawnPoint are not reflected in it.
					spawnedItems = new GameObject[spawnPoint.Length];
				} else if (spawnedItems.Length == 0) {
					spawnedItems = new GameObject[spawnPoint.Length];
				};
				for (int i = 0; i < spawnPoint.Length; i++) {
					lastitem = itemPool.GetFromPool(itemName[i],!spawnIfNotAvailable);
					// When the pool returns nothing, the item already at that spawn point is kept.
					if (lastitem != null) {
						// Clear previous item if any
						if (spawnedItems[i] != null) {
							Destroy(spawnedItems[i]);
						}
						// Set current item
						spawnedItems [i] = lastitem;

						// Parent the spawned item
						if (spawnedItemsContainer != null) {
							spawnedItems [i].transform.parent = spawnedItemsContainer.transform;
						}
						// Position the spawned item
						spawnedItems [i].transform.position = spawnPoint [i].transform.position;
						spawnedItems [i].transform.rotation = spawnPoint [i].transform.rotation;
							
						// Should we make this item pickable?
						if (makePickable) {
							spawnedItems [i].AddComponent<PickItem> ();
						}
					}
				}
				// Cleared after one pass, so spawning happens once per time dirty is set.
				dirty = false;
			}
		}
	}
}
