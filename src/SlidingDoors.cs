/*
 * Sliding shop doors that hide the old wall and flag the line manager when enabled. They slide
 * apart on request and close ten seconds after the last open call.
 */
using UnityEngine;
using dalreno;

public class SlidingDoors : MonoBehaviour {
	
	public GameObject oldWall;
	
	public GameObject lDoor;
	public GameObject rDoor;
	
	bool open;
	
	// Use this for initialization
	void OnEnable () {
		oldWall.SetActive(false);
		Singleton<LineManager>.Instance.Sliding = true;
	}
	
	public void OpenDoor () {
		// Each open call restarts the close timer.
		CancelInvoke("CloseDoor");
		if(!open) {
			// Cancelling both leaves' tweens first keeps an ongoing close slide from overriding
			// the opening one.
			LeanTween.cancel(lDoor);
			LeanTween.cancel(rDoor);
			open = true;
			LeanTween.moveLocalZ(lDoor, 3.68f, 2.5f).setEase(LeanTweenType.easeOutBounce);
			LeanTween.moveLocalZ(rDoor, -0.28f, 2.5f).setEase(LeanTweenType.easeOutBounce);
			MasterAudio.PlaySound("dingdong");
		}

		Invoke("CloseDoor", 10);
	}
	
	public void CloseDoor () {
		if(open) {
			LeanTween.cancel(lDoor);
			LeanTween.cancel(rDoor);
			open = false;
			LeanTween.moveLocalZ(lDoor, 2.37f, 2f).setEase(LeanTweenType.easeOutCubic);
			LeanTween.moveLocalZ(rDoor, 1.03f, 2f).setEase(LeanTweenType.easeOutCubic);
		}
	}
}
