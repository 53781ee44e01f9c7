using UnityEngine;

/// <summary>
/// A click on the touch block closes the inventory and level-up panels.
/// </summary>
public class TouchBlockEvents : MonoBehaviour {

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		Manager.Instance.UI.inventoryUI.Hide ();
		Manager.Instance.UI.levelUp.Hide ();
	}
}
