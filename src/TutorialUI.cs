using UnityEngine;

/// <summary>
/// Holds the tutorial title and text; SetText only changes the labels, and Show or Hide play the
/// fade tweens.
/// </summary>
public class TutorialUI : MonoBehaviour {

	public dfLabel title;
	public dfLabel description;
	public dfTweenFloat fadeIn;
	public dfTweenFloat fadeOut;

	public void SetText (string titleText, string descriptionText) {
		title.Text = titleText;
		description.Text = descriptionText;
	}
	
	public void Show () {
		fadeIn.Play ();
	}

	public void Hide () {
		fadeOut.Play ();
	}
}
