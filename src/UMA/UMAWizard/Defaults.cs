/*
 * Holds editor-side copies of action settings. Action_MovingBreasts mirrors the seven tunables of
 * MovingBreasts: LoadExisting copies them from a component and TransferValues writes them back.
 * Action_SkeletalAdjust copies the adjustments of a SkeletalAdjust into a list and counts them.
 * UpdateValues rebuilds the component's array from the first adjustmentCount entries of that list.
 * Each class also has static arrays of parameter names and default values that match up by index.
 */
using System.Collections.Generic;

namespace UMA.UMAWizard
{
	public class Defaults
	{
		public class Action_MovingBreasts
		{
			public const string ActionName = "MovingBreasts";

			/// <summary>
			/// These names and movingBreastsVals line up by index, so "bDamping" goes with "0.6"
			/// and "frontStretch" with "0.2". Both arrays must keep the same length and order.
			/// </summary>
			public static readonly string[] movingBreastsParams = new string[]{"bDamping", "bMass", "targetDistance", "bGravity", "squashAndStretch", "sideStretch", "frontStretch"};
			public static readonly string[] movingBreastsVals = new string[]{"0.6", "0.5", "1.0", "0.2", "true", "0.15", "0.2"};

			public float bDamping;		// Actions.MovingBreasts.bDamping
			public float bMass;			// Actions.MovingBreasts.bMass
			public float targetDistance;// Actions.MovingBreasts.targetDistance
			public float bGravity;		// Actions.MovingBreasts.bGravity
			public bool squashAndStretch; // Actions.MovingBreasts.squashAndStretch
			public float sideStretch;	// Actions.MovingBreasts.sideStretch
			public float frontStretch;	// Actions.MovingBreasts.frontStretch

			public void LoadExisting(UMA.UMAWizard.Actions.MovingBreasts breast)
			{
				bDamping			= breast.bDamping;
				bMass				= breast.bMass;
				targetDistance		= breast.targetDistance;
				bGravity			= breast.bGravity;
				squashAndStretch	= breast.squashAndStretch;
				sideStretch			= breast.sideStretch;
				frontStretch		= breast.frontStretch;
			}

			public void TransferValues(UMA.UMAWizard.Actions.MovingBreasts breast)
			{
				breast.bDamping 		= bDamping;
				breast.bMass			= bMass;
				breast.targetDistance	= targetDistance;
				breast.bGravity			= bGravity;
				breast.squashAndStretch	= squashAndStretch;
				breast.sideStretch		= sideStretch;
				breast.frontStretch		= frontStretch;
			}
		}

		public class Action_SkeletalAdjust
		{
			public const string ActionName = "SkeletalAdjust";
			public int editorActiveAdjustment;
			public string DefaultsFileName = string.Empty;

			public int adjustmentCount;

			public List<Actions.SkeletalAdjust.Adjustment> adjustments; // Actions.SkeletalAdjust.Adjustment

			/// <summary>
			/// The first name, "adjustments", takes the count ("2" in skeletalAdjustVals). It is
			/// followed by nine fields for each adjustment, so two adjustments give 1 + 9 + 9 = 19
			/// entries in each array.
			/// </summary>
			public static readonly string[] skeletalAdjustParams = new string[]
			{
				"adjustments",
				"name",
				"hash",
				"boneName",
				"mask",
				"item",
				"clip",
				"x",
				"y",
				"z",
				"name",
				"hash",
				"boneName",
				"mask",
				"item",
				"clip",
				"x",
				"y",
				"z"
			};
			public static readonly string[] skeletalAdjustVals = new string[]
			{
				"2",
				"Shoulder Adjust",
				"0",
				"LeftShoulder",
				"0",
				"sword",
				"run",
				"0",
				"0",
				"0",
				"Shoulder Adjust",
				"1",
				"RightShoulder",
				"0",
				"sword",
				"Iddle",
				"0",
				"0",
				"0",
			};

			public void LoadExisting(UMA.UMAWizard.Actions.SkeletalAdjust skeletaladjust)
			{
				// The count comes from the component's array, which keeps it equal to the list
				// length until one of them is edited.
				adjustmentCount = skeletaladjust.adjustments.Length;
				adjustments = new List<Actions.SkeletalAdjust.Adjustment>();
				for(int i = 0; i < skeletaladjust.adjustments.Length; ++i)
				{
					adjustments.Add(skeletaladjust.adjustments[i]);
				}
			}

			public void UpdateValues(UMA.UMAWizard.Actions.SkeletalAdjust skeletaladjust)
			{
				// adjustments[i] is read for every i below adjustmentCount, so the count must not
				// be larger than the list. Otherwise the list indexer throws
				// ArgumentOutOfRangeException.
				skeletaladjust.adjustments = new Actions.SkeletalAdjust.Adjustment[adjustmentCount];
				for(int i = 0; i < adjustmentCount; ++i)
				{
					var adjustment = new Actions.SkeletalAdjust.Adjustment();
					// Hashes are renumbered by position, so entries loaded with hashes 3 and 7
					// come back as 0 and 1.
					adjustment.hash = i;
					adjustment.boneName = adjustments[i].boneName;
					adjustment.mask = adjustments[i].mask;
					adjustment.clipName = adjustments[i].clipName;
					adjustment.itemTypeName = adjustments[i].itemTypeName;
					adjustment.rotation = adjustments[i].rotation;
					adjustment.boneRotationAdjust = null; // BoneRotationAdjust object
					skeletaladjust.adjustments[i] = adjustment;
				}
			}
		}
	}
}
