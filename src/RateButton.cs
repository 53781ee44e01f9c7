/*
 * Hides itself at Awake once the player has rated, unless canDisable is cleared; a click sets the
 * flag and runs the platform rate action.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {

	public bool canDisable = true;
	void Awake () {
		if(PlayerPrefs.GetInt("rated", 0) == 1 && canDisable) {
			gameObject.SetActive(false);
		}
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		PlayerPrefs.SetInt("rated", 1);
		PlatformSpecific.RateAction();
	}
}
