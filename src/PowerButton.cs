using UnityEngine;

/// <summary>
/// Shown while the PC is on; its click leaves the PC.
/// </summary>
public class PowerButton : MonoBehaviour {

	public void Show () {
		gameObject.SetActive(true);
	}

	public void Hide () {
		gameObject.SetActive(false);
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		MasterAudio.PlaySound("click");
		Manager.Instance.UI.PCOff();
	}
}
