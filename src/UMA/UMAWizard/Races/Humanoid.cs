/*
 * Holds humanoid shape tables and static helpers for building and editing a UMA character. A float
 * array indexed like HUMANOID_SHAPES_NAME, with its limits in HUMANOID_SHAPES_MINMAX, is the
 * working copy of the shapes. ReadShapeControls fills it from the recipe's UMADnaHumanoid,
 * ShowShapeControls draws sliders over it, RandomizeShapeControls nudges parts of it, and
 * WriteShapeControls copies it back. GenerateHumanoidShapes must add that DNA entry before any
 * reading or writing, and the Define methods fill the recipe's seven base slots with their
 * overlays.
 */
using UnityEngine;
using System.Collections.Generic;
using UMA;
using UMA.UMAWizard;

/*==============================================================================
 *        UMA Wizard. Definitions for UMA Humanoid DNA
 *============================================================================*/

namespace UMA.UMAWizard.Races {
	/// <summary>
	/// Section numbers select which slider indices the Show and Randomize methods touch.
	/// </summary>
	[System.Serializable]
	public class Humanoid {

		// shape sections

		public	const	int	SHAPE_SECTION_BODY=0;
		public	const	int	SHAPE_SECTION_HEAD=1;
		public	const	int	SHAPE_SECTION_TORSO=2;
		public	const	int	SHAPE_SECTION_LEGS=3;
		public	const	int	SHAPE_SECTION_ARMS=4;
		public	const	int	SHAPE_SECTION_HANDS=5;

		/// <summary>
		/// Display names indexed by SHAPE_SECTION value, for the five entries listed.
		/// </summary>
		public	static	readonly string[] ShapeSections = new string[] {
			"Body",
			"Head",
			"Torso",
			"Legs",
			"Arms",
		};

		// slot sections

		public	const	int	SLOT_SECTION_ALL=0;
		public	const	int	SLOT_SECTION_BODY=1;
		public	const	int	SLOT_SECTION_HEAD=2;
		public	const	int	SLOT_SECTION_TORSO=3;
		public	const	int	SLOT_SECTION_LEGS=4;
		public	const	int	SLOT_SECTION_ARMS=5;
		public	const	int	SLOT_SECTION_HANDS=6;
		public	const	int	SLOT_SECTION_HAIR=7;
		public	const	int	SLOT_SECTION_CLOTHING=8;

		/// <summary>
		/// Display names indexed by SLOT_SECTION value, as the trailing numbers show.
		/// </summary>
		public	static	readonly string[] SlotSections = new string[] {
			"All",					// 0
			"Body",					// 1
			"Head",					// 2
			"Torso",					// 3
			"Legs",					// 4
			"Arms"					// 5
		};

		// Overlay sections

		public	const	int	OVERLAY_SECTION_ALL=0;
		public	const	int	OVERLAY_SECTION_BODY=1;
		public	const	int	OVERLAY_SECTION_HEAD=2;
		public	const	int	OVERLAY_SECTION_TORSO=3;
		public	const	int	OVERLAY_SECTION_LEGS=4;
		public	const	int	OVERLAY_SECTION_ARMS=5;
		public	const	int	OVERLAY_SECTION_HANDS=6;
		public	const	int	OVERLAY_SECTION_HAIR=7;
		public	const	int	OVERLAY_SECTION_CLOTHING=8;

		/// <summary>
		/// Display names indexed by OVERLAY_SECTION value, laid out like SlotSections.
		/// </summary>
		public	static	readonly string[] OverlaySections = new string[] {
			"All",					// 0
			"Body",					// 1
			"Head",					// 2
			"Torso",					// 3
			"Legs",					// 4
			"Arms"					// 5
		};






		private static Dictionary<string,int>	zk;

