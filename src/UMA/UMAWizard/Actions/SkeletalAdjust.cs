/*
 * Attaches a BoneRotationAdjustIf component to each child bone named in adjustments, once, on the
 * first Update after Awake. Each component gets its rotation, clip name, item slot and enable
 * flags from its Adjustment.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	public class SkeletalAdjust : MonoBehaviour
	{
		/// <summary>
		/// Bit flags for Adjustment.mask: 0 sets neither condition, while 1 and 2 may be combined,
		/// so 3 enables both.
		/// </summary>
		public const int MASK_ADJUST_ALWAYS = 0;
		public const int MASK_ADJUST_IF_ANIMATION = 1;
		public const int MASK_ADJUST_IF_ITEM = 2;

		[System.Serializable]
		public class Adjustment
		{
			public int hash;
			public  string boneName;
			public int mask;
			public string itemTypeName;
			public string clipName;
			public Vector3 rotation;
			public BoneRotationAdjustIf boneRotationAdjust;
		}

		public UMA.UMAWizard.Items.InventoryManager inventory;
		public Adjustment[] adjustments; 
		private bool loaded;

		void Awake() {
			inventory = gameObject.GetComponent<UMA.UMAWizard.Items.InventoryManager> ();
			loaded = false;
		}

		void Update()
		{
			if (!loaded) {
				loaded = true;
				// Setting loaded first means this runs once, even if no bone matches.
				AssignToBone (gameObject);
			}
		}

		private void AssignToBone(GameObject whom)
		{
			Transform[] transforms = whom.GetComponentsInChildren<Transform> ();

			if (transforms != null) {
				for (int i = 0; i < adjustments.Length; i++) {
					for (int j = 0; j < transforms.Length; j++) {
						// Every transform with a matching name gets its own component, so
						// duplicate bone names receive several.
						if (adjustments [i].boneName == transforms [j].name) {
							Create (transforms [j], adjustments [i]);
						}
					}
				}
			}
		}

		private void Create(Transform bone, Adjustment adjustment)
		{
			adjustment.boneRotationAdjust = bone.gameObject.AddComponent<BoneRotationAdjustIf>();

			adjustment.boneRotationAdjust.SetRoot (gameObject);
			adjustment.boneRotationAdjust.adjust = Quaternion.Euler (adjustment.rotation);
			adjustment.boneRotationAdjust.clipName = adjustment.clipName;

			if (inventory != null) {
			    // The slot lookup goes by item type name. With no matching slot or no inventory,
			    // itemSlot is null.
			    adjustment.boneRotationAdjust.itemSlot = inventory.FindItemSlotByType (adjustment.itemTypeName);
			} else {
				adjustment.boneRotationAdjust.itemSlot = null;
			}

			// A mask of 2 sets only enableIfItemType; a mask of 1 sets only enableIfAnimationClip.
			adjustment.boneRotationAdjust.enableIfItemType = (adjustment.mask & MASK_ADJUST_IF_ITEM)!=0;
			adjustment.boneRotationAdjust.enableIfAnimationClip = (adjustment.mask & MASK_ADJUST_IF_ANIMATION)!=0;
		}
	}
}
