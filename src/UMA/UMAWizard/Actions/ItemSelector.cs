using UnityEngine;
using UMA;
using UMA.UMAWizard.Items;

// Test script: select an item based on keyboard press.
// Apply to character root!

namespace UMA.UMAWizard.Actions {
	[System.Serializable]
	public class ItemSelector: MonoBehaviour {

		public InventoryManager inventoryManager;

		public SelectorTrigger[] triggers;

		private	bool	configured;
		private int		lastTrigger;

			// Use this for initialization
		void Start () {
			inventoryManager = gameObject.GetComponent<InventoryManager>();
			if (inventoryManager!=null)
			{
				configured = true;
			}
			else
		{
			configured = false;
		}
		lastTrigger = -1;
	}

	// Update is called once per frame
		void Update () {
				if (configured) {
					int i;
					for (i=0;i<triggers.Length;i++)
					{
					// Only the first matching trigger per frame is handled; earlier entries in the
					// array take priority.
					if (Input.GetKeyDown(triggers[i].keyCode))
						{
							inventoryManager.SelectSlot (triggers[i].slotName);
							lastTrigger = i;
							return;
						}
				}
				}

		}
	}
}