		// different types of assets can be added to humanoid
		public const int	HUMAN_ALL		= 0x0FFF;
		/// <summary>
		/// Bit flags: MALE and FEMALE are bits 0 and 1, so UNISEX (0x3) is both of them, and FACE
		/// through GEAR take bits 2 to 11. ANY (0x0FFC) sets every part bit and no gender bit, and
		/// ALL (0x0FFF) is ANY | UNISEX. Combine flags with | and test them with &amp;, as in
		/// ((HUMAN_MALE | HUMAN_HEAD) &amp; HUMAN_HEAD) != 0.
		/// </summary>
		public const int	HUMAN_ANY		= 0x0FFC;
		public const int	HUMAN_NONE		= 0x0000;
		public const int	HUMAN_MALE		= 0x0001;
		public const int	HUMAN_FEMALE	= 0x0002;
		public const int	HUMAN_UNISEX	= 0x0003;
		public const int	HUMAN_FACE		= 0x0004;
		public const int	HUMAN_HEAD		= 0x0008;
		public const int	HUMAN_TORSO		= 0x0010;
		public const int	HUMAN_LEGS		= 0x0020;
		public const int	HUMAN_ARMS		= 0x0040;
		public const int	HUMAN_HANDS		= 0x0080;
		public const int	HUMAN_BODY		= 0x0100;
		public const int	HUMAN_HAIR		= 0x0200;
		public const int	HUMAN_CLOTHING	= 0x0400;
		public const int	HUMAN_GEAR		= 0x0800;
		/// <summary>
		/// Shape indices run from 0 to 45, and the helpers here read and write index 45, so every
		/// slider array passed to them needs at least this many entries.
		/// </summary>
		public const int	HUMANOID_DNA_SHAPES = 46;


	/// <summary>
	/// The position of each name fixes what the same index means in every slider array: 0 is
	/// height, 36 is breast size, 43 is head width, 44 is eye size and 45 is eye rotation.
	/// WriteShapeControls and ReadShapeControls follow this order.
	/// </summary>
	public	static	readonly string[] HUMANOID_SHAPES_NAME = {
	"Height",
	"Head size",
	"Neck",
	"Arm Length",
	"Hands Size",
	"Feet size",
	"Leg separation",
	"Upper muscle",
	"Lower muscle",
	"Upper weight",
	"Lower weight",
	"Legs size",
	"Ears size",
	"Ears position",
	"Ears rotation",
	"Nose size",
	"Nose curve",
	"Nose width",
	"Nose inclination",
	"Nose position",
	"Nose pronounced",
	"Nose flatten",
	"Chin size",
	"Chin pronounced",
	"Chin position",
	"Mandible size",
	"Jaw size",
	"Jaw position",
	"Cheek size",
	"Cheek position",
	"LowCheek pronounced",
	"LowCheek position",
	"Forehead size",
	"Forehead position",
	"Lips size",
	"Mouth size",
	"Breats size",
	"Gluteus size",
	"Arm Width",
	"Forearm Length",
	"Forearm Width",
	"Belly",
	"Waist",
	"Head width",
    "Eye size",
    "Eye rotation"
	};

	/// <summary>
	/// Two floats per shape index: entry 2*idx is the minimum and 2*idx+1 is the maximum, so index
	/// 45 reads entries 90 and 91. Every pair listed is 0 to 2.
	/// </summary>
	public static readonly float[] HUMANOID_SHAPES_MINMAX = {
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
		0.0f, 2.0f,
        0.0f, 2.0f,
        0.0f, 2.0f,
        0.0f, 2.0f
	};

		// chance of randomizing 10% slider
		public static void RandomizeShapeControl(float[] sliders, int idx) {
				// Random.value lies in [0,1], so rdm lies in [-1,1] and the step below is at most
				// 0.1 in either direction.
				float rdm = 2.0f * Random.value - 1.0f;
				sliders[idx] += 0.1f * rdm;
				// Clamps to the index's range: a slider at 1.95 with rdm 0.8 reaches 2.03 and is
				// cut back to 2.0, and one at 0.04 with rdm -0.6 reaches -0.02 and is raised to 0.
				if (sliders[idx] < HUMANOID_SHAPES_MINMAX[2*idx + 0])
					sliders[idx] = HUMANOID_SHAPES_MINMAX[2*idx + 0];
				if (sliders[idx] > HUMANOID_SHAPES_MINMAX[2*idx + 1])
					sliders[idx] = HUMANOID_SHAPES_MINMAX[2*idx + 1];
		}

