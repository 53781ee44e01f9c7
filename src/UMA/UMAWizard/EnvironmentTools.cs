/*
 * Helpers that edit an UMAData's slot list and build UMA's runtime objects from asset arrays.
 * InitializeLibraries is meant to run first and fills three new library GameObjects;
 * InitializeUMAContext then wires those libraries into a new context and rebuilds their
 * dictionaries. AddSlot and FindFirstMatchingOverlay later look names up through that context.
 * Slot edits replace the recipe's slot array through SetSlots rather than changing it in place,
 * and the caller must mark the data dirty for UMA to rebuild.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

namespace UMA.UMAWizard
{
	public class EnvironmentTools
	{
		
		/// <summary>
		/// Returns the first overlay, in library order, whose name occurs inside the slot name. For
		/// example, with slot "MaleTorso" and overlays ["Male", "MaleTorso"], it returns "Male"
		/// because that overlay comes first. The match is a case-sensitive substring test, and null
		/// is returned when nothing matches.
		/// </summary>
		public static string FindFirstMatchingOverlay(UMAContext context,SlotData slot)
		{
			OverlayData[] overlayArray = context.overlayLibrary.overlayElementList;
			for (int i = 0; i < overlayArray.Length; i++) {
				if (slot.slotName.Contains (overlayArray [i].overlayName)) {
					return overlayArray [i].overlayName;
				}
			}
			return null;
		}

		/// <summary>
		/// Both indices must be within the list; if they are equal the list is left as it was.
		/// </summary>
		public static void SwapOverlay(List<OverlayData> overlaydatalist,int i1, int i2)
		{
			OverlayData temp = overlaydatalist[i1];
			overlaydatalist[i1] = overlaydatalist[i2];
			overlaydatalist[i2] = temp;
		}
		
		/// <summary>
		/// The existing slots are copied into a new list, and one slot from the slot library is
		/// appended. That slot is given a single overlay tinted opaque white, and the whole list is
		/// written back with SetSlots.
		/// </summary>
		public static void AddSlot(UMAData data,string slotname,string overlayname,UMAContext umaContext)
		{
			SlotData[] previousslots = data.umaRecipe.slotDataList;
			List<SlotData> newslots = new List<SlotData> ();
			for (int i = 0; i < previousslots.Length; i++) {
				newslots.Add (previousslots [i]);
			}
			newslots.Add(umaContext.slotLibrary.InstantiateSlot(slotname));
			newslots[newslots.Count-1].AddOverlay(umaContext.overlayLibrary.InstantiateOverlay(overlayname,new Color(1f,1f,1f,1f)));
			data.SetSlots (newslots.ToArray ());
		}
		
		/// <summary>
		/// The new array is exactly one element shorter, so idx must be a valid index. For example,
		/// four slots with idx 1 keep the old slots 0, 2 and 3. An empty slot list is left
		/// untouched.
		/// </summary>
		public static void RemoveSlot(UMAData data,int idx)
		{
			SlotData[] previousslots = data.umaRecipe.slotDataList;
			if (previousslots.Length > 0) {
				SlotData[] newslots = new SlotData[previousslots.Length-1];
				int i = 0;
				for (int j = 0; j < previousslots.Length; j++) {
					if (j != idx) {
						newslots [i++] = previousslots [j];
					}
				}
				data.SetSlots (newslots);
			}
		}

		/// <summary>
		/// For each slot, a PNG named after the slot is loaded from the UMAWGUI slot texture
		/// folder; a file that is not found leaves null in that entry. The dictionary maps each
		/// slot name to its index, which matches both the library's slot array and the texture
		/// array.
		/// </summary>
		public static void LoadPreviewResources(out PreviewDictionary slotpreviewdictionary,out Texture2D[] slotpreviewtex,SlotLibrary slotlibrary)
		{
			// Resource based
			SlotData[] slotArray = slotlibrary.slotElementList;
			slotpreviewdictionary = new PreviewDictionary ();
			slotpreviewtex = new Texture2D[slotArray.Length];
			for (int i = 0; i < slotArray.Length; i++) {
				slotpreviewtex [i] = (Texture2D)Resources.LoadAssetAtPath ("Assets/Resources/UMAWGUI/Textures/Slots/"+slotArray [i].slotName + ".png", typeof(Texture2D));
				slotpreviewdictionary.Add (slotArray [i].slotName, i);
			}
		}

		/// <summary>
		/// Each library gets its own GameObject. The assets are added in array order, and the new
		/// components are returned through the ref parameters.
		/// </summary>
		public static void InitializeLibraries(ref RaceLibrary raceLibrary,ref SlotLibrary slotLibrary,ref OverlayLibrary overlayLibrary,RaceData[] races,SlotData[] slots,OverlayData[] overlays)
		{
			// Create slot library
			GameObject slotlibraryObj = new GameObject("SlotLibrary");
			slotLibrary = slotlibraryObj.AddComponent<SlotLibrary> ();
			for (int i = 0; i < slots.Length; i++) {
				slotLibrary.AddSlot (slots[i]);
			}

			// Create overlay library
			GameObject overlaylibraryObj = new GameObject("OverlayLibrary");
			overlayLibrary = overlaylibraryObj.AddComponent<OverlayLibrary> ();
			for (int i = 0; i < overlays.Length; i++) {
				overlayLibrary.AddOverlay (overlays[i]);
			}

			// Create race library
			GameObject racelibraryObj = new GameObject("RaceLibrary");
			raceLibrary = racelibraryObj.AddComponent<RaceLibrary> ();
			for (int i = 0; i < races.Length; i++) {
				raceLibrary.AddRace (races[i]);
			}
		}

		/// <summary>
		/// The dictionaries are rebuilt after the libraries are assigned, so that name lookups
		/// through the context see the assets added by InitializeLibraries.
		/// </summary>
		public static void InitializeUMAContext(ref UMAContext umaContext,RaceLibrary raceLibrary,SlotLibrary slotLibrary,OverlayLibrary overlayLibrary)
		{
			// Create UMA context object
			GameObject umacontextObj = new GameObject("UMAContext");
			umaContext = umacontextObj.AddComponent<UMAContext> ();
			umaContext.raceLibrary = raceLibrary;
			umaContext.slotLibrary = slotLibrary;
			umaContext.overlayLibrary= overlayLibrary;

			// Call update dictionaries
			umaContext.raceLibrary.UpdateDictionary ();
			umaContext.slotLibrary.UpdateDictionary ();
			umaContext.overlayLibrary.UpdateDictionary ();
		}

		/// <summary>
		/// The settings are read from an instantiated copy of the prefab rather than from the
		/// prefab asset itself. Each field is copied onto the new generator, and the copy is
		/// destroyed once all of its fields have been read.
		/// </summary>
		public static void InitializeUMAGenerator(GameObject umaGeneratorPrefab,ref UMAGenerator umaGenerator)
		{
			// Create UMA generator object
			GameObject umageneratorObj = new GameObject("UMAGenerator");
			umaGenerator = umageneratorObj.AddComponent<UMAGenerator>();
			GameObject instantiatedGenerator = Object.Instantiate (umaGeneratorPrefab) as GameObject;
			UMAGenerator tempUMAGenerator = instantiatedGenerator.GetComponent<UMAGenerator> ();
			umaGenerator.fitAtlas = tempUMAGenerator.fitAtlas;
			umaGenerator.usePRO = tempUMAGenerator.usePRO;
			umaGenerator.AtlasCrop = tempUMAGenerator.AtlasCrop;
			umaGenerator.textureMerge = tempUMAGenerator.textureMerge;
			umaGenerator.maxPixels = tempUMAGenerator.maxPixels;
			umaGenerator.convertRenderTexture = tempUMAGenerator.convertRenderTexture;
			umaGenerator.convertMipMaps = tempUMAGenerator.convertMipMaps;
			umaGenerator.atlasResolution = tempUMAGenerator.atlasResolution;
			umaGenerator.textureNameList = tempUMAGenerator.textureNameList;
			umaGenerator.umaData= tempUMAGenerator.umaData;
			umaGenerator.meshUpdates = tempUMAGenerator.meshUpdates;
			umaGenerator.maxMeshUpdates = tempUMAGenerator.maxMeshUpdates;
			umaGenerator.textureMergePrefab = tempUMAGenerator.textureMergePrefab;
			umaGenerator.tempMatrix = tempUMAGenerator.tempMatrix;
			umaGenerator.meshCombiner = tempUMAGenerator.meshCombiner;
			umaGenerator.unityVersion = tempUMAGenerator.unityVersion;
			Object.Destroy (instantiatedGenerator);
		}

	}
}
