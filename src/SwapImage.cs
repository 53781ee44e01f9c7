using UnityEngine;

/// <summary>
/// On the macOS player, this switches the sprite to the alternative image name at Start.
/// </summary>
public class SwapImage : MonoBehaviour {
	public string alternativeImage;
	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.OSXPlayer) {
			gameObject.GetComponent<dfSprite>().SpriteName = alternativeImage;
		}
	}
}
