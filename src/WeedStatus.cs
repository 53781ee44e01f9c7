using UnityEngine;

public class WeedStatus : MonoBehaviour {

	public void AssignTo (GameObject hudSpot) {}
	public void UpdateInfo (float water, float growth, float timeLeft) {}
	public void Infected (int state) {}
	public void DestroyStatus () {}
}
