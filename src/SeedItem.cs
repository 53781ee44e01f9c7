/*
 * One seed choice in the planting inventory; choosing it plants the seed in the bound pot and
 * closes both menus.
 */
using UnityEngine;

public class SeedItem : MonoBehaviour {

	public dfLabel title;
	public dfLabel quantity;
	public dfButton button;

	private Seed seed;
	private PotScript pot;
	private bool clicked;

	public void Init (PotScript p, Seed s) {
		seed = s;
		pot = p;
		title.Text = seed.wName;
		quantity.Text = seed.Quantity.ToString();
		// The sprite name comes from the seed name, with spaces turned into underscores and
		// lowered, e.g. "Big Leaf" becomes "big_leaf".
		button.BackgroundSprite = seed.wName.Replace(" ", "_").ToLower();
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		// clicked is never reset, so each instance plants at most once.
		if(!clicked) {
			clicked = true;
			pot.AddWeed(seed);
			Manager.Instance.UI.inventoryUI.Hide();
			Manager.Instance.UI.plantMenu.Hide();

			MasterAudio.PlaySound("click");
		}
	}
}
