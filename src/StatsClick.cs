using UnityEngine;
using dalreno;

/// <summary>
/// The private YoClick is reachable only by message, and it opens the stats screen.
/// </summary>
public class StatsClick : MonoBehaviour {
	
	void YoClick() {
		Singleton<Manager>.Instance.Stats.Show();
	}
}
