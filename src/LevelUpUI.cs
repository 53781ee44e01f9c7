using UnityEngine;

/// <summary>
/// The level-up screen; the touch block behind it closes it.
/// </summary>
public class LevelUpUI : MonoBehaviour {

	public dfLabel level;

	public void Show () {
		level.Text = "Level " + Game.Instance.XPLevel;
		Manager.Instance.UI.block.SetActive(true);
	}

	public void Hide () {
		gameObject.SetActive(false);
		UIManager ui = Manager.Instance.UI;
		ui.block.SetActive(ui.inventoryUI.gameObject.activeSelf);
	}
}
