/*
 * Parameter holders that copy settings between an ItemManager, an InventoryManager or an
 * ItemSelector and editable lists. Each holder's LoadExisting copies the component's current
 * entries into its list. Its write-back method rebuilds the component's array or list from the
 * first count entries, renumbering hashes by position. The static name and value arrays are
 * parallel default tables: each value sits at the same index as its parameter name, and each count
 * is followed by one repeated group of fields per element.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UMA.UMAWizard.Items
{
	public class EditorParams {

		public class ItemManagerParams
		{
			public const string ActionName = "ItemManager";
			
			public string DefaultsFileName=string.Empty;
			
			public int editorActiveType;
			public int editorActiveState;
			public int helperboneidx;
			public int itemTypeCount;
			public List<ItemManager.ItemType> itemTypes;
			
			/// <summary>
			/// Names run in groups: the type count, then for each type its name, four animator
			/// parameter names and a state count, then hash, bone, px to rz once per state. Here
			/// there are two types of four states each.
			/// </summary>
			public static readonly string[] itemManagerParams = new string[] { 
				"itemTypeCount", 
				"itemTypeName","animParamAway","animParamUse1","animParamUse2","animParamPickUp", "states","hash","bone","px","py","pz","rx","ry","rz",
				"hash","bone","px","py","pz","rx","ry","rz",
				"hash","bone","px","py","pz","rx","ry","rz",
				"hash","bone","px","py","pz","rx","ry","rz",
				"itemTypeName","animParamAway","animParamUse1","animParamUse2","animParamPickUp", "states","hash","bone","px","py","pz","rx","ry","rz",
				"hash","bone","px","py","pz","rx","ry","rz","hash","bone","px","py","pz","rx","ry","rz",
				"hash","bone","px","py","pz","rx","ry","rz"
			};

			/// <summary>
			/// Each value sits at the same index as its name in itemManagerParams; index 0 pairs
			/// itemTypeCount with 2, and index 6 pairs states with 4.
			/// </summary>
			public static readonly string[] itemManagerVals = new string[] { 
				"2",
				"knife",string.Empty,string.Empty,string.Empty,string.Empty,"4","0","None","0","0","0","0","0","0","1","RightHand","0","0","0","0","0","0","2",string.Empty,"0","0","0","0","0","0","3",string.Empty,"0","0","0","0","0","0",
				"gun",string.Empty,string.Empty,string.Empty,string.Empty,"4","0","None","0","0","0","0","0","0","1","RightHand","0","0","0","0","0","0","2",string.Empty,"0","0","0","0","0","0","3",string.Empty,"0","0","0","0","0","0"
			};

			/// <summary>
			/// Fills types with every type name and states with the state hashes of the type at
			/// typeidx, which must be a valid index.
			/// </summary>
			public void GetTypesAndStates(int typeidx,out string[] types,out int[] states)
			{
				types = new string[itemTypes.Count];
				for(int i=0; i<types.Length; ++i) {
					types[i] = itemTypes[i].name;
				}

				states = new int[itemTypes[typeidx].hash.Length];
				for(int i=0; i<states.Length; ++i) {
					states[i] = itemTypes[typeidx].hash[i];
				}
			}

			/// <summary>
			/// Takes the count from the manager's array and resets helperboneidx.
			/// </summary>
			public void LoadExisting(ItemManager itemmanager)
			{
				itemTypeCount = itemmanager.itemTypes.Length;
				itemTypes = new List<ItemManager.ItemType> ();
				for (int i=0;i<itemmanager.itemTypes.Length;++i) {
					itemTypes.Add(itemmanager.itemTypes[i]);
				}
				helperboneidx = 0;
			}

			/// <summary>
			/// Rebuilds each type as a new ItemType with fresh arrays sized by its states count,
			/// copying hash, bone, position and rotation element by element. Each source array must
			/// hold at least that many elements.
			/// </summary>
			public void TransferValues(ItemManager itemmanager)
			{
				itemmanager.itemTypes = new ItemManager.ItemType[itemTypes.Count];
				
				for(int i=0;i<itemTypeCount;++i) {
					ItemManager.ItemType it = new ItemManager.ItemType();
					it.name = itemTypes[i].name;
					it.states = itemTypes[i].states;
					it.hash = new int[it.states];
					it.bone = new string[it.states];
					it.position = new Vector3[it.states];
					it.rotation = new Vector3[it.states];
					for(int j=0;j<it.states;++j) {
						it.hash[j] = itemTypes[i].hash[j];
						it.bone[j] = itemTypes[i].bone[j];
						it.position[j] = new Vector3(itemTypes[i].position[j].x,itemTypes[i].position[j].y,itemTypes[i].position[j].z);
						it.rotation[j] = new Vector3(itemTypes[i].rotation[j].x,itemTypes[i].rotation[j].y,itemTypes[i].rotation[j].z);
					}
					itemmanager.itemTypes[i]=it;
				}
				helperboneidx = 0;
			}
		}
		
		public class InventoryManagerParams
		{
			public const string ActionName = "InventoryManager";
			
			public string DefaultsFileName=string.Empty;
			public int itemSlotsCount;
			public List<InventoryManager.ItemSlot> itemSlots;
			
			public float capacity;
			public int umaAssetSlotCount;
			public List<InventoryManager.UMAAssetSlot> umaAssetSlots;
			
			/// <summary>
			/// Capacity and slot count, then name, hash, persistent and typeName once per slot;
			/// three slots here.
			/// </summary>
			public static readonly string[] inventoryManagerParams = new string[] { 
				"capacity",
				"itemSlotCount",
				"itemSlotName",
				"hash",
				"persistent",
				"typeName",
				"itemSlotName",
				"hash",
				"persistent",
				"typeName",
				"itemSlotName",
				"hash",
				"persistent",
				"typeName"
			};
			
			/// <summary>
			/// Pairs index by index with inventoryManagerParams. The first slot is named melee with
			/// typeName knife, so FindItemSlotByType("knife") would return it.
			/// </summary>
			public static readonly string[] inventoryManagerVals = new string[] { 
				"0",
				"3",
				"melee",
				"0",
				"false",
				"knife",
				"gun",
				"0",
				"false",
				"gun",
				"consumable",
				"0",
				"false",
				"flask"
			};
			
			public void LoadExisting(InventoryManager inventorymanager)
			{
				capacity = inventorymanager.capacity;
				itemSlotsCount = inventorymanager.itemSlots.Count;
				itemSlots = new List<InventoryManager.ItemSlot>();
				for (int i=0;i<inventorymanager.itemSlots.Count;++i) {
					itemSlots.Add(inventorymanager.itemSlots[i]);
				}
			}
			
			/// <summary>
			/// Replaces the manager's slot list with new slots built from the first itemSlotsCount
			/// entries. Animator parameter names and addItem are not carried over, and hash is
			/// renumbered to the position: 0, 1, 2.
			/// </summary>
			public void UpdateValues(InventoryManager inventorymanager)
			{
				inventorymanager.capacity = capacity;
				inventorymanager.itemSlots = new List<InventoryManager.ItemSlot>();
				for (int i=0; i<itemSlotsCount; ++i) {
					InventoryManager.ItemSlot itemslot = new InventoryManager.ItemSlot();
					itemslot.name = itemSlots[i].name;
					itemslot.hash = i;
					itemslot.persistent = itemSlots[i].persistent;
					itemslot.typeName = itemSlots[i].typeName;
					inventorymanager.itemSlots.Add(itemslot);
				}
			}
		}

		public class ItemSelectorParams
		{
			public const string ActionName = "ItemSelector";
			
			public string DefaultsFileName=string.Empty;
			public int triggersCount;
			public List<SelectorTrigger> triggers;
						
			/// <summary>
			/// Count, then slotName, slotHash and keyCode per trigger; two triggers here.
			/// </summary>
			public static readonly string[] itemSelectorParams = new string[] { 
				"triggersCount",
				"slotName",
				"slotHash",
				"keyCode",
				"slotName",
				"slotHash",
				"keyCode"
			};
			
			/// <summary>
			/// Pairs index by index with itemSelectorParams. The slot names match the melee and gun
			/// slot names in inventoryManagerVals.
			/// </summary>
			public static readonly string[] itemSelectorVals = new string[] { 
				"2",
				"melee",
				"0",
				"49",
				"gun",
				"1",
				"50"
			};

			public void LoadExisting(UMA.UMAWizard.Actions.ItemSelector itemselector)
			{
				triggersCount = itemselector.triggers.Length;
				triggers = new List<SelectorTrigger>();
				for (int i=0;i<triggersCount;++i) {
					triggers.Add(itemselector.triggers[i]);
				}
			}

			/// <summary>
			/// Builds a new trigger array from the first triggersCount list entries, setting
			/// slotHash to each trigger's position.
			/// </summary>
			public void UpdateValues(UMA.UMAWizard.Actions.ItemSelector itemselector)
			{
				itemselector.triggers = new SelectorTrigger[triggersCount];
				for(int i=0;i<triggersCount;++i) {
					SelectorTrigger trigger = new SelectorTrigger();
					trigger.slotName = triggers[i].slotName;
					trigger.slotHash = i;
					trigger.keyCode = triggers[i].keyCode;
					itemselector.triggers[i] = trigger;
				}
			}
		}
	}
}
