using UnityEngine;

public class PowerButton : MonoBehaviour {

	public void Show () {}
	public void Hide () {}
}