		// randomize a specific group
		public static void RandomizeShapeControls(float[] sliderControlList, int section, bool female) {

				// Uses the same indices per section as ShowShapeControls, except that height (0)
				// and head size (1) are never randomized. Any other section value,
				// SHAPE_SECTION_HANDS included, matches no case and changes nothing.
				switch (section) {
				// Indices 7 to 10 are upper muscle, lower muscle, upper weight and lower weight.
				case SHAPE_SECTION_BODY:
					RandomizeShapeControl(sliderControlList, 7);
					RandomizeShapeControl(sliderControlList, 8);
					RandomizeShapeControl(sliderControlList, 9);
					RandomizeShapeControl(sliderControlList, 10);
					break;
				// By HUMANOID_SHAPES_NAME these are head width, forehead, ears, cheeks, nose,
				// eyes, lips and mouth, mandible and jaw, neck and chin.
				case SHAPE_SECTION_HEAD:
					RandomizeShapeControl(sliderControlList, 43);
					RandomizeShapeControl(sliderControlList, 32);
					RandomizeShapeControl(sliderControlList, 33);
					RandomizeShapeControl(sliderControlList, 12);
					RandomizeShapeControl(sliderControlList, 13);
					RandomizeShapeControl(sliderControlList, 14);
					RandomizeShapeControl(sliderControlList, 28);
					RandomizeShapeControl(sliderControlList, 29);
					RandomizeShapeControl(sliderControlList, 30);
					RandomizeShapeControl(sliderControlList, 31);
					RandomizeShapeControl(sliderControlList, 15);
					RandomizeShapeControl(sliderControlList, 16);
					RandomizeShapeControl(sliderControlList, 17);
					RandomizeShapeControl(sliderControlList, 18);
					RandomizeShapeControl(sliderControlList, 19);
					RandomizeShapeControl(sliderControlList, 20);
					RandomizeShapeControl(sliderControlList, 21);
					RandomizeShapeControl(sliderControlList, 44);
					RandomizeShapeControl(sliderControlList, 45);
					RandomizeShapeControl(sliderControlList, 34);
					RandomizeShapeControl(sliderControlList, 35);
					RandomizeShapeControl(sliderControlList, 25);
					RandomizeShapeControl(sliderControlList, 26);
					RandomizeShapeControl(sliderControlList, 27);
					RandomizeShapeControl(sliderControlList, 2);
					RandomizeShapeControl(sliderControlList, 22);
					RandomizeShapeControl(sliderControlList, 23);
					RandomizeShapeControl(sliderControlList, 24);
					break;
				case SHAPE_SECTION_TORSO:
					// Breast size (36) changes only when female is true; belly (41), waist (42)
					// and gluteus (37) change every time.
					if (female) RandomizeShapeControl(sliderControlList, 36);
					RandomizeShapeControl(sliderControlList, 41);
					RandomizeShapeControl(sliderControlList, 42);
					RandomizeShapeControl(sliderControlList, 37);
					break;
				// Feet size (5), leg separation (6) and legs size (11).
				case SHAPE_SECTION_LEGS:
					RandomizeShapeControl(sliderControlList, 5);
					RandomizeShapeControl(sliderControlList, 6);
					RandomizeShapeControl(sliderControlList, 11);
					break;
				// Arm length (3), arm width (38), forearm length (39), forearm width (40) and
				// hands size (4).
				case SHAPE_SECTION_ARMS:
					RandomizeShapeControl(sliderControlList, 3);
					RandomizeShapeControl(sliderControlList, 38);
					RandomizeShapeControl(sliderControlList, 39);
					RandomizeShapeControl(sliderControlList, 40);
					RandomizeShapeControl(sliderControlList, 4);
					break;
			}
		}

