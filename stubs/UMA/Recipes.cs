// Stand-in for UMA's core data: UMAData with its recipe, the race, slot and overlay libraries and
// their assets, the humanoid DNA, the context, and the recipes (packed by names, loaded through
// the context's libraries).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UMA;

namespace UMA
{
	/// <summary>An avatar's data: its recipe, and what its generator built from it (root, animator, renderer).</summary>
	public class UMAData : MonoBehaviour
	{
		/// <summary>The race, the slots with their overlays, and the DNA by type.</summary>
		public class UMARecipe
		{
			public RaceData raceData;
			public SlotData[] slotDataList = new SlotData[0];
			public Dictionary<Type, UMADna> umaDna = new Dictionary<Type, UMADna>();
			public void SetRace(RaceData race) => raceData = race;
		}

		public UMARecipe umaRecipe = new UMARecipe();
		public UMAGeneratorBase umaGenerator;
		public GameObject umaRoot;
		public Animator animator;
		public SkinnedMeshRenderer myRenderer;
		public bool isTextureDirty, isMeshDirty, firstBake, _hasUpdatedBefore;
		internal RuntimeAnimatorController animationController;
		bool dirty;
		public event Action<UMAData> OnCharacterUpdated;

		public void SetSlots(SlotData[] slots) => umaRecipe.slotDataList = slots;
		public void SetupOnAwake()
		{
			umaRoot = gameObject;
			animator = GetComponent<Animator>();
		}
		public void Assign(UMAData other)
		{
			umaRoot = other.umaRoot;
			animator = other.animator;
		}

		/// <summary>Hands the avatar to its generator (the scene's, if it has none) to be built again.</summary>
		public void Dirty(bool dnaDirty, bool textureDirty, bool meshDirty)
		{
			isTextureDirty |= textureDirty;
			isMeshDirty |= meshDirty;
			if (dirty) return;
			if (!umaGenerator) umaGenerator = FindObjectOfType<UMAGeneratorBase>();
			dirty = umaGenerator;
			if (dirty) umaGenerator.addDirtyUMA(this);
		}

		/// <summary>The avatar is built: it is clean again, and its listeners are told.</summary>
		public void FireUpdatedEvent(bool cancelled)
		{
			dirty = false;
			_hasUpdatedBefore = true;
			if (!cancelled) OnCharacterUpdated?.Invoke(this);
		}

		/// <summary>The generator's mesh step: the race prefab (skeleton, animator, body) as the root,
		/// unless the avatar has one, the root's animator, unless the data has one, and its renderer,
		/// which the generator shows when all is done.</summary>
		internal void Build()
		{
			if (!umaRoot)
			{
				umaRoot = (GameObject)Instantiate(umaRecipe.raceData.racePrefab, transform);
				Destroy(umaRoot.GetComponent<UMAData>());
			}
			if (!animator) animator = umaRoot.GetComponent<Animator>();
			if (animator && animationController) animator.runtimeAnimatorController = animationController;
			myRenderer = umaRoot.GetComponent<SkinnedMeshRenderer>() ?? umaRoot.AddComponent<SkinnedMeshRenderer>();
			myRenderer.enabled = false;
			isTextureDirty = isMeshDirty = firstBake = false;
		}
	}

	public abstract class UMADna
	{
		internal UMADna Copy() => (UMADna)MemberwiseClone();
	}
	/// <summary>The humanoid shape values, 0 to 1, half by default.</summary>
	public class UMADnaHumanoid : UMADna
	{
		public float height = .5f, headSize = .5f, headWidth = .5f, neckThickness = .5f, armLength = .5f, forearmLength = .5f,
			armWidth = .5f, forearmWidth = .5f, handsSize = .5f, feetSize = .5f, legSeparation = .5f, upperMuscle = .5f,
			lowerMuscle = .5f, upperWeight = .5f, lowerWeight = .5f, legsSize = .5f, belly = .5f, waist = .5f, gluteusSize = .5f,
			earsSize = .5f, earsPosition = .5f, earsRotation = .5f, noseSize = .5f, noseCurve = .5f, noseWidth = .5f,
			noseInclination = .5f, nosePosition = .5f, nosePronounced = .5f, noseFlatten = .5f, chinSize = .5f,
			chinPronounced = .5f, chinPosition = .5f, mandibleSize = .5f, jawsSize = .5f, jawsPosition = .5f, cheekSize = .5f,
			cheekPosition = .5f, lowCheekPronounced = .5f, lowCheekPosition = .5f, foreheadSize = .5f, foreheadPosition = .5f,
			lipsSize = .5f, mouthSize = .5f, eyeRotation = .5f, eyeSize = .5f, breastSize = .5f;
	}

