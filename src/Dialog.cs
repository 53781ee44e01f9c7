using UnityEngine;

public class Dialog : MonoBehaviour {

	public void ShowDialog (GameObject target, string title, string text, string yesAction, string noAction) {}
	public void Hide () {}
}
