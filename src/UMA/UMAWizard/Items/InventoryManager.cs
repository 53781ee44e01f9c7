/*
 * Keeps a list of inventory entries and a list of item slots matched by type name, and ties each
 * placed item to an AddItem component that attaches it to bones on this avatar. AddItemToInventory
 * appends an entry, stores its index in itemhash and sets dirty. The next Update then calls
 * ReassignItems, which puts that entry into the first slot of the same type. SelectSlot, called
 * from ShooterController1's triggers, toggles the chosen slot's AddItem between USE1 and AWAY and
 * drives animator bools, while other non-persistent slots are sent AWAY. Item type data such as
 * bones and offsets comes from the ItemManager on this GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UMA.UMAWizard.Items
{
	[System.Serializable]
	public class SelectorTrigger
	{
		/// <summary>
		/// slotName is matched against ItemSlot.name by SelectSlot, and keyCode is polled each
		/// frame by the shooter controller.
		/// </summary>
		public string slotName;
		public int slotHash;
		public KeyCode keyCode;
	}

    [System.Serializable]
    public class InventoryManager : MonoBehaviour
    {
        /// <summary>
        /// Values for InventoryEntry.entryType; AddItemToInventory writes ENTRY_TYPE_GAMEOBJECT.
        /// </summary>
        public const int ENTRY_TYPE_GAMEOBJECT = 0;
        public const int ENTRY_TYPE_UMAASSET = 1;

        /// <summary>
        /// Return codes of AddItemToInventory.
        /// </summary>
        public const int ADD_OK = 0;
        public const int ADD_ERROR_ITEM_ALREADY_PRESENT = 1;
		
        [System.Serializable]
        public class Currency
        {
            public string name;
            public float value;
        }		

        [System.Serializable]
        public class ItemSlot
        {
            /// <summary>
            /// SelectSlot matches name, while entries and FindItemSlotByType match typeName.
            /// Persistent slots are left alone when another slot is selected, and addItem holds the
            /// component made for the slot's current item, or null.
            /// </summary>
            public string name;
            public int hash;
            public bool persistent;
			public string typeName;
            public UMA.UMAWizard.Actions.AddItem addItem;

            /// <summary>
            /// Animator bool names used by PlayItemTransitionAnimation when
            /// useItemTypeAsAnimatorVariable is off. Empty names are skipped, and only
            /// animParamAway and animParamUse1 are written there.
            /// </summary>
            public string animParamAway;
            public string animParamPickUp;
            public string animParamUse1;            
            public string animParamUse2;            
        }

        [System.Serializable]
        public class UMAAssetSlot
        {
            public string name;
            public int hash;
            public bool persistent;
            public string typeName;
            public UMA.UMAWizard.Actions.AddUMAAsset addUMAAsset;
        }

        [System.Serializable]
        public class InventoryEntry
        {
            public string name;
            public int entryType;
            public GameObject gameObject;
            public string umaSlotName;
            public string umaOverlayName;
            public string typeName;
            public float weight;
        }

        public List<Currency> currency;
		
        public List<ItemSlot> itemSlots;
        public List<UMAAssetSlot> umaAssetSlots;
        public List<InventoryEntry> entries;
        public ItemManager itemManager;
        public UMAData data;
        public UMAContext context;
        public Animator umaanimator;
        public float capacity;
        public int activeItemSlot;
		public bool autoAssignToSlot;
		/// <summary>
		/// When false, AddItemToInventory rejects an object whose name matches an existing entry.
		/// </summary>
		public bool allowRepeatedItems;
        /// <summary>
        /// When set, the slot's typeName itself is the animator bool toggled on USE1 and AWAY.
        /// </summary>
        public bool useItemTypeAsAnimatorVariable;
        public bool autoDrop;
		private bool slotsConfigured;
        /// <summary>
        /// Index into entries of the item to place at the next Update; -1 means none.
        /// AddItemToInventory and RemoveFirstItemEntryFromInventory keep it in step with the list.
        /// </summary>
        public int itemhash;
        /// <summary>
        /// Set by AddItemToInventory. The next Update clears it and assigns entries[itemhash] to a
        /// slot.
        /// </summary>
        public bool dirty;

        private string targetAnimatorState;
        private bool waitForAnimatorState;

		void Start()
		{
			// The animator is found lazily among the children on the first item transition.
			umaanimator = null;
			itemManager = gameObject.GetComponent<ItemManager> ();

			slotsConfigured = false;
			waitForAnimatorState = false;
            dirty = false;
		}

        void Update()
        {
			if (!slotsConfigured) {
				ConfigureSlots ();
			}
			
            if (dirty) {
                ReassignItems ();
            }
        }

		void ConfigureSlots()
		{
		}

        void ReassignItems()
        {
            // dirty is cleared before the range check, so an out-of-range itemhash is not retried
            // every frame.
            dirty = false;

            //check if item is in inventory
            //if not, don't do anything
            if (itemhash >= 0 && itemhash < entries.Count)
            {
                AssignInventoryEntryToSlot(itemhash);
            }
        }

		/// <summary>
		/// Returns the first slot with this name, or null.
		/// </summary>
		public ItemSlot FindItemSlot(string name)
		{
			for (int i = 0; i < itemSlots.Count; i++) {
				if (itemSlots[i].name == name) {
					return itemSlots[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Matches on typeName, not name, and returns the first match or null.
		/// </summary>
		public ItemSlot FindItemSlotByType(string name)
		{
			for (int i = 0; i < itemSlots.Count; i++) {
				if (itemSlots[i].typeName == name) {
					return itemSlots[i];
				}
			}
			return null;
		}

        public void AddContext(UMAContext context, Animator animator)
        {
            this.context = context;
        }

        void WaitForAnimatorState()
        {
        }

        /// <summary>
        /// Maps an item state to animator bools: USE1 raises the use flag and lowers the away flag,
        /// and AWAY does the reverse. Any other state hash changes nothing, and with no Animator in
        /// the children nothing happens.
        /// </summary>
        void PlayItemTransitionAnimation(ItemSlot slot, int statehash)
        {
            if (umaanimator == null)
            {
                umaanimator = gameObject.GetComponentInChildren<Animator>();
            }

            if (umaanimator != null)
            {
                switch (statehash)
                {
                    case ItemManager.ITEM_STATE_USE1:
                        if (useItemTypeAsAnimatorVariable)
                        {
                            umaanimator.SetBool (slot.typeName, true);
                        } else {
                            if (!string.IsNullOrEmpty (slot.animParamAway)) {
                                umaanimator.SetBool (slot.animParamAway, false);
                            }

                            if (!string.IsNullOrEmpty (slot.animParamUse1)) {
                                umaanimator.SetBool (slot.animParamUse1, true);
                            }
                        }
                        break;

                    case ItemManager.ITEM_STATE_AWAY:
                        targetAnimatorState = string.Empty;
                        waitForAnimatorState = true;

                        if (useItemTypeAsAnimatorVariable)
                        {
                            umaanimator.SetBool (slot.typeName, false);
                        } else {
                            if (!string.IsNullOrEmpty (slot.animParamAway)) {
                                umaanimator.SetBool (slot.animParamAway, true);
                            }

                            if (!string.IsNullOrEmpty (slot.animParamUse1)) {
                                umaanimator.SetBool (slot.animParamUse1, false);
                            }
                        }
                        break;                        
                }
            }
        }

        // triggers update of active UMA item, for example weapon in Mecanim graph
        public void SelectSlot(string slotname)
        {
			Debug.Log ("Select "+slotname);
            // reset other slots
            for (int i = 0; i < itemSlots.Count; i++) {
                // Selecting a slot whose item is already in USE1 puts it AWAY, so the same key
                // toggles it. Slots with no AddItem are ignored.
                if (itemSlots [i].name==slotname) {
					if (itemSlots [i].addItem!=null)
					{
						if (itemSlots [i].addItem.currentState!=ItemManager.ITEM_STATE_USE1)
						{
							itemSlots [i].addItem.ChangeState(ItemManager.ITEM_STATE_USE1);
                            PlayItemTransitionAnimation(itemSlots[i], ItemManager.ITEM_STATE_USE1);
						} else {  
							itemSlots [i].addItem.ChangeState(ItemManager.ITEM_STATE_AWAY);
                            PlayItemTransitionAnimation(itemSlots[i], ItemManager.ITEM_STATE_AWAY);
						}
					}
				} else {
					if (itemSlots [i].addItem!=null) {
						// Other slots are sent AWAY unless persistent, with no animator change.
						if (!itemSlots[i].persistent) {
							itemSlots[i].addItem.ChangeState(ItemManager.ITEM_STATE_AWAY);
						}
					}
				}
            }				
        }

        /// <summary>
        /// Puts entries[idx] into the first slot whose typeName equals the entry's typeName,
        /// replacing that slot's AddItem. An entry with no matching slot is left unplaced. idx must
        /// be a valid entry index.
        /// </summary>
        public void AssignInventoryEntryToSlot(int idx)
        {
            // check if compatible slot, for example "Hand"
            if (itemSlots != null)
            {
                ItemSlot slot = null;
                for (int i = 0; i < itemSlots.Count; i++)
                {
                    if (itemSlots[i].typeName == entries[idx].typeName) {
                        slot = itemSlots[i];
                        break;
                    }
                }

                if (slot != null) {
                    // Each assignment adds another AddItem component to this GameObject; the
                    // previous one is removed.
                    if (slot.addItem != null) {
                        Destroy(slot.addItem);
                    }
                    // The item type is looked up on the ItemManager by the slot's type name, and
                    // its per-state arrays shape the new component.
                    slot.addItem = CreateAddItem(entries[idx].gameObject,itemManager.FindItemType(slot.typeName));
                }
            }
        }

        public int RemoveItemFromSlot()
        {
            return 0;
        }

        /// <summary>
        /// A new slot is named after its type, and its hash is its position at insertion, so the
        /// third slot added gets 2.
        /// </summary>
        public void AddInventorySlot(ItemManager.ItemType itemtype)
        {
            if (itemSlots == null)
            {
                itemSlots = new List<ItemSlot>();
            }
            ItemSlot itemslot = new ItemSlot();
            itemslot.name = itemtype.name;
            itemslot.hash = itemSlots.Count;
            itemslot.persistent = false;
			itemslot.typeName = itemtype.name;
			itemslot.addItem = null;
            itemSlots.Add(itemslot);
        }

        /// <summary>
        /// Builds one AddItemState per element of itemtype.hash, reading bone, position and
        /// rotation at the same index, so those arrays must be at least as long as hash. Bones are
        /// resolved by name under this GameObject, and Euler vectors become rotations. The
        /// component starts in state 0 with dirty set.
        /// </summary>
        UMA.UMAWizard.Actions.AddItem CreateAddItem(GameObject obj, ItemManager.ItemType itemtype)
        {
            UMA.UMAWizard.Actions.AddItem additem = gameObject.AddComponent<UMA.UMAWizard.Actions.AddItem>();
            additem.itemName = itemtype.name;
            additem.itemInstance = obj;
            additem.states = new UMA.UMAWizard.Actions.AddItemState[itemtype.hash.Length];
            for (int i = 0; i < additem.states.Length; i++)
            {
                additem.states[i] = new UMA.UMAWizard.Actions.AddItemState();
                additem.states[i].hash = itemtype.hash[i];
                additem.states[i].bone = AvatarTools.GetBoneTransform(gameObject, itemtype.bone[i]);
                additem.states[i].position = itemtype.position[i];
                additem.states[i].rotation = Quaternion.Euler(itemtype.rotation[i]);
            }
            additem.currentState = 0;
            additem.dirty = true;

            return additem;
        }

		/// <summary>
		/// Returns true only when repeats are disallowed and an entry already carries the object's
		/// name. Distinct objects with equal names count as repeats.
		/// </summary>
		bool CheckIfRepeated(GameObject obj)
		{
			if (allowRepeatedItems==false) {
				if (entries!=null) {
					for (int i = 0; i < entries.Count; i++) {
						if (entries[i].name == obj.name)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public void AddUMASlotToInventory(string name, UMAContext context, SlotData umaslot, float weight)
		{
		}

        /// <summary>
        /// Returns ADD_ERROR_ITEM_ALREADY_PRESENT without changes for a repeat. Otherwise it
        /// appends the entry, points itemhash at it (the first entry gets 0) and marks dirty, so
        /// the next Update assigns it to a slot.
        /// </summary>
        public int AddItemToInventory(GameObject obj,ItemManager.ItemType itemtype,float weight)
        {
			if (CheckIfRepeated(obj))
			{
				return ADD_ERROR_ITEM_ALREADY_PRESENT;
			}

			InventoryEntry entry = new InventoryEntry();
			entry.name = obj.name;
			entry.entryType = ENTRY_TYPE_GAMEOBJECT;
			entry.gameObject = obj;
            entry.typeName = itemtype.name;
            entry.weight = weight;
			
			if (entries == null) {
				entries = new List<InventoryEntry>();
			}
			entries.Add(entry);
			itemhash = (entries.Count-1);
			dirty = true;

			return ADD_OK;
        }

        /// <summary>
        /// Removes only the first entry with this name; no slot's AddItem is touched.
        /// </summary>
        public void RemoveFirstItemEntryFromInventory(string name)
        {
            if (entries != null)
            {
                for (int i = 0; i < entries.Count; i++)
                {
                    if (entries[i].name == name)
                    {
                        // Removing shifts later indices down, so a stored itemhash follows its
                        // entry down, or points at none when its entry is removed.
                        entries.RemoveAt(i);
                        if (i < itemhash) {
                            itemhash--;
                        } else if (i == itemhash) {
                            itemhash = -1;
                        }
                        break;
                    }
                }
            }
        }
    }
}
