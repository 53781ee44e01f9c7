using UnityEngine;

namespace UMA.UMAWizard.Items
{
	// when placed on the same object as a RigidBody and collider, will allow to pick up that object
	public class PickItem : MonoBehaviour {

		/// <summary>
		/// The marker is looked up on the object that was hit, so only colliders set up by an
		/// ItemManager trigger a pickup.
		/// </summary>
		void OnCollisionEnter(Collision collision)
		{
		ItemManagerOwner owner = collision.gameObject.GetComponent<ItemManagerOwner>();
		if (owner!=null)
		{
				ItemManager im = owner.manager;
				im.DoItemPickUp (gameObject);
		}
		}

	}
}
