using UnityEngine;

/// <summary>
/// One supply choice in the inventory; Init must bind both the supply and its placeholder before a
/// click.
/// </summary>
public class SupplyItem : MonoBehaviour {

	
	public dfLabel title;
	public dfLabel quantity;
	public dfButton button;

	private Supply supply;
	private PlaceHolder place;
	private bool clicked;


	public void Init (Supply s, PlaceHolder ph) {
		supply = s;
		place = ph;
		title.Text = supply.sName;
		quantity.Text = supply.Quantity.ToString();
		button.BackgroundSprite = supply.sImg.name;
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		// clicked is never reset, so one instance applies its supply at most once.
		if(!clicked) {
			clicked = true;
			MasterAudio.PlaySound("click");
			// Pot supplies go into the placeholder, and any other supply goes to the weed in the
			// plant menu's current pot, which then must exist. Both paths take the item from
			// inventory first.
			if (supply.sPot) {
				Inventory.Instance.supplyI.RemoveSupply (supply);
				place.AddPot (supply);
			} else {
				Inventory.Instance.supplyI.RemoveSupply (supply);
				Manager.Instance.UI.plantMenu.PotInfo.Weed.AddSupply (supply, true);
			}
			
			Manager.Instance.UI.inventoryUI.Hide ();
		}
	}
}
