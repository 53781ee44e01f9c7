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
		/// Adds adjust on top of whatever rotation the bone has when LateUpdate runs.
		/// </summary>
		void LateUpdate()
		{
			transform.Rotate(adjust.eulerAngles);
		}
	}
}
