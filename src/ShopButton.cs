/*
 * Init stores the PC screen number and puts the button at ZOrder 0; a press closes the inventory
 * and opens the PC on that screen.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {

	public dfButton button;
	private int shopScreen;

	public void Init (int type) {
		shopScreen = type;
		button.ZOrder = 0;
	}

	public void OnMouseDown (dfControl control, dfMouseEventArgs mouseEvent) {
		Manager.Instance.UI.inventoryUI.Hide ();
		Manager.Instance.UI.PCOn (shopScreen);
	}
}
