using UnityEngine;

/// <summary>
/// A dialog whose buttons send their action to the target; the no button only shows with a no
/// action.
/// </summary>
public class Dialog : MonoBehaviour {

	public dfLabel title;
	public dfLabel text;
	public DialogButton yes;
	public DialogButton no;

	public void ShowDialog (GameObject target, string titleText, string desc, string yesAction, string noAction) {
		title.Text = titleText;
		text.Text = desc;
		yes.Init(this, target, yesAction);
		yes.GetComponent<dfButton>().Text = noAction == null ? "OK" : "Yes";
		no.gameObject.SetActive(noAction != null);
		if (noAction != null) no.Init(this, target, noAction);
	}

	public void Hide () {
		gameObject.SetActive(false);
	}
}