	// Define basic elements from element library 
	public static void DefineBasicMaleSlots(
			UMAData data,
			UMAContext context,
			Color skinColor,
			float skinTone,
			Color hairColor
	)
	{

		// In the element library, find a slot (or create one)


		SlotLibrary slib = context.slotLibrary;
		OverlayLibrary olib = context.overlayLibrary;

		// Replaces any previous slot list with seven new entries in a fixed order: 0 eyes, 1 face,
		// 2 torso, 3 hands, 4 inner mouth, 5 legs and 6 feet.
		data.umaRecipe.slotDataList = new SlotData[7];
		data.umaRecipe.slotDataList[0] = slib.InstantiateSlot("MaleEyes");

		// The base EyeOverlay is added first, then EyeOverlayAdjust is tinted with a random colour
		// whose red, green and blue each lie between 0.1 and 0.9 and whose alpha is 1. Each call
		// therefore gives different eye colours.
		data.umaRecipe.slotDataList[0].AddOverlay(olib.InstantiateOverlay("EyeOverlay"));
		data.umaRecipe.slotDataList[0].AddOverlay(olib.InstantiateOverlay("EyeOverlayAdjust",new Color(Random.Range(0.1f,0.9f),Random.Range(0.1f,0.9f),Random.Range(0.1f,0.9f),1.0f)));

		data.umaRecipe.slotDataList[1] = slib.InstantiateSlot ("MaleFace");
		data.umaRecipe.slotDataList[1].AddOverlay(olib.InstantiateOverlay("MaleHead02",skinColor));
		// Color * float scales all four channels, alpha included, so the eyebrows get 5% of
		// hairColor: (1, 0.5, 0, 1) becomes (0.05, 0.025, 0, 0.05).
		data.umaRecipe.slotDataList[1].AddOverlay(olib.InstantiateOverlay("MaleEyebrow01",hairColor*0.05f));


		data.umaRecipe.slotDataList[2] = slib.InstantiateSlot ("MaleTorso");
		// Only the torso receives the skin overlay directly; slots 3, 5 and 6 are created from its
		// overlay list, so slot 2 has to be filled before them.
		data.umaRecipe.slotDataList[2].AddOverlay(olib.InstantiateOverlay("MaleBody01", skinColor));

		data.umaRecipe.slotDataList[3] = slib.InstantiateSlot ("MaleHands",data.umaRecipe.slotDataList[2].GetOverlayList());
		// skin overlay must be added to hands, otherwise the hands would lack it, because of the skin passbone masks

		data.umaRecipe.slotDataList[4] = slib.InstantiateSlot ("MaleInnerMouth");
		data.umaRecipe.slotDataList[4].AddOverlay(olib.InstantiateOverlay("InnerMouth"));

		data.umaRecipe.slotDataList[5] = slib.InstantiateSlot ("MaleLegs", data.umaRecipe.slotDataList[2].GetOverlayList());

		data.umaRecipe.slotDataList[6] = slib.InstantiateSlot ("MaleFeet", data.umaRecipe.slotDataList[2].GetOverlayList());

		// and that's all!
	}

