/*
 * Removes the pot from the selected place only when the plant menu has pot info; the menu closes
 * in both cases.
 */
using UnityEngine;

public class RemovePotButton : MonoBehaviour {
	
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		if(Manager.Instance.UI.plantMenu.PotInfo) {
			Manager.Instance.UI.plantMenu.PlaceInfo.RemovePot();
		}
		Manager.Instance.UI.plantMenu.Hide();
	}
}
