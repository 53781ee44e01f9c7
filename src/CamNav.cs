using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the camera rig (this object, the Main Camera its child) from stop to stop.
/// </summary>
public class CamNav : MonoBehaviour {

	/// <summary>The camera's own controllers, off during the fly-in and the tour.</summary>
	public Behaviour[] controllers;

	private Coroutine moving;

	public void GoTo (Transform target) {
		GoTo(target, 1.5f, null);
	}

	public void GoTo (Transform target, float time) {
		GoTo(target, time, null);
	}

	/// <summary>
	/// A new move replaces the one under way; onArrive runs once the rig stands at the target's
	/// position and rotation.
	/// </summary>
	public void GoTo (Transform target, float time, System.Action onArrive) {
		if (moving != null) StopCoroutine(moving);
		moving = StartCoroutine(Move(target, time, onArrive));
	}

	IEnumerator Move (Transform target, float time, System.Action onArrive) {
		Vector3 from = transform.position;
		Quaternion turn = transform.rotation;
		for (float t = 0; t < time; t += Time.deltaTime) {
			transform.position = Vector3.Lerp(from, target.position, t / time);
			transform.rotation = Quaternion.Slerp(turn, target.rotation, t / time);
			yield return null;
		}
		transform.position = target.position;
		transform.rotation = target.rotation;
		moving = null;
		if (onArrive != null) onArrive();
	}

	public void EnableControllers (bool enable) {
		foreach (Behaviour c in controllers) c.enabled = enable;
	}

	/// <summary>
	/// Gives the player the camera and touch back after the intro.
	/// </summary>
	public void EnableStuff () {
		dalreno.Singleton<TouchManager>.Instance.Touch = true;
		EnableControllers(true);
	}
}
