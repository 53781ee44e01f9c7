using UnityEngine;

/// <summary>
/// Side navigation bar showing weed, cash and XP, slid in and out by tweens.
/// </summary>
public class SideNav : MonoBehaviour {

	public dfTweenVector3 slideIn;
	public dfTweenVector3 slideOut;
	public dfLabel weedText;
	public dfLabel cashText;
	public dfLabel xpLevel;
	public dfLabel xpText;
	public dfSprite cup;
	public NavButton[] buttons;

	public void Start () {
		UpdateData();
	}

	/// <summary>
	/// Show refreshes the values before sliding in, while Hide only slides out.
	/// </summary>
	public void Show () {
		UpdateData();
		slideIn.Play();
	}

	public void Hide () {
		slideOut.Play();
	}

	public void UpdateData () {
		// Stock is shown against capacity, for example 120 weed with capacity 500 reads "120/500".
		weedText.Text = Game.Instance.Weed.ToString() + "/" + Game.Instance.Capacity.ToString();
		cashText.Text = Game.Instance.Cash.ToString();
		xpText.Text = Game.Instance.GetXPString();
		xpLevel.Text = Game.Instance.XPLevel.ToString();
		// The cup sprite fills by the XP percentage, and every nav button then refreshes its own
		// state.
		cup.FillAmount = Game.Instance.GetXPPercent();

		foreach (NavButton nav in buttons) {
			nav.UpdateData();
		}
	}
}
