using UnityEngine;

public class InfoUI : MonoBehaviour {

	public void Show (string message) {}
}
