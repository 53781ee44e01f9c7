using UnityEngine;

/// <summary>
/// A shop item; its click shows the item in the shop's preview.
/// </summary>
public class Pack : MonoBehaviour {

	public dfButton button;

	private System.Action show;

	public void Init (Seed seed, Preview preview, int index) {
		Set(seed.wName, index, () => preview.InitInfo(seed));
	}

	public void Init (Supply supply, Preview preview, int index) {
		Set(supply.sName, index, () => preview.InitInfo(supply));
	}

	public void Init (Merch merch, Preview preview, int index) {
		Set(merch.mName, index, () => preview.InitInfo(merch));
	}

	/// <summary>
	/// Named after the item and placed in the list by its index.
	/// </summary>
	void Set (string itemName, int index, System.Action onClick) {
		name = itemName;
		button.Text = itemName;
		transform.localPosition = new Vector3(0, -40 * index, 0);
		show = onClick;
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		MasterAudio.PlaySound("click");
		show();
	}
}
