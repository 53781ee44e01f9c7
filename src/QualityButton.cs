/*
 * Saves the chosen quality level to PlayerPrefs under "Quality", then shows the loading manager.
 */
using UnityEngine;

public class QualityButton : MonoBehaviour {

	public int quality;
	public LoadManager load;

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		MasterAudio.PlaySound("click");
		PlayerPrefs.SetInt("Quality", quality);
		load.Show();
	}
}
