/*
 * Immediate-mode GUILayout widgets for the wizard: slot preview grids, overlay lists filtered by
 * bit flags, and an X/Y/Z axis picker with a slider, plus small colour and texture helpers. They
 * must run inside OnGUI. Each "Propose" helper draws its control and returns the selection only on
 * the frame its button is clicked, so callers act on a true or non-null result.
 */
using UnityEngine;
using System.Collections.Generic;
using UMA.UMAWizard.Races;

namespace UMA.UMAWizard
{
	public class GUITools
	{
		public GUITools()
		{
		}
		
		/// <summary>
		/// Passes section before female, which is the argument order Humanoid.ShowShapeControls
		/// takes.
		/// </summary>
		public static void ShowHumanShapeControls(float[] sliderControlList,bool female,int section)
		{
			Humanoid.ShowShapeControls(sliderControlList,section,female);
		}
		
		/// <summary>
		/// previews must line up with the library's slot array by index. Drawing stops at the first
		/// slot whose button is clicked and that slot's name is returned, so later previews are not
		/// drawn on that frame; null means no click.
		/// </summary>
		public static string ShowAllSlotPreviews(SlotLibrary slotLibrary,
		                                         string[] slotPreviewKeys,
		                                         int[] slotPreviewValues,
		                                         Texture2D[] previews)
		{
			// Show preview windows for all slots in the library
			SlotData[] slotArray = slotLibrary.slotElementList;
			for (int i = 0; i < slotArray.Length; i++) {
				if (ProposePreview (previews [i])) {
					return slotArray [i].slotName;
				}
				GUILayout.Space (64);
			}
			return null;
		}
		
		/// <summary>
		/// A 128x128 box above a Select button; the result is true only on the frame the button is
		/// pressed.
		/// </summary>
		public static bool ProposePreview(Texture2D tex)
		{
			bool result = false;
			GUILayout.BeginVertical ();
			GUILayout.Box (tex, GUILayout.Width (128), GUILayout.Height (128));
			if (GUILayout.Button ("Select")) {
				result = true;
			}
			GUILayout.EndVertical ();
			return result;
		}
		
		/// <summary>
		/// An overlay is listed only if its flag value contains every bit of filter. For example,
		/// filter 6 (binary 110) shows value 7 (111) but hides value 4 (100), and filter 0 shows
		/// every overlay. overlayFilterValues must line up with the library's overlay array.
		/// </summary>
		public static string ProposeOverlaysInLibrary(OverlayLibrary overlayLibrary,
		                                              string slotname,
		                                              string[] overlayFilterKeys,
		                                              int[] overlayFilterValues,
		                                              int filter)
		{
			OverlayData[] overlayArray = overlayLibrary.overlayElementList;
			int val;
			for (int i = 0; i < overlayArray.Length; i++) {
				val = overlayFilterValues [i];
				if ((val & filter) == filter) {
					if (ProposeSelection (overlayArray [i].overlayName)) {
						return overlayArray [i].overlayName;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Linear search with exact string equality; the result is -1 when match is absent or the
		/// list is empty.
		/// </summary>
		public static int FindIndexOf(string[] list,string match)
		{
			for (int i = 0; i < list.Length; i++) {
				if (list [i] == match) {
					return i;
				}
			}
			return -1;
		}
		
		// Replacement for UMATransform.GUIControls
		public static bool FriendlyTransformControls(string label,ref int bxyz,ref float adjust,float min,float max)
		{
			bool changed = false;
			bool[] bArr = new bool[3];
			bool[] bArrOrg = new bool[3];
			int bxyzorg = bxyz;
			float adjustorg = adjust;
			
			// Wraps the axis index into the toggle array; for example, 4 becomes 1, so the Y
			// toggle starts on.
			bxyz = bxyz%3;
			bArr[bxyz] = true;
			bArr.CopyTo(bArrOrg,0);
			
			GUILayout.Label (label);
			GUILayout.BeginHorizontal();
			// Changes the shared skin's button text colour and restores it afterwards.
			Color textColor = GUI.skin.button.normal.textColor;
			GUI.skin.button.normal.textColor =Color.red;
			bArr[0] = GUILayout.Toggle(bArr[0], "X", "Button",GUILayout.Width(24));
			GUI.skin.button.normal.textColor =Color.green;
			bArr[1] = GUILayout.Toggle(bArr[1], "Y", "Button",GUILayout.Width(24));
			GUI.skin.button.normal.textColor =Color.blue;
			bArr[2] = GUILayout.Toggle(bArr[2], "Z", "Button",GUILayout.Width(24));
			GUI.skin.button.normal.textColor =textColor;
			
			adjust = GUILayout.HorizontalSlider(adjust,min,max);
			if (GUILayout.Button("0",GUILayout.Width(24)))
			{
				adjust = 0;
			}
			GUILayout.EndHorizontal();
			
			// if one of the sliders changed but the mode didn't - we need to change the mode to the bxyz which just changed
			if (bArrOrg[0] != bArr[0])
			{
				if (bArr[0])
				{
					// X was on, is on, but never was before - use it
					bxyz = 0;
				}
			}
			if (bArrOrg[1] != bArr[1])
			{
				if (bArr[1])
				{
					// Y was on, is on, but never was before - use it
					bxyz = 1;
				}
			}
			if (bArrOrg[2] != bArr[2])
			{
				if (bArr[2])
				{
					// Z was on, is on, but never was before - use it
					bxyz = 2;
				}
			}
			
			// The change is detected before adjust is reset, so an axis switch is still reported
			// even if the slider was already at 0.
			if (adjustorg != adjust || bxyzorg != bxyz)
			{
				changed = true;
			}
			
			// Switching axis clears the adjustment, so a value set for one axis is never carried
			// over to the next.
			if (bxyzorg != bxyz)
			{
				// reset when switching
				adjust = 0;
			}
			
			return changed;
		}
		
		public static bool ProposeSelection(string name,string button,int width)
		{
			bool result = false;
			GUILayout.BeginHorizontal ();
			GUILayout.Label (name);
			if (GUILayout.Button (button, GUILayout.Width (width))) {
				result = true;
			}
			GUILayout.EndHorizontal ();
			return result;
		}
		
		public static bool ProposeSelection(string name)
		{
			bool result = false;
			GUILayout.BeginHorizontal ();
			GUILayout.Label (name);
			if (GUILayout.Button ("Select", GUILayout.Width (128))) {
				result = true;
			}
			GUILayout.EndHorizontal ();
			return result;
		}
		
		/// <summary>
		/// vals must hold at least three entries; the three-argument Color constructor sets alpha
		/// to 1.
		/// </summary>
		public static Color VectorToColor(float[] vals)
		{
			return new Color (vals [0], vals [1], vals [2]);
		}
		
		/// <summary>
		/// Every one of the width*height pixels gets the same colour; Apply uploads the pixels so
		/// the texture can be drawn.
		/// </summary>
		public static Texture2D MakeTex(int width,int height,Color col)
		{
			Color[] texColors = new Color[width * height];
			for (int i = 0; i < texColors.Length; i++)
				texColors[i] = col;
			
			Texture2D result = new Texture2D(width, height);
			result.SetPixels(texColors);
			result.Apply();
			return result;
		}
	}
}
