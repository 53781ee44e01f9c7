using UnityEngine;

public class InventoryUI : MonoBehaviour {

	public void InitPotInventory (PlaceHolder place) {}
	public void Hide () {}
}