	public class RaceData : ScriptableObject
	{
		public string raceName;
		/// <summary>The race's root: its skeleton, animator, body and UMAData.</summary>
		public GameObject racePrefab;
	}
	public class OverlayData : ScriptableObject
	{
		public string overlayName;
		internal Color color = Color.white;
	}
	public class SlotData : ScriptableObject
	{
		public string slotName;
		List<OverlayData> overlays = new List<OverlayData>();
		public void AddOverlay(OverlayData overlay) => overlays.Add(overlay);
		public List<OverlayData> GetOverlayList() => overlays;
		internal SlotData Copy(List<OverlayData> overlayList) =>
			new SlotData { name = name, slotName = slotName, overlays = overlayList ?? new List<OverlayData>() };
	}

	public class RaceLibrary : MonoBehaviour
	{
		readonly List<RaceData> races = new List<RaceData>();
		Dictionary<string, RaceData> byName = new Dictionary<string, RaceData>();
		public void AddRace(RaceData race) => races.Add(race);
		public void UpdateDictionary() => byName = races.ToDictionary(r => r.raceName);
		public RaceData GetRace(string name) => byName.TryGetValue(name, out var race) ? race : null;
	}
	/// <summary>The slots by name; an instance is a copy with its own (or the given) overlay list.</summary>
	public class SlotLibrary : MonoBehaviour
	{
		public SlotData[] slotElementList = new SlotData[0];
		Dictionary<string, SlotData> byName = new Dictionary<string, SlotData>();
		public void AddSlot(SlotData slot) => slotElementList = slotElementList.Append(slot).ToArray();
		public void UpdateDictionary() => byName = slotElementList.ToDictionary(s => s.slotName);
		public SlotData InstantiateSlot(string name) => InstantiateSlot(name, null);
		public SlotData InstantiateSlot(string name, List<OverlayData> overlayList) => byName[name].Copy(overlayList);
	}
	public class OverlayLibrary : MonoBehaviour
	{
		public OverlayData[] overlayElementList = new OverlayData[0];
		Dictionary<string, OverlayData> byName = new Dictionary<string, OverlayData>();
		public void AddOverlay(OverlayData overlay) => overlayElementList = overlayElementList.Append(overlay).ToArray();
		public void UpdateDictionary() => byName = overlayElementList.ToDictionary(o => o.overlayName);
		public OverlayData InstantiateOverlay(string name) => InstantiateOverlay(name, Color.white);
		public OverlayData InstantiateOverlay(string name, Color color) =>
			new OverlayData { name = byName[name].name, overlayName = name, color = color };
	}

	public class UMAContext : MonoBehaviour
	{
		public RaceLibrary raceLibrary;
		public SlotLibrary slotLibrary;
		public OverlayLibrary overlayLibrary;
	}

	public abstract class UMARecipeBase : ScriptableObject
	{
		/// <summary>Fills the recipe from this asset through the context's libraries.</summary>
		public abstract void Load(UMAData.UMARecipe umaRecipe, UMAContext context);
	}
	public class UMATextRecipe : UMAPackedRecipeBase { }
}

/// <summary>A recipe kept by names: the race, the slots (a slot may share an earlier one's
/// overlay list) with their overlays and colours, and copies of the DNA.</summary>
public class UMAPackedRecipeBase : UMARecipeBase
{
	public class UMAPackRecipe
	{
		internal string race;
		internal List<(string slot, int sharedWith, (string name, Color color)[] overlays)> slots =
			new List<(string, int, (string, Color)[])>();
		internal List<UMADna> dna = new List<UMADna>();
	}

	UMAPackRecipe packed;

	public static UMAPackRecipe PackRecipe(UMAData.UMARecipe recipe)
	{
		var pack = new UMAPackRecipe { race = recipe.raceData.raceName, dna = recipe.umaDna.Values.Select(d => d.Copy()).ToList() };
		var slots = recipe.slotDataList;
		for (int i = 0; i < slots.Length; i++)
		{
			var overlays = slots[i].GetOverlayList();
			pack.slots.Add((slots[i].slotName, Array.FindIndex(slots, 0, i, s => s.GetOverlayList() == overlays),
				overlays.Select(o => (o.overlayName, o.color)).ToArray()));
		}
		return pack;
	}

	public void PackedSave(UMAPackRecipe recipe, UMAContext context) => packed = recipe;

	public override void Load(UMAData.UMARecipe umaRecipe, UMAContext context)
	{
		umaRecipe.SetRace(context.raceLibrary.GetRace(packed.race));
		var slots = new SlotData[packed.slots.Count];
		for (int i = 0; i < slots.Length; i++)
		{
			var (name, sharedWith, overlays) = packed.slots[i];
			slots[i] = context.slotLibrary.InstantiateSlot(name, sharedWith < 0 ? null : slots[sharedWith].GetOverlayList());
			if (sharedWith < 0)
				foreach (var o in overlays) slots[i].AddOverlay(context.overlayLibrary.InstantiateOverlay(o.name, o.color));
		}
		umaRecipe.slotDataList = slots;
		umaRecipe.umaDna = packed.dna.ToDictionary(d => d.GetType(), d => d.Copy());
	}
}
