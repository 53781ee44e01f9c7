using UnityEngine;

namespace UMA.UMAWizard
{
	// The clone will always have one and the same avatar object
	public class AvatarManagerRelationshipClone: MonoBehaviour
	{
		/// <summary>
		/// Link to the single avatar paired with this clone.
		/// </summary>
		public GameObject avatar;
		
		public AvatarManagerRelationshipClone(): base()
		{
			avatar = null;
		}
	}
}
