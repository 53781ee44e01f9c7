using UnityEngine;

/// <summary>
/// Turns a customer away; Init must bind a Personality first, and the pressed flag lets NoSale run
/// only once per Init, even with repeated presses.
/// </summary>
public class RejectButton : MonoBehaviour {

	public dfButton button;

	private Personality person;
	private bool pressed;

	public void Init (Personality p) {
		pressed = false;
		person = p;
	}

	public void OnMouseDown (dfControl control, dfMouseEventArgs mouseEvent) {
		if (button.State != dfButton.ButtonState.Disabled) {
			if (!pressed) {
				pressed = true;
				person.NoSale ();
				Manager.Instance.UI.customerUI.UpdateSatisfaction ();
				Manager.Instance.UI.HideCustomerUI ();
			}
		}
	}
}
