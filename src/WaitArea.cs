using UnityEngine;

/// <summary>
/// Marks a waiting spot as taken when a visitor enters and returns its position, then frees it on
/// Leave.
/// </summary>
public class WaitArea : MonoBehaviour {
	
	private bool occupied;
	
	public Vector3 Enter() {
		occupied = true;
		return transform.position;
	}
	
	public void Leave() {
		occupied = false;
	}
	
	public bool IsOccupied {
		get {
			return occupied;
		}
	}
	
}
