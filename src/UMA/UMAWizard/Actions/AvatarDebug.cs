/*
 * Each frame copies Animator details into public fields so they can be viewed. These are the clip
 * playing on layer 0 and the original clip names of the controller. The names are read by wrapping
 * the controller in a temporary AnimatorOverrideController. Setting configure makes the next
 * Update take the first Animator found below this object.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	public class AvatarDebug : MonoBehaviour 
	{
		public string currentMecanimState;
		public Animator animator;
		public AnimationInfo[] info;
		public AnimationClip clip;
		public RuntimeAnimatorController animatorController;
		public int layers;
		public string[] clipname;
		public bool configure;
		
		void Start()
		{
			configure = false;
		}
		
		void Update()
		{
			// temp helper method
			if(configure)
			{
				Configure();
			}

			if(animator != null)
			{
				// AnimationClip,AnimationLayer
				animatorController = animator.runtimeAnimatorController;
				AnimatorOverrideController ao = new AnimatorOverrideController();
				ao.runtimeAnimatorController = animatorController;
				
				info = animator.GetCurrentAnimationClipState(0);
				// With no clip playing on layer 0, the clip and state name stay as they were.
				if(info.Length > 0)
				{
					clip = info[0].clip;
					currentMecanimState = clip.name;
				}
				// This is the number of clip pairs in the override controller, not the number of
				// animator layers.
				layers = ao.clips.Length;

				AnimationClipPair acp = ao.clips.Length > 0 ? ao.clips[0] : null;
				clipname = new string[ao.clips.Length];
				for(int i = 0;i < clipname.Length; ++i)
				{
					clipname[i] = ao.clips[i].originalClip.name;
				}
				// The wrapper is destroyed here, so a new override controller is created and freed
				// every frame.
				Destroy(ao);
			}
		}
		
		void Configure()
		{
			animator = gameObject.GetComponentInChildren<Animator>();
			configure = false;
		}
	}
}
