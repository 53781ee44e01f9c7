/*
 * A MonoBehaviour that holds the wizard's UMA context and currently selected avatar. It edits that
 * avatar's UMAData and marks it dirty so that UMA rebuilds it. SelectAvatar sets the avatar, and
 * the edit methods act on it. Most of them do nothing without an avatar or its UMAData, but
 * AddSlotAndOverlayToAvatar expects both to exist. Shape edits go through Humanoid's shape array
 * and flag only the first Dirty argument, whereas slot changes flag all three.
 */
using UnityEngine;
using UMA.UMAWizard;
using UnityEngine.SceneManagement;
using UMA.PoseTools;
using UMA.UMAWizard.Races;

namespace UMA.UMAWizard
{
	public class UMAWGUIBase: MonoBehaviour
	{
		public UMAWGUI umawGUI;							// Controller for creator

		public UMAContext context;						// UMA context
		public string[] filterSlotKeys;					// All available slots
		public int[] filterSlotValues;					// Value of all available slots

		public GameObject avatar;						// Selected avatar

		public UMAWGUIBase(): base()
		{
		}

		public static GameObject[] FindAvatarsInScene()
		{
			return AvatarTools.FindAvatarsInScene ();
		}

		/// <summary>
		/// Only an object carrying UMAData on itself is accepted; otherwise the previous selection
		/// stays in place and false is returned.
		/// </summary>
		public bool SelectAvatar(GameObject tempavatar)
		{
			if (tempavatar != null) {
				UMAData data = tempavatar.GetComponent<UMAData> ();
				if (data != null) {
					avatar = tempavatar;
					return true;
				}
			}
			return false;
		}

		public bool IsFemale()
		{
			return AvatarTools.IsFemale (avatar);
		}
		
		/// <summary>
		/// A null overlay name is filled in by finding the slot with exactly that name and taking
		/// the first overlay whose name occurs inside it. An empty overlay name is not looked up
		/// and makes the call return false, as does a slot name with no library match. On success
		/// the slot is added and a full rebuild is requested.
		/// </summary>
		public bool AddSlotAndOverlayToAvatar(string slotname,string overlayname)
		{
			UMAData data = avatar.GetComponent<UMAData>();
			// If the overlay name is left out, find the first matching overlay
			if (overlayname == null) {
				for (int i = 0; i < context.slotLibrary.slotElementList.Length; i++) {
					if (context.slotLibrary.slotElementList [i].slotName == slotname) {
						overlayname = EnvironmentTools.FindFirstMatchingOverlay (context, context.slotLibrary.slotElementList [i]);
						break;
					}
				}
			}
			if(!string.IsNullOrEmpty(slotname) && !string.IsNullOrEmpty(overlayname))
			{
				Debug.Log (slotname + "/" + overlayname);
				EnvironmentTools.AddSlot (data,slotname,overlayname,context);
				UpdateAvatar ();
				return true;
			}
			return false;
		}

		public float[] GetAvatarShapeValues()
		{
			float[] shapes = null;
			if (avatar != null) {
				UMAData data = avatar.GetComponent<UMAData> ();
				if (data != null) {
					// The array length is fixed at 46 values for Humanoid.ReadShapeControls to
					// fill; the result is null when there is no avatar or UMAData.
					shapes = new float[46];
					Humanoid.ReadShapeControls (shapes, data);
				}
			}
			return shapes;
		}

		public void SetAvatarShapeValues(float[] shapes)
		{
			if (avatar != null) {
				UMAData data = avatar.GetComponent<UMAData> ();
				if (data != null) {
					Humanoid.WriteShapeControls(shapes,data);
					UpdateAvatarShape ();
				}
			}
		}

		public void UpdateAvatar()
		{
			if (avatar != null) {
				UMAData data = avatar.GetComponent<UMAData> ();
				if (data != null) {
					// Sets all three Dirty flags, the full rebuild used after slot changes.
					data.Dirty (true, true, true);
				}
			}
		}
		
		public void UpdateAvatarShape()
		{
			if (avatar != null) {
				UMAData data = avatar.GetComponent<UMAData> ();
				if (data != null) {
					// Sets only the first Dirty flag, the partial rebuild requested after shape
					// values are written.
					data.Dirty (true, false, false);
				}
			}
		}
	}
}