	public static void DefineBasicFemaleSlots(
			UMAData data,
			UMAContext context,
			Color skinColor,
			float skinTone,
			Color hairColor
	)
	{

		// In the element library, find a slot (or create one)


		SlotLibrary slib = context.slotLibrary;
		OverlayLibrary olib = context.overlayLibrary;

		// Same seven-slot layout and order as DefineBasicMaleSlots, using female slot and overlay
		// names; the face gets FemaleHead01 where the male version uses MaleHead02.
		data.umaRecipe.slotDataList = new SlotData[7];
		data.umaRecipe.slotDataList[0] = slib.InstantiateSlot("FemaleEyes");

		data.umaRecipe.slotDataList[0].AddOverlay(olib.InstantiateOverlay("EyeOverlay"));
		data.umaRecipe.slotDataList[0].AddOverlay(olib.InstantiateOverlay("EyeOverlayAdjust",new Color(Random.Range(0.1f,0.9f),Random.Range(0.1f,0.9f),Random.Range(0.1f,0.9f),1.0f)));

		data.umaRecipe.slotDataList[1] = slib.InstantiateSlot ("FemaleFace");
		data.umaRecipe.slotDataList[1].AddOverlay(olib.InstantiateOverlay("FemaleHead01",skinColor));
		data.umaRecipe.slotDataList[1].AddOverlay(olib.InstantiateOverlay("FemaleEyebrow01",hairColor*0.05f));

		data.umaRecipe.slotDataList[2] = slib.InstantiateSlot ("FemaleTorso");
		data.umaRecipe.slotDataList[2].AddOverlay(olib.InstantiateOverlay("FemaleBody01", skinColor));

		// Hands, legs and feet again take slot 2's overlay list, so the torso line above must run
		// first.
		data.umaRecipe.slotDataList[3] = slib.InstantiateSlot ("FemaleHands",data.umaRecipe.slotDataList[2].GetOverlayList());

		data.umaRecipe.slotDataList[4] = slib.InstantiateSlot ("FemaleInnerMouth");
		data.umaRecipe.slotDataList[4].AddOverlay(olib.InstantiateOverlay("InnerMouth"));

		data.umaRecipe.slotDataList[5] = slib.InstantiateSlot ("FemaleLegs", data.umaRecipe.slotDataList[2].GetOverlayList());

		data.umaRecipe.slotDataList[6] = slib.InstantiateSlot ("FemaleFeet", data.umaRecipe.slotDataList[2].GetOverlayList());

		// and that's all!
	}

	/// <summary>
	/// Creates a UMADnaHumanoid, registers it in the recipe's DNA under its own type and then sets
	/// starting values. ReadShapeControls and WriteShapeControls look it up by
	/// typeof(UMADnaHumanoid), so this must run before either of them.
	/// </summary>
	public static void GenerateHumanoidShapes(UMAData data)
	{
		// Generate Humanoid shapes

		UMADnaHumanoid newHumanoid = new UMADnaHumanoid();
		data.umaRecipe.umaDna.Add(newHumanoid.GetType(), newHumanoid);

		newHumanoid.headSize=0.5f;
		newHumanoid.headWidth=0.5f;
		newHumanoid.neckThickness=0.5f;
		newHumanoid.handsSize=0.5f;
		newHumanoid.feetSize=0.5f;
		newHumanoid.legSeparation=0.5f;

		// Only the raceName values HumanMale and HumanFemale set these five fields; any other race
		// skips them. The upperMuscle set here also feeds the derived values further down.
		switch (data.umaRecipe.raceData.raceName) {
		case "HumanMale": 
			newHumanoid.upperMuscle=0.6f;
			newHumanoid.height=0.50f;
			newHumanoid.waist=0.50f;
			newHumanoid.breastSize=0.0f;
			newHumanoid.gluteusSize=0.4f;
			break;
		case "HumanFemale":
			// Compared with HumanMale, the female starts shorter (0.40 against 0.50), has a
			// narrower waist (0.30 against 0.50) and has breastSize 0.55 against 0.0.
			newHumanoid.upperMuscle=0.50f;
			newHumanoid.height=0.40f;
			newHumanoid.waist=0.30f;
			newHumanoid.breastSize=0.55f;
			newHumanoid.gluteusSize=0.5f;
			break;
		}

		newHumanoid.armLength=0.5f;
		newHumanoid.forearmLength=0.5f;
		newHumanoid.armWidth=0.55f;
		newHumanoid.forearmWidth=0.55f;

		// Derived values: upperWeight and lowerMuscle copy upperMuscle, and belly copies
		// upperWeight, so a HumanMale gets 0.6 for all four and a HumanFemale gets 0.5.
		newHumanoid.upperWeight=newHumanoid.upperMuscle;
		newHumanoid.lowerMuscle=newHumanoid.upperMuscle;
		newHumanoid.lowerWeight=0.3f;

		newHumanoid.belly=newHumanoid.upperWeight;		
		newHumanoid.legsSize = 0.5f;

		// From the ears onward every face value starts at 0.55, except mandibleSize at 0.5 and
		// foreheadPosition at 0.3.
		newHumanoid.earsSize=0.55f;
		newHumanoid.earsPosition=0.55f;
		newHumanoid.earsRotation=0.55f;

		newHumanoid.noseSize=0.55f;
		newHumanoid.noseCurve=0.55f;
		newHumanoid.noseWidth=0.55f;
		newHumanoid.noseInclination=0.55f;
		newHumanoid.nosePosition=0.55f;
		newHumanoid.nosePronounced=0.55f;
		newHumanoid.noseFlatten=0.55f;

		newHumanoid.chinSize=0.55f;
		newHumanoid.chinPronounced=0.55f;
		newHumanoid.chinPosition=0.55f;
		newHumanoid.mandibleSize=0.5f;

		newHumanoid.jawsSize=0.55f;
		newHumanoid.jawsPosition=0.55f;

		newHumanoid.cheekSize=0.55f;
		newHumanoid.cheekPosition=0.55f;
		newHumanoid.lowCheekPronounced=0.55f;
		newHumanoid.lowCheekPosition=0.55f;

		newHumanoid.foreheadSize=0.55f;
		newHumanoid.foreheadPosition=0.3f;
		newHumanoid.lipsSize=0.55f;
		newHumanoid.mouthSize=0.55f;

		newHumanoid.eyeRotation=0.55f;
		newHumanoid.eyeSize=0.55f;

	}

