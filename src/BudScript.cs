/*
 * Scales a bud model up to its configured size during the last 40% of a plant's growth.
 */
using UnityEngine;
using dalreno;

public class BudScript : MonoBehaviour {
	
	public Vector3 size;
	
	public Renderer rend;
	
	// Use this for initialization
	public void Init(Vector3 budSize) {
		size = budSize;
	}
	
	void SetColor()
	{
		Color c = rend.material.color;
		c.a = 0.3f;
		rend.material.color = c;
	}
	
	public void UpdateSize(float percent) {
		// At percent 0.8 the bud is at half size, since (0.8 - 0.6) / 0.4 = 0.5; at or below 0.6
		// the scale is left unchanged.
		if(percent > 0.6f)
			transform.localScale = size * (percent - 0.6f) / 0.4f;
	}
}
