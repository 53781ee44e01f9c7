/*
 * Central switch between UI modes: free play controls, the PC screen, customer talks, level-up and
 * dialogs. Most modes hide the side nav and disable EasyTouch on entry, then restore both on exit,
 * so calls must stay paired.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public EasyTouch easyTouch;
	public SideNav sideNav;
	public PowerButton powerButton;
	public PcNav pcNav;
	public InventoryUI inventoryUI;
	public PlantMenu plantMenu;
	public Transform pcPosition;
	public LevelUpUI levelUp;
	public CustomerUI customerUI;
	public InfoUI infoUI;
	public Dialog dialog;
	public EventNotificationUI eventUI;
	public GameObject block;
	public GameObject liveUI;
	public GameObject weedStatus;
	public dfTweenFloat showCashText;

	/// <summary>
	/// Only ShowControls and HideControls also switch TouchManager touch input; the PC and customer
	/// modes leave it alone.
	/// </summary>
	public void ShowControls () {
		sideNav.Show();
		showCashText.Play();
		easyTouch.enable = true;
		TouchManager.Instance.Touch = true;
	}

	public void HideControls () {
		powerButton.Hide();
		pcNav.Disable();
		sideNav.Hide();
		easyTouch.enable = false;
		TouchManager.Instance.Touch = false;
	}

	public void PCOn (int screen) {
		// The camera moves to the PC position before the PC navigation opens on the requested
		// screen.
		Manager.Instance.Cam.GoTo(pcPosition);
		sideNav.Hide();
		easyTouch.enable = false;
		powerButton.Show();
		pcNav.Enable(screen);

		MasterAudio.PlaySound("login");
	}

	public void PCOff() {
		powerButton.Hide();
		pcNav.Disable();
		sideNav.Show();
		easyTouch.enable = true;
	}

	public void PCPage (int no) {
		pcNav.SetCurrentPage(no);
	}

	public void ShowLevelUp () {
		// The panel is activated before Show because it may be inactive; customer UI and dialog
		// follow the same order.
		levelUp.gameObject.SetActive(true);
		levelUp.Show();
	}
	
	public void ShowCustomerUI (Personality p) {
		sideNav.Hide();
		easyTouch.enable = false;
		customerUI.gameObject.SetActive(true);
		customerUI.Show(p);
	}
	
	public void HideCustomerUI () {
		customerUI.Hide();
		sideNav.Show();
		easyTouch.enable = true;
	}

	public void ShowMessage (string message) {
		infoUI.Show(message);
	}

	/// <summary>
	/// noAction is optional and defaults to null for dialogs without a "no" handler.
	/// </summary>
	public void ShowDialog (GameObject targetObject, string title, string desc, string yesAction, string noAction = null){
		dialog.gameObject.SetActive (true);
		dialog.ShowDialog (targetObject, title, desc, yesAction, noAction);
	}
}
