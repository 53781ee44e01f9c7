/*
 * An empty component that runs in edit mode and has no fields or behavior of its own.
 */
namespace UMA.PowerTools
{
	using UnityEngine;
	
	[ExecuteInEditMode]
	[System.Serializable]
	public class PowerPackPersistance : MonoBehaviour {
		
	}
}
