using UnityEngine;

namespace UMA.UMAWizard
{
	// As opposed to clone, the avatar will always be stuck with one and the same clone object
	public class AvatarManagerRelationshipAvatar: MonoBehaviour
	{
		/// <summary>
		/// Link to the single clone paired with this avatar.
		/// </summary>
		public GameObject clone;
		
		public AvatarManagerRelationshipAvatar(): base()
		{
			clone = null;
		}
		
		// Don't waste resouces on relationship avatars when updating - disable cloned script after awakening from serialization
		void Update()
		{
			// Disable component (keeping link to clone)
			this.enabled = false;
		}
	}
}
