/*
 * Serves the current customer: Init prices the deal and picks one of three button states, and the
 * first press after Init carries it out.
 */
using UnityEngine;

public class SellButton : MonoBehaviour {

	public dfButton button;

	private Personality person;
	private int quantity;
	private int price;
	private bool pressed;
	private bool sample;

	public void Init (Personality p) {
		pressed = false;
		sample = false;
		person = p;
		quantity = Brain.Instance.WeedQuantity(person);
		price = Brain.Instance.WeedPrice(person);
		button.BackgroundSprite = "btn_sell";

		// Three cases: enough weed means a normal sale; otherwise samples in stock plus at least
		// 10 cash switch the button to a free sample; failing both, the button is disabled.
		if (quantity <= Game.Instance.Weed) {
			button.IsInteractive = true;
			button.State = dfButton.ButtonState.Default;
		} else {
			// The sample path needs samples in stock and the 10 cash a sample costs.
			if (Inventory.Instance.merchI.HasSamples && Game.Instance.Cash >= 10) {
				button.IsInteractive = true;
				button.BackgroundSprite = "btn_freesmpl";
				button.State = dfButton.ButtonState.Default;
				sample = true;
			} else {
				button.IsInteractive = false;
				button.State = dfButton.ButtonState.Disabled;
			}
		}
	}

	public void OnMouseDown (dfControl control, dfMouseEventArgs mouseEvent) {
		if (!pressed) {
			if (!sample) {
				Game.Instance.Weed = -quantity;
				// A stealing customer takes the weed without paying, yet the Serve and
				// Satisfaction mission progress below still counts it.
				if (person.Steal) {
					person.Stolen ();
				} else {
					Game.Instance.EarnCash (price);

					person.Sale ();
					MasterAudio.PlaySound("sell");
				}
				Manager.Instance.UI.customerUI.UpdateSatisfaction ();
				Manager.Instance.UI.HideCustomerUI ();
				Manager.Instance.MC.SetProgress (Mission.Type.Serve, 1);
				Manager.Instance.MC.SetProgress (Mission.Type.Satisfaction, 1);
			} else {
				// The sample path costs 10 cash, gives the customer one sample, and adds no
				// mission progress.
				Game.Instance.SpendCash (10);
				person.Sample (1);
				Manager.Instance.UI.customerUI.UpdateSatisfaction ();
				Manager.Instance.UI.HideCustomerUI ();
				MasterAudio.PlaySound("buy");
			}
			pressed = true;
		}
	}
}
