/*
 * Hides its game object on Awake when running as the macOS player build.
 */
using UnityEngine;
using dalreno;

public class AppleDisable : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(Application.platform == RuntimePlatform.OSXPlayer) {
			gameObject.SetActive(false);
		}
	}
}
