using UnityEngine;

/// <summary>
/// A plant's status over its pot: water, growth, time left and infection. Seen while the pot is in
/// view.
/// </summary>
public class WeedStatus : MonoBehaviour {

	public dfSprite water;
	public dfSprite growth;
	public dfLabel time;
	public dfSprite infection;

	private GameObject spot;

	/// <summary>
	/// Named after the place, e.g. "Status Place1".
	/// </summary>
	public void AssignTo (GameObject hudSpot) {
		spot = hudSpot;
		PlaceHolder place = hudSpot.GetComponentInParent<PlaceHolder>();
		name = "Status " + (place ? place.name : hudSpot.name);
	}

	void LateUpdate () {
		Vector3 p = Camera.main.WorldToScreenPoint(spot.transform.position);
		GetComponent<dfControl>().IsVisible = p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	public void UpdateInfo (float waterLevel, float growthLevel, float timeLeft) {
		water.FillAmount = waterLevel;
		growth.FillAmount = growthLevel;
		time.Text = timeLeft > 0 ? Clock(timeLeft) : "Ready";
	}

	/// <summary>
	/// 1 mites, 0 mold, -1 none.
	/// </summary>
	public void Infected (int state) {
		infection.IsVisible = state >= 0;
		infection.SpriteName = state == 1 ? "mites" : "mold";
	}

	public void DestroyStatus () {
		Destroy(gameObject);
	}

	/// <summary>
	/// Seconds as minutes and seconds, e.g. 1:05.
	/// </summary>
	public static string Clock (float seconds) {
		int s = Mathf.CeilToInt(seconds);
		return s / 60 + ":" + (s % 60).ToString("00");
	}
}
