using UnityEngine;

/// <summary>
/// A swinging shop door that tweens open with a bell and closes itself ten seconds after the last
/// open request.
/// </summary>
public class DoorScript : MonoBehaviour {
	
	bool open;

	public void OpenDoor () {
		// Each call restarts the ten-second close timer, so a stream of customers keeps the door
		// open.
		CancelInvoke("CloseDoor");
		if(!open) {
			LeanTween.cancel(gameObject);
			open = true;
			LeanTween.rotateY(gameObject, 170, 2.5f).setEase(LeanTweenType.easeOutBounce);
			MasterAudio.PlaySound("shopbell");
		}
		Invoke("CloseDoor", 10);
	}
	
	public void CloseDoor () {
		if(open) {
			LeanTween.cancel(gameObject);
			open = false;
			LeanTween.rotateY(gameObject, 0, 2).setEase(LeanTweenType.easeOutCubic);
		}
	}
}
