/*
 * Rotates this transform by adjust in LateUpdate, on top of the pose set that frame, but only
 * while every enabled condition holds. One condition is that the item slot's AddItem is in state
 * 1. The other is that the clip playing on Animator layer 0 is named clipName. Update works out
 * enable before LateUpdate uses it, and with neither flag set the rotation is added every frame.
 * SetRoot must be called before the clip check first has to find an Animator.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	using Items;

	public class BoneRotationAdjustIf : MonoBehaviour
	{
		public bool enableIfItemType = false;
		public bool enableIfAnimationClip = false;

		// stuff for configuring	
		public InventoryManager.ItemSlot itemSlot;
		public string clipName;
		public Quaternion adjust;
	
		// Run-time
		public Animator animator;
		AnimationInfo[] info;
		public AnimationClip clip;

		// Setup
		GameObject root;
	
		// debug
		bool ifItemType;
		bool ifAnimationClip;
		bool enable;
	
		void Awake() 
		{

		}

		public void SetRoot(GameObject root)
		{
			this.root = root;
		}

		void Update()
		{
			enable = true;
		
			if(enableIfItemType)
			{
				ifItemType = false;
				// With no slot or no AddItem, ifItemType stays false and the rotation is turned
				// off.
				if(itemSlot != null && itemSlot.addItem != null)
				{
					if(itemSlot.addItem.currentState == 1)
					{
						ifItemType = true;
					}
					else
					{
						ifItemType = false;
					}
				}
				enable &= ifItemType;
			}

			if(enableIfAnimationClip)
			{
				if(animator == null)
				{
					animator = root.GetComponentInChildren<Animator>();
				}
				ifAnimationClip = false;
				if(animator != null)
				{
					info = animator.GetCurrentAnimationClipState(0);
					// With no clip playing on layer 0, ifAnimationClip stays false.
					if(info.Length > 0)
					{
						clip = info[0].clip;
						if(clip.name == clipName)
						{
							ifAnimationClip = true;
						}
						else
						{
							ifAnimationClip = false;
						}
					}
				}
				enable &= ifAnimationClip;
			}
		}

		void LateUpdate()
		{
			if(enable)
			{
				transform.Rotate(adjust.eulerAngles);
			}
		}
	}
}
