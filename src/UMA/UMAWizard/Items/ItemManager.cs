/*
 * Lets a character pick up and store items. Until a child collider is found, each frame attaches
 * an ItemManagerOwner marker to it that points back here. PickItem on a colliding item finds that
 * marker and calls DoItemPickUp, which raises OnItemPickUp and, when autoPickup is set, passes the
 * object to AddToInventory. AddToInventory reads the item's ItemTag and forwards the object, its
 * matched ItemType and its weight to the InventoryManager fetched in Start.
 */
using System;
using UnityEngine;
using UMA;

namespace UMA.UMAWizard.Items
{
	// Item management. Handle items like weapons,...
	[ExecuteInEditMode]
	public class ItemManager : MonoBehaviour
	{

		/// <summary>
		/// State codes are positions in ItemStateNames: 0 is Away, 1 is Use 1, 2 is Use 2 and 3 is
		/// Pick up.
		/// </summary>
		public	const	int	ITEM_STATE_AWAY = 0;
		public	const	int	ITEM_STATE_USE1 = 1;
		public	const	int	ITEM_STATE_USE2 = 2;
		public	const	int	ITEM_STATE_PICKUP = 3;

		public	static	readonly string[] ItemStateNames = new string[] {
		"Away",
		"Use 1",
		"Use 2",
		"Pick up"};

		[System.Serializable]
		public class ItemType
		{
		public string				name;
		public int					states;				// number of states. 0=away only, 1=away,in hand use 1, 2=2 uses,...
		public int[]				hash;
		public string[]				bone;
		public Vector3[]			position;
		public Vector3[]			rotation;
		}

		public delegate void ItemPickUp(GameObject obj);
		public event ItemPickUp		OnItemPickUp;

		public	ItemType[]			itemTypes;
		private	ItemManagerOwner	owner;

		public	InventoryManager	inventoryManager;

		public	bool				autoPickup;

		private bool				pickupColliderConfigured;

		void Start() {
			inventoryManager = gameObject.GetComponent<InventoryManager>();
			pickupColliderConfigured = false;
		}

		void Update() {
			// Retried every frame until a collider turns up, so a collider added after Start is
			// still found; with ExecuteInEditMode this also runs in the editor.
			if (!pickupColliderConfigured) {
				ConfigurePickUpCollider();
			}
		}

		private void ConfigurePickUpCollider()
		{
		if (owner==null) {
			Collider coll = gameObject.GetComponentInChildren<Collider>();
			if (coll!=null) {
				// The marker goes on the collider's own object because PickItem looks for
				// ItemManagerOwner on the object it collides with.
				owner = coll.gameObject.AddComponent<ItemManagerOwner>();
				owner.manager = this;
				pickupColliderConfigured = true;
			}
		}
		}

		public ItemType FindItemType(string name) {
			if (itemTypes != null)
			{
				for (int i=0;i<itemTypes.Length; i++) {
					if (itemTypes[i].name == name)
					{
						return itemTypes[i];
					}
				}
			}
			return null;
		}

		public const int ADD_OK = 0;
		public const int ADD_MATCHING_TYPE_NOT_FOUND = 1;
		public const int ADD_NO_TYPES_DEFINED = 2;

		/// <summary>
		/// Returns ADD_NO_TYPES_DEFINED when itemTypes is null and ADD_MATCHING_TYPE_NOT_FOUND when
		/// obj has no ItemTag; otherwise it forwards and returns ADD_OK, and an itemType name with
		/// no match is forwarded as a null type.
		/// </summary>
		public int	AddToInventory(GameObject obj) {
			if (itemTypes != null)
			{
				ItemTag it = obj.GetComponent<ItemTag>();
				if (it!=null)
				{
					inventoryManager.AddItemToInventory(obj, FindItemType(it.itemType), it.weight);
					Debug.Log("ADD_OK");
				return ADD_OK;
				}
				Debug.Log("ADD_MATCHING_TYPE_NOT_FOUND");
				return ADD_MATCHING_TYPE_NOT_FOUND;
			}
			Debug.Log("ADD_NO_TYPES_DEFINED");
			return ADD_NO_TYPES_DEFINED;
		}

		public void	DoItemPickUp(GameObject itemobj) {
			Debug.Log (itemobj.name+" picked up");
			// The null check skips raising the event when no handler is subscribed.
			if (OnItemPickUp!=null) {
				OnItemPickUp(itemobj);
			}
			if (autoPickup) {
				AddToInventory(itemobj);
			}
		}

		public void PickItem(GameObject itemobj) {
			AddToInventory(itemobj);
		}

		public void OnItemAcquisition(GameObject itemobj) {
			Debug.Log (itemobj.name+" acquired");
			AddToInventory(itemobj);
		}




	}

	// used as a indicator to indicate that there is an item manager active on this object
	public class ItemManagerOwner : MonoBehaviour
	{
	public ItemManager	manager;
	}

}
