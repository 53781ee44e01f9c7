using UnityEngine;

public class LevelUpUI : MonoBehaviour {

	public void Show () {}
	public void Hide () {}
}
