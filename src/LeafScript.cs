using UnityEngine;
using dalreno;

/// <summary>
/// Grows a leaf linearly from its start percent up to full size at 100% of the plant's growth.
/// </summary>
public class LeafScript : MonoBehaviour {
	
	public float start;
	public Vector3 max;
	public Vector3 rot;
	
	// Use this for initialization
	public void Init (float startPercent, Vector3 maxSize) {
		start = startPercent;
		max = maxSize;
	}
	
	public void UpdateSize (float percent, float health) {
		// With start 0.5 and percent 0.75, scale = max * 0.5; nothing grows until percent is 0.02
		// past start.
		if(percent - 0.02f >= start)
		{
			transform.localScale = max * ((percent - start) / (1 - start));
		}
	}
}
