using UnityEngine;

public class Pack : MonoBehaviour {

	public void Init (Seed seed, Preview preview, int index) {}
	public void Init (Supply supply, Preview preview, int index) {}
	public void Init (Merch merch, Preview preview, int index) {}
}
