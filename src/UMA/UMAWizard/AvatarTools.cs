/*
 * Static helpers for UMA avatars. They read an avatar's race, list the avatars in the scene, and
 * lock or free an avatar's rigidbody. They also build a recipe asset by way of a throwaway
 * GameObject, spawn a dynamic avatar that loads its recipe on Start, move UMAData onto a fresh
 * race prefab, and look up bones by name. The methods share no state: each one works only on the
 * objects passed to it, so they can be called in any order.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
using UMA.UMAWizard.Races;

namespace UMA.UMAWizard
{
	public class AvatarTools
	{
		
		/// <summary>
		/// Only the UMAData on the avatar object itself is checked, not on its children. The result
		/// is true only when the race name is exactly "HumanFemale"; a null avatar or a missing
		/// UMAData gives false.
		/// </summary>
		public static bool IsFemale(GameObject avatar){
			if (avatar != null) {
				UMAData data = avatar.GetComponent<UMAData> ();
				if (data != null) {
					if (data.umaRecipe.raceData.raceName == "HumanFemale") {
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// A throwaway override controller is pointed at the animator's controller so that its
		/// clips list exposes one entry per clip; the original clip of each entry is collected in
		/// the same order.
		/// </summary>
		public static AnimationClip[] GetAnimatorClips(Animator animator)
		{
			// Find available animation clips
			AnimatorOverrideController overrideController = new AnimatorOverrideController();
			overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
			AnimationClip[] clips = new AnimationClip[overrideController.clips.Length];
			for (int i = 0; i < clips.Length; i++) {
				clips [i] = overrideController.clips [i].originalClip;
			}
			return clips;
		}

		public static GameObject[] FindAvatarsInScene()
		{
			UMADynamicAvatar[] avatars = (UMADynamicAvatar [])Object.FindObjectsOfType (typeof(UMADynamicAvatar));
			GameObject[] avatarList = new GameObject[avatars.Length];
			for (int i = 0; i < avatars.Length; i++) {
				avatarList [i] = avatars [i].gameObject;
			}
			return avatarList;
		}
		
		/// <summary>
		/// Only the first Rigidbody found on the avatar or its children is changed, and nothing
		/// happens if there is none. Pinning freezes rotation and X/Z position but leaves Y free,
		/// so the body can still settle under gravity. Unpinning keeps only rotation frozen.
		/// </summary>
		public static void PinToPlace(GameObject avatar,bool pin)
		{
            // We dont set Y constraint here to avoid pop out.
			Rigidbody rig = avatar.GetComponentInChildren<Rigidbody>();
			if(rig != null)
			{
				if(pin)
				{
					rig.constraints =
						RigidbodyConstraints.FreezeRotationX |
							RigidbodyConstraints.FreezeRotationY |
							RigidbodyConstraints.FreezeRotationZ |
							RigidbodyConstraints.FreezePositionX |
							RigidbodyConstraints.FreezePositionZ;
				}
				else
				{
					rig.constraints =
					RigidbodyConstraints.FreezeRotation;
				}
			}
		}

		/// <summary>
		/// Only FreezePositionX is tested, because PinToPlace sets that flag when pinning and
		/// clears it when unpinning; with no Rigidbody the result is false.
		/// </summary>
		public static bool CheckIfPinned(GameObject avatar)
		{
			Rigidbody rig = avatar.GetComponentInChildren<Rigidbody>();
			if(rig != null )
			{
				if(( rig.constraints & RigidbodyConstraints.FreezePositionX) != 0){
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The temporary avatar carries UMAData while the race is set, the shapes are generated and
		/// the basic slots are defined. Slots are added only for "HumanMale" and "HumanFemale"; any
		/// other race name gets shapes but no slots. The recipe is packed into a new UMATextRecipe
		/// before the temporary object is destroyed, so the returned asset holds its own serialized
		/// copy.
		/// </summary>
		public static UMATextRecipe CreateEmptyRecipe(string raceName,Color skincolor,UMAContext context)
		{
			// Create new DNA and set recipe race
			GameObject newavatar = new GameObject();
			UMAData newdata = newavatar.AddComponent<UMAData> ();
			newdata.umaRecipe = new UMAData.UMARecipe ();
			newdata.umaRecipe.SetRace (context.raceLibrary.GetRace (raceName));

			// Create basic shape data and assign it to DNA
			Humanoid.GenerateHumanoidShapes(newdata);

			// Create the basic, mandatory, recipe
			switch (raceName) {
			case "HumanMale":
				Humanoid.DefineBasicMaleSlots (newdata, context, skincolor, 0f, new Color (0.4f, 0.4f, 0.4f, 1f));
				break;
			case "HumanFemale":
				Humanoid.DefineBasicFemaleSlots (newdata, context, skincolor, 0f, new Color (0.4f, 0.4f, 0.4f, 1f));
				break;
			}

			// Save the basic recipe in a scriptable object
			UMATextRecipe umaAsset = ScriptableObject.CreateInstance<UMATextRecipe>();
			umaAsset.PackedSave (UMAPackedRecipeBase.PackRecipe (newdata.umaRecipe), context);

			// Delete the temporary avatar
			Object.Destroy (newavatar);

			// Return generated asset
			return umaAsset;
		}

		/// <summary>
		/// umaData is left null and loadOnStart is true, so the UMADynamicAvatar builds the avatar
		/// from the recipe when its Start runs; until then the returned object has no mesh.
		/// </summary>
		public static GameObject CreateUMA(string name,Vector3 position,UMAContext context,UMAGenerator generator,UMARecipeBase recipe,RuntimeAnimatorController controller)
		{
			// Create dynamic avatar
			GameObject avatar = new GameObject (name);
			avatar.transform.position = position;
			avatar.transform.rotation = Quaternion.identity;

			// Assign various components
			UMADynamicAvatar umaAvatar = avatar.AddComponent<UMADynamicAvatar> ();
			umaAvatar.context = context;
			umaAvatar.umaGenerator = generator;
			umaAvatar.umaRecipe = recipe;
			umaAvatar.animationController = controller;
			umaAvatar.umaData = null;
			umaAvatar.loadOnStart = true;

			// Return it
			return avatar;
		}


		/// <summary>
		/// Instantiates the race prefab under target at its local origin, sets up the prefab's
		/// UMAData and assigns it into data. It then places data.umaRoot at target's world pose and
		/// resets the bake flags so the next update rebuilds fully. Finally the prefab's own
		/// UMAData component is destroyed, leaving the passed-in data as the one in use.
		/// </summary>
		public static GameObject PrepareUMADynamicAvatar(GameObject target,UMAData data)
		{
			// Take data and put in avatar at spawn point
			GameObject avatarRoot = Object.Instantiate (data.umaRecipe.raceData.racePrefab) as GameObject;
			avatarRoot.transform.parent = target.transform;
			avatarRoot.transform.localPosition = Vector3.zero;
			avatarRoot.transform.localRotation = Quaternion.identity;
			UMAData umaData = avatarRoot.GetComponentInChildren<UMAData>();
			umaData.SetupOnAwake();
			data.Assign (umaData);

			// Place root
			data.umaRoot.transform.position = target.transform.position;
			data.umaRoot.transform.rotation = target.transform.rotation;

			// Make sure it will cause an update
			data.firstBake = true;
			data._hasUpdatedBefore = false;
			data.animator = null;

			// Destroy original
			Object.Destroy (umaData);

			return avatarRoot;
		}

		/// <summary>
		/// A null or empty name returns null. Otherwise target and its active descendants are
		/// searched in GetComponentsInChildren order, and the first exact name match, which may be
		/// target itself, is returned, or null if none matches.
		/// </summary>
		public static Transform GetBoneTransform(GameObject target,string bonename)
		{
			if (string.IsNullOrEmpty (bonename)) {
				return null;
			}
			Transform[] transforms = target.GetComponentsInChildren<Transform> ();
			for (int i = 0; i < transforms.Length; i++) {
				if (transforms [i].name == bonename) {
					return transforms [i];
				}
			}
			return null;
		}

		/// <summary>
		/// Names come out in the same order GetComponentsInChildren returns them, with target
		/// first; inactive children are left out and duplicate names are kept.
		/// </summary>
		public static string[] GetAllBoneNames(GameObject targetrig) {

		    List<string> boneInfo = new List<string>();

			Transform[] transforms = targetrig.GetComponentsInChildren<Transform>();

			for (var i = 0; i < transforms.Length; i++) {
				boneInfo.Add(transforms[i].name);
			}

			string[] names = new string[boneInfo.Count];

			boneInfo.CopyTo(names);

			return names;
		}
	}
}
