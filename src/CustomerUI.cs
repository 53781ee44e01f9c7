using UnityEngine;

public class CustomerUI : MonoBehaviour {

	public void Show (Personality p) {}
	public void Hide () {}
	public void UpdateSatisfaction () {}
}