		// Slider control
		public static void ShowShapeControlSlider(float[] sliders, int idx) {
			// GUILayout draws immediate-mode UI, so this must run during OnGUI; the horizontal
			// group keeps the label and the slider on one row.
			GUILayout.BeginHorizontal ();
			GUILayout.Label(HUMANOID_SHAPES_NAME[idx]);
			// HorizontalSlider returns the dragged value on each GUI pass, kept within this
			// index's min and max, and storing it back is what makes the edit last.
			sliders[idx] = GUILayout.HorizontalSlider(sliders[idx], HUMANOID_SHAPES_MINMAX[2*idx + 0], HUMANOID_SHAPES_MINMAX[2*idx + 1]);
			GUILayout.EndHorizontal();
		}

		// Write shape controls for specific sections
		public static void ShowShapeControls(float[] sliderControlList, int section, bool female) {

			// Draws the same per-section indices as RandomizeShapeControls, plus height in BODY
			// and head size in HEAD, in the listed order. Any unmatched section draws nothing.
			switch (section) {
			case SHAPE_SECTION_BODY:
				ShowShapeControlSlider(sliderControlList, 0);
				ShowShapeControlSlider(sliderControlList, 7);
				ShowShapeControlSlider(sliderControlList, 8);
				ShowShapeControlSlider(sliderControlList, 9);
				ShowShapeControlSlider(sliderControlList, 10);
				break;
			case SHAPE_SECTION_HEAD:
				ShowShapeControlSlider(sliderControlList, 1);
				ShowShapeControlSlider(sliderControlList, 43);
				ShowShapeControlSlider(sliderControlList, 32);
				ShowShapeControlSlider(sliderControlList, 33);
				ShowShapeControlSlider(sliderControlList, 12);
				ShowShapeControlSlider(sliderControlList, 13);
				ShowShapeControlSlider(sliderControlList, 14);
				ShowShapeControlSlider(sliderControlList, 28);
				ShowShapeControlSlider(sliderControlList, 29);
				ShowShapeControlSlider(sliderControlList, 30);
				ShowShapeControlSlider(sliderControlList, 31);
				ShowShapeControlSlider(sliderControlList, 15);
				ShowShapeControlSlider(sliderControlList, 16);
				ShowShapeControlSlider(sliderControlList, 17);
				ShowShapeControlSlider(sliderControlList, 18);
				ShowShapeControlSlider(sliderControlList, 19);
				ShowShapeControlSlider(sliderControlList, 20);
				ShowShapeControlSlider(sliderControlList, 21);
				ShowShapeControlSlider(sliderControlList, 44);
				ShowShapeControlSlider(sliderControlList, 45);
				ShowShapeControlSlider(sliderControlList, 34);
				ShowShapeControlSlider(sliderControlList, 35);
				ShowShapeControlSlider(sliderControlList, 25);
				ShowShapeControlSlider(sliderControlList, 26);
				ShowShapeControlSlider(sliderControlList, 27);
				ShowShapeControlSlider(sliderControlList, 2);
				ShowShapeControlSlider(sliderControlList, 22);
				ShowShapeControlSlider(sliderControlList, 23);
				ShowShapeControlSlider(sliderControlList, 24);
				break;
			case SHAPE_SECTION_TORSO:
				// The breast size slider appears only when female is true.
				if (female) ShowShapeControlSlider(sliderControlList, 36);
				ShowShapeControlSlider(sliderControlList, 41);
				ShowShapeControlSlider(sliderControlList, 42);
				ShowShapeControlSlider(sliderControlList, 37);
				break;
			case SHAPE_SECTION_LEGS:
				ShowShapeControlSlider(sliderControlList, 5);
				ShowShapeControlSlider(sliderControlList, 6);
				ShowShapeControlSlider(sliderControlList, 11);
				break;
			case SHAPE_SECTION_ARMS:
				ShowShapeControlSlider(sliderControlList, 3);
				ShowShapeControlSlider(sliderControlList, 38);
				ShowShapeControlSlider(sliderControlList, 39);
				ShowShapeControlSlider(sliderControlList, 40);
				ShowShapeControlSlider(sliderControlList, 4);
				break;
			}
		}

