using UnityEngine;

/// <summary>
/// A side bar button with the count of its notifications ("weed", "pc" or "register"); its click
/// takes the camera to its place, or turns the PC on.
/// </summary>
public class NavButton : MonoBehaviour {

	public string id;
	public Transform target;
	public dfButton button;

	public void UpdateData () {
		int count = Game.Instance.Notification(id);
		button.Text = count > 0 ? count.ToString() : string.Empty;
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		MasterAudio.PlaySound("click");
		if (id == "pc") Manager.Instance.UI.PCOn(0);
		else Manager.Instance.Cam.GoTo(target);
	}
}
