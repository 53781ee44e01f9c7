using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	[ExecuteInEditMode]
	public class BoneRotationAdjust : MonoBehaviour 
	{
		public Quaternion adjust;

		void Awake() 
		{

		}
		
		/// <summary>
		/// Adds adjust on top of whatever rotation the bone has when LateUpdate runs, in play mode
		/// only: out of it no animation sets the pose anew, so the turns would pile up.
		/// </summary>
		void LateUpdate()
		{
			if(Application.isPlaying)
			{
				transform.Rotate(adjust.eulerAngles);
			}
		}
	}
}
