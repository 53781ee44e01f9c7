/*
 * Toggle for a single setting chosen by id: "sound", "music" or "video". Any other id does
 * nothing. The sprite shows the stored state, and a press flips it and redraws.
 */
using UnityEngine;

public class ToggleScript : MonoBehaviour {

	public string id;
	public dfSprite button;

	private void Start () {
		InitButton ();
	}

	/// <summary>
	/// Defaults: sound and music count as on (1), and quality as 0, so only quality 2 shows the
	/// "_hd" sprite. The sprite name is the id plus a suffix, e.g. "music_of".
	/// </summary>
	private void InitButton () {
		switch (id) {
		case "sound":
			if (PlayerPrefs.GetInt ("Sound", 1) == 0) {
				button.SpriteName = id + "_of";
			} else {
				button.SpriteName = id + "_on";
			}
			break;
		case "music":
			if (PlayerPrefs.GetInt ("Music", 1) == 0) {
				button.SpriteName = id + "_of";
			} else {
				button.SpriteName = id + "_on";
			}
			break;
		case "video":
			if (PlayerPrefs.GetInt ("Quality", 0) == 2) {
				button.SpriteName = id + "_hd";
			} else {
				button.SpriteName = id + "_sd";
			}
			break;
		}
	}

	public void OnMouseDown (dfControl control, dfMouseEventArgs mouseEvent) {
		switch (id) {
		case "sound":
			// Turning sound off both stores 0 and mutes the SFX bus at once; music does the same
			// with the playlist.
			if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
				PlayerPrefs.SetInt ("Sound", 0);
				
				MasterAudio.MuteBus("SFX");
			} else {
				PlayerPrefs.SetInt ("Sound", 1);
				MasterAudio.UnmuteBus("SFX");
			}
			break;
		case "music":
			if (PlayerPrefs.GetInt ("Music", 1) == 1) {
				PlayerPrefs.SetInt ("Music", 0);
				MasterAudio.MutePlaylist();
			} else {
				PlayerPrefs.SetInt ("Music", 1);
				MasterAudio.UnmutePlaylist();
			}
			break;
		case "video":
			// Video flips between quality 0 and 2 through the manager's quality controller; level
			// 1 counts as not 2, so it switches to 2.
			if (PlayerPrefs.GetInt ("Quality", 0) == 2) {
				Manager.Instance.Quality.SetQuality (0);
			} else {
				Manager.Instance.Quality.SetQuality (2);
			}
			break;
		}

		// InitButton reads PlayerPrefs again, so the sprite matches the setting just stored.
		InitButton ();
	}
}
