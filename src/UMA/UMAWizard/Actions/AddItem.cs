/*
 * Attaches an item instance to a bone chosen by state. ChangeState(hash) only records the hash and
 * sets dirty, and the next Update applies it. Applying it parents the instance to the matching
 * state's bone at that state's local position and rotation. The instance is hidden when the hash
 * is negative, when no state matches, or when the match has no bone. Start makes the instance's
 * collider solid rather than a trigger.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	[System.Serializable]
	public class AddItemState
	{
		public int hash;
		public Transform bone;
		public Vector3 position;
		public Quaternion rotation;
	}

	public class AddItem : MonoBehaviour
	{
		public string itemName;
		public GameObject itemInstance;
		/// <summary>
		/// A negative value hides the item; other values are looked up by hash in states.
		/// </summary>
		public int currentState;
		public AddItemState[] states;
		public bool dirty;

		void Start()
		{
			// Forcing the attached item to not be a trigger so to allow collision of any item in the inventory.
			Collider collider = itemInstance.GetComponent<Collider>();
			if(collider) {
				collider.isTrigger = false;
			}
		}

		void Update()
		{
			if(dirty)
			{
				dirty = false;
				ChangeState();
			}
		}
		
		public void ChangeState(int hash)
		{
			currentState = hash;
			dirty = true;
		}
		
		void ChangeState()
		{
			if(itemInstance == null)
			{
				Debug.Log("Error: GameObject instance destroyed");
				return;
			}
			
			if(currentState >= 0)
			{
				AddItemState addItemState = null;
				// The loop keeps going after a match, so if hashes repeat, the last state with
				// that hash is the one used.
				for(int i = 0; i < states.Length; i++)
				{
					if(states[i].hash == currentState)
					{
						addItemState = states[i];
					}
				}
				
				if(addItemState != null && addItemState.bone != null)
				{
					itemInstance.SetActive(true);
					itemInstance.transform.position = Vector3.zero;
					itemInstance.transform.rotation = Quaternion.identity;
					itemInstance.transform.parent = addItemState.bone;
					// These local values are set after parenting, so they are relative to the
					// bone.
					itemInstance.transform.localPosition = addItemState.position;
					itemInstance.transform.localRotation = addItemState.rotation;
				}
				else
				{
					itemInstance.SetActive(false);
				}
			}
			else
			{
				itemInstance.SetActive(false);
			}
		}

		public void Dirty()
		{
			dirty = true;
		}
	}
}