		/// <summary>
		/// Copies a slider array into the recipe's UMADnaHumanoid, one field per index, so the
		/// array needs at least 46 entries.
		/// </summary>
		public static void WriteShapeControls(float[] dnaParams, UMAData data) { 
			// Fetches the entry added by GenerateHumanoidShapes; the as-cast gives null if the
			// stored entry is of another type, and the first assignment would then throw.
			UMADnaHumanoid data2 = (data.umaRecipe.umaDna[typeof(UMADnaHumanoid)] as UMADnaHumanoid);
			data2.height = dnaParams[0];						//1
			data2.headSize = dnaParams[1];						//2
			data2.headWidth = dnaParams[43];
			data2.neckThickness = dnaParams[2];					//3
			data2.armLength = dnaParams[3];						//4
			data2.handsSize = dnaParams[4];						//5
			data2.feetSize = dnaParams[5];						//6
			data2.legSeparation = dnaParams[6];					//7
			data2.upperMuscle = dnaParams[7];					//8
			data2.lowerMuscle = dnaParams[8];					//9
			data2.upperWeight = dnaParams[9];					//10
			data2.lowerWeight = dnaParams[10];					//11
			data2.legsSize = dnaParams[11];						//12
			data2.earsSize = dnaParams[12];						//13
			data2.earsPosition = dnaParams[13];					//14
			data2.earsRotation = dnaParams[14];					//15
			data2.noseSize = dnaParams[15];						//16
			data2.noseCurve = dnaParams[16];					//17
			data2.noseWidth = dnaParams[17];					//18
			data2.noseInclination = dnaParams[18];				//19
			data2.nosePosition = dnaParams[19];					//20
			data2.nosePronounced = dnaParams[20];				//21
			data2.noseFlatten = dnaParams[21];					//22
			data2.chinSize = dnaParams[22];						//23
			data2.chinPronounced = dnaParams[23];				//24
			data2.chinPosition = dnaParams[24];					//25
			data2.mandibleSize = dnaParams[25];					//26
			data2.jawsSize = dnaParams[26];						//27
			data2.jawsPosition = dnaParams[27];					//28
			data2.cheekSize = dnaParams[28];					//29
			data2.cheekPosition = dnaParams[29];				//30
			data2.lowCheekPronounced = dnaParams[30];			//31
			data2.lowCheekPosition = dnaParams[31];				//32
			data2.foreheadSize = dnaParams[32];					//33
			data2.foreheadPosition = dnaParams[33];				//34
			// eyeSize and eyeRotation come from 44 and 45, and headWidth above from 43; they are
			// out of line order but match HUMANOID_SHAPES_NAME.
			data2.eyeSize = dnaParams[44];						//38
			data2.eyeRotation = dnaParams[45];					//39
			data2.lipsSize = dnaParams[34];						//35
			data2.mouthSize = dnaParams[35];					//36
			data2.breastSize = dnaParams[36];					//37
			data2.gluteusSize = dnaParams[37];					//40
			data2.armWidth = dnaParams[38];						//45
			data2.forearmLength = dnaParams[39];				//46
			data2.forearmWidth = dnaParams[40];					//47
			data2.belly = dnaParams[41];						//41
			data2.waist = dnaParams[42];						//42
		}

