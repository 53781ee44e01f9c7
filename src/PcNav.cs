using UnityEngine;

public class PcNav : MonoBehaviour {

	public void Enable (int page) {}
	public void Disable () {}
	public void SetCurrentPage (int page) {}
}
