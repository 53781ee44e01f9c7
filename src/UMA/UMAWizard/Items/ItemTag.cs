using UnityEngine;

namespace UMA.UMAWizard.Items
{
	// Item tag: define type of item and weight. Only used when used inside an inventory
	// bone placement and orientation come from the inventory type.
	
	public class ItemTag : MonoBehaviour
	{
		/// <summary>
		/// This must equal an ItemType name in the ItemManager for the placement to be found.
		/// </summary>
		public	string	itemType;
		public  float	weight;
	}
}