		// read shape controls for specific sections
		public static void ReadShapeControls(float[] dnaParams, UMAData data) {
			// Fills every index from 0 to 45 from the DNA, the inverse of WriteShapeControls, so
			// writing back unchanged values leaves the DNA as it was. Call it after
			// GenerateHumanoidShapes to seed the sliders.
			UMADnaHumanoid data2 = (data.umaRecipe.umaDna[typeof(UMADnaHumanoid)] as UMADnaHumanoid);
			dnaParams[0]=data2.height;
			dnaParams[1]=data2.headSize;
			dnaParams[43]=data2.headWidth;
			dnaParams[2]=data2.neckThickness;
			dnaParams[3]=data2.armLength;
			dnaParams[4]=data2.handsSize;
			dnaParams[5]=data2.feetSize;
			dnaParams[6]=data2.legSeparation;
			dnaParams[7]=data2.upperMuscle;
			dnaParams[8]=data2.lowerMuscle;
			dnaParams[9]=data2.upperWeight;
			dnaParams[10]=data2.lowerWeight;
			dnaParams[11]=data2.legsSize;
			dnaParams[12]=data2.earsSize;					
			dnaParams[13]=data2.earsPosition;				
			dnaParams[14]=data2.earsRotation;				
			dnaParams[15]=data2.noseSize;					
			dnaParams[16]=data2.noseCurve;					
			dnaParams[17]=data2.noseWidth;					
			dnaParams[18]=data2.noseInclination;				
			dnaParams[19]=data2.nosePosition;				
			dnaParams[20]=data2.nosePronounced;				
			dnaParams[21]=data2.noseFlatten;					
			dnaParams[22]=data2.chinSize;					
			dnaParams[23]=data2.chinPronounced;				
			dnaParams[24]=data2.chinPosition;				
			dnaParams[25]=data2.mandibleSize;				
			dnaParams[26]=data2.jawsSize;					
			dnaParams[27]=data2.jawsPosition;				
			dnaParams[28]=data2.cheekSize;					
			dnaParams[29]=data2.cheekPosition;				
			dnaParams[30]=data2.lowCheekPronounced;			
			dnaParams[31]=data2.lowCheekPosition;			
			dnaParams[32]=data2.foreheadSize;				
			dnaParams[33]=data2.foreheadPosition;			
			dnaParams[44]=data2.eyeSize;					
			dnaParams[45]=data2.eyeRotation;				
			dnaParams[34]=data2.lipsSize;					
			dnaParams[35]=data2.mouthSize;					
			dnaParams[36]=data2.breastSize;					
			dnaParams[37]=data2.gluteusSize;					
			dnaParams[38]=data2.armWidth;					
			dnaParams[39]=data2.forearmLength;				
			dnaParams[40]=data2.forearmWidth;				
			dnaParams[41]=data2.belly;						
			dnaParams[42]=data2.waist;						
		}



	}

} // namespace
