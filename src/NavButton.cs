using UnityEngine;

public class NavButton : MonoBehaviour {

	public void UpdateData () {}
}
