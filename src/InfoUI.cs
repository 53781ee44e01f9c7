using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows each message for a few seconds, the newest last.
/// </summary>
public class InfoUI : MonoBehaviour {

	public dfLabel label;
	private const float duration = 3;

	private List<string> shown = new List<string>();

	public void Show (string message) {
		shown.Add(message);
		Refresh();
		StartCoroutine(Expire(message));
	}

	IEnumerator Expire (string message) {
		yield return new WaitForSeconds(duration);
		shown.Remove(message);
		Refresh();
	}

	void Refresh () {
		label.Text = string.Join("\n", shown);
		label.IsVisible = shown.Count > 0;
	}
}
