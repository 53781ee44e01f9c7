using UnityEngine;

/// <summary>
/// Shows a jar's weed by stretching its z scale to the fill fraction, and hides it below 0.1.
/// </summary>
public class JarScript : MonoBehaviour {
	public GameObject weedThing;
	
	public void ScaleWeed(float size) {
		if(size < 0.1f)
			weedThing.transform.localScale = Vector3.zero;
		else
			weedThing.transform.localScale = new Vector3(1, 1, size);
	}
}
