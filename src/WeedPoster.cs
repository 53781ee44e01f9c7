using UnityEngine;
using dalreno;

/// <summary>
/// Clicking the poster plays a click and opens a store page, except on the macOS player.
/// </summary>
public class WeedPoster : MonoBehaviour {
	
	public void YoClick() {
		if(Application.platform != RuntimePlatform.OSXPlayer) {
			MasterAudio.PlaySound("click");
			Application.OpenURL("market://details?id=com.example.poster");
		}
	}
}
