using UnityEngine;

public class ReloadUI : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<dfGUIManager>().Invalidate();	
	}
}
