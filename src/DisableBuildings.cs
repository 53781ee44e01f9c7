/*
 * Exposes Off so other code or messages can deactivate this building.
 */
using UnityEngine;

public class DisableBuildings : MonoBehaviour {
	
	public void Off()
	{
		gameObject.SetActive(false);
	}
}
