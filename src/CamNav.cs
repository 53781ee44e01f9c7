using UnityEngine;

public class CamNav : MonoBehaviour {

	public void GoTo (Transform target) {}
	public void GoTo (Transform target, float time) {}
	public void GoTo (Transform target, float time, System.Action onArrive) {}
	public void EnableControllers (bool enable) {}
	public void EnableStuff () {}
}
