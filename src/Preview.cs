/*
 * Shows the details of one shop item (seed, supply or merch) in a side panel and sets up the buy
 * button for it. Each InitInfo overload fills the labels and background colours, gates the buy
 * button on the player's XP level, and passes the item, or null when it is locked, to the
 * BuyButton component. The three private item fields act as one slot: each overload sets its own
 * field and clears the other two, so OnEnable can redraw whichever item was shown last.
 */
using UnityEngine;

public class Preview : MonoBehaviour {

	public dfLabel title;
	public dfLabel desc;
	public dfSprite bgr1;
	public dfSprite bgr2;
	public dfButton buyButton;
	public dfPanel infoPanel;
	public dfLabel cash;
	public dfLabel weed;
	public dfLabel time;
	public dfLabel quantity;
	public GameObject circle;

	private Seed seed;
	private Merch merch;
	private Supply supply;

	/// <summary>
	/// The panel and buy button stay disabled until an InitInfo call supplies an item to show.
	/// </summary>
	private void Start () {
		infoPanel.enabled = false;
		buyButton.enabled = false;
	}

	/// <summary>
	/// Re-runs the last InitInfo so level and quantity reflect changes made while the panel was
	/// hidden; each InitInfo forgets the item of the other kinds.
	/// </summary>
	private void OnEnable () {
		if(seed) {
			InitInfo(seed);
		} else if(supply) {
			InitInfo(supply);
		} else if(merch) {
			InitInfo(merch);
		}
	}

	public void InitInfo (Seed s) {
		seed = s;
		supply = null;
		merch = null;
		infoPanel.enabled = true;
		buyButton.enabled = true;
		buyButton.gameObject.SetActive(true);
		title.Text = s.wName;
		desc.Text = s.wDesc;
		cash.Text = s.wPrice.ToString();
		weed.Text = s.wYield.ToString();
		time.Text = s.wTime.ToString();

		bgr1.Color = s.imageColor1;
		bgr2.Color = s.imageColor2;

		// Locked item: the button shows the required level instead of a label, for example XPLevel
		// 3 against wLevel 5 shows "5", and BuyButton is given null so it has no seed to buy.
		if (Game.Instance.XPLevel < s.wLevel) {
			buyButton.Text = s.wLevel.ToString();
			buyButton.IsInteractive = false;
			buyButton.State = dfButton.ButtonState.Disabled;		
			buyButton.gameObject.GetComponent<BuyButton>().InitSeed(null, this);
		} else {
			buyButton.Text = string.Empty;
			buyButton.IsInteractive = true;
			buyButton.State = dfButton.ButtonState.Default;
			buyButton.gameObject.GetComponent<BuyButton>().InitSeed(s, this);
		}

		// The circle badge shows only for owned stock; with zero quantity it is hidden and the
		// quantity label is left unchanged.
		if (s.Quantity > 0) {
			circle.SetActive(true);
			quantity.Text = s.Quantity.ToString();
		} else {
			circle.SetActive(false);
		}
	}

	public void InitInfo (Supply s) {
		supply = s;
		seed = null;
		merch = null;
		infoPanel.enabled = true;
		buyButton.enabled = true;
		buyButton.gameObject.SetActive(true);
		title.Text = s.sName;
		desc.Text = s.sDesc;
		cash.Text = s.sPrice.ToString();

		bgr1.Color = s.imageColor1;
		bgr2.Color = s.imageColor2;

		if (Game.Instance.XPLevel < s.sLevel) {
			buyButton.Text = s.sLevel.ToString();
			buyButton.IsInteractive = false;
			buyButton.State = dfButton.ButtonState.Disabled;		
			buyButton.gameObject.GetComponent<BuyButton>().InitSupply(null, this);
		} else {
			buyButton.Text = string.Empty;
			buyButton.IsInteractive = true;
			buyButton.State = dfButton.ButtonState.Default;
			buyButton.gameObject.GetComponent<BuyButton>().InitSupply(s, this);
		}

		if (s.Quantity > 0) {
			circle.SetActive(true);
			quantity.Text = s.Quantity.ToString();
		} else {
			circle.SetActive(false);
		}
	}

	public void InitInfo (Merch s) {
		merch = s;
		seed = null;
		supply = null;
		infoPanel.enabled = true;
		buyButton.enabled = true;
		// Merch never shows the quantity badge; ownership is shown through the cash label instead.
		circle.SetActive(false);
		title.Text = s.mName;
		desc.Text = s.mDesc;
		cash.Text = s.mPrice.ToString();

		bgr1.Color = s.imageColor1;
		bgr2.Color = s.imageColor2;

		if (Game.Instance.XPLevel < s.mLevel) {
			buyButton.Text = s.mLevel.ToString();
			buyButton.IsInteractive = false;
			buyButton.State = dfButton.ButtonState.Disabled;		
			buyButton.gameObject.GetComponent<BuyButton>().InitMerch(null, this);
		} else {
			buyButton.Text = string.Empty;
			buyButton.IsInteractive = true;
			buyButton.State = dfButton.ButtonState.Default;
			buyButton.gameObject.GetComponent<BuyButton>().InitMerch(s, this);
		}

		// Owned merch hides the buy button and replaces the price with "OWNED"; this runs after
		// the level check, so it overrides the locked state.
		if(s.Quantity > 0) {
			buyButton.gameObject.SetActive(false);
			cash.Text = "OWNED";
		} else {
			buyButton.gameObject.SetActive(true);
		}
	}
}
