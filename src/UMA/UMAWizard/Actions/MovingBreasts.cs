using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	/// <summary>
	/// On its first Update, finds RightInnerBreast and LeftInnerBreast below this object and adds a
	/// JiggleBone to each that has none, copying the settings shown here.
	/// </summary>
	[ExecuteInEditMode]
	public class MovingBreasts : MonoBehaviour
	{			
		public const bool allowMultipleInstances = false;

		public bool dirty = false; // updates everytime an action occurs in the inspector.

		private bool loaded = false;
		[HideInInspector]
		public Transform rightBreast;
		[HideInInspector]
		public Transform leftBreast;
		private JiggleBone rBreast;
		private JiggleBone lBreast;
		
		//--- JIGGLE BONE - mini wrapper script for moving more than one bone ---//
		
		public float bDamping		 = 0.6f;
		public float bMass			 = 0.5f;
		public float targetDistance  = 1.0f;
		public float bGravity		 = 0.2f;
		// squash & stretch
		public bool squashAndStretch = true;
		public float sideStretch 	 = 0.3f;
		public float frontStretch 	 = 0.5f;

		//--- MOVING BREASTS ---//
		
		#region constructors
		void Awake()
		{
			loaded = false;  
			dirty = false;
		}
		#endregion constructors

		#region getters/setters and updaters
		void Update()
		{
			if(!loaded)
			{
				// Set before the search, so it runs only once even when the bones are absent.
				loaded = true;
				AssignToBone(gameObject); // look for correct bones and parents them
			}
			
			if(dirty) // when any parameters are changed in the editor.
			{
				dirty = false;
				// Setting dirty from the inspector pushes the current values onto both
				// JiggleBones.
				UpdateParameters();
			}
		}
		#endregion getters/setters and updates
		
		#region controls
		void AssignToBone(GameObject whom)
		{
			Transform[] transforms = whom.GetComponentsInChildren<Transform>();
			if(transforms != null) // and there are transforms to assign it to
			{
				// Assign the breasts
				for(int i = 0; i < transforms.Length; ++i)
				{
					if(transforms[i].name == "RightInnerBreast")
					{
						rightBreast = transforms[i];
					}
					if(transforms[i].name == "LeftInnerBreast")
					{
						leftBreast = transforms[i];
					}
				}
				Create();
			}			
		}
		
		void Create()
		{				
			// Both bones are required; with one missing, neither gets a JiggleBone.
			if(rightBreast != null & leftBreast != null)
			{		
				// attach an action handler to each bone, unless it has one already
				rBreast = rightBreast.gameObject.GetComponent<JiggleBone>();
				if(rBreast == null)
				{
					rBreast = rightBreast.gameObject.AddComponent<JiggleBone>();
				}
				// let the user choose the parameters of the scripts.
				rBreast.bDamping = bDamping;
				rBreast.bMass = bMass;
				rBreast.targetDistance = targetDistance;
				rBreast.bGravity = bGravity;
				rBreast.SquashAndStretch = squashAndStretch;
				rBreast.sideStretch = sideStretch;
				rBreast.frontStretch = frontStretch;
		
				// bStiffness is not copied, so each JiggleBone keeps its own default.
				lBreast = leftBreast.gameObject.GetComponent<JiggleBone>();
				if(lBreast == null)
				{
					lBreast = leftBreast.gameObject.AddComponent<JiggleBone>();
				}
				lBreast.bDamping = bDamping;
				lBreast.bMass = bMass;
				lBreast.targetDistance = targetDistance;
				lBreast.bGravity = bGravity;
				lBreast.SquashAndStretch = squashAndStretch;
				lBreast.sideStretch = sideStretch;
				lBreast.frontStretch = frontStretch;
			}
		}
		
		//--- THIS IS THE UPDATE OF ALL THE PARAMETERS BEING SETUP/ASSIGNED  ---//
		public void UpdateParameters()
		{
			if(rightBreast != null & leftBreast != null)
			{
				// Reads the JiggleBone already on each bone; the new values apply on its next
				// LateUpdate.
				rBreast = ((GameObject)rightBreast.gameObject).GetComponent<JiggleBone>();
				rBreast.bDamping = bDamping;
				rBreast.bMass = bMass;
				rBreast.targetDistance = targetDistance;
				rBreast.bGravity = bGravity;
				rBreast.SquashAndStretch = squashAndStretch;
				rBreast.sideStretch = sideStretch;
				rBreast.frontStretch = frontStretch;
				
				lBreast = ((GameObject)leftBreast.gameObject).GetComponent<JiggleBone>();
				lBreast.bDamping = bDamping;
				lBreast.bMass = bMass;
				lBreast.targetDistance = targetDistance;
				lBreast.bGravity = bGravity;
				lBreast.SquashAndStretch = squashAndStretch;
				lBreast.sideStretch = sideStretch;
				lBreast.frontStretch = frontStretch;
			}
		}
		#endregion controls
	}
}
