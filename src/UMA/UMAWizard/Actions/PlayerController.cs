/*
 * A serializable class with no members; it is not a component.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions 
{
	[System.Serializable]
	public class PlayerController
	{

	}
}
