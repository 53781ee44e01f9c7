/*
 * A serializable record that pairs a KeyCode with an animator variable name and an enabled flag.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions 
{
	[System.Serializable]
	public class AnimatorAction {
		public bool enabled;
		public KeyCode keyCode;
		public string variable;
	}
}
