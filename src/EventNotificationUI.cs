using UnityEngine;

public class EventNotificationUI : MonoBehaviour {

	public void EnableThieves (bool on) {}
	public void EnableMites (WeedScript plant, bool on) {}
	public void EnableMold (WeedScript plant, bool on) {}
}
