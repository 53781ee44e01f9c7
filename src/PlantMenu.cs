using UnityEngine;

/// <summary>
/// The menu of a tapped pot: plant or remove an empty pot; water, feed or harvest a plant.
/// </summary>
public class PlantMenu : MonoBehaviour {

	public dfLabel info;
	public GameObject potMenu;
	public GameObject weedMenu;
	public dfButton plant;
	public dfButton water;
	public dfButton supplies;
	public dfButton harvest;

	private PotScript pot;

	/// <summary>
	/// Kept after Hide: the supply list reaches the plant through PotInfo.
	/// </summary>
	public PotScript PotInfo { get { return pot; } }
	public PlaceHolder PlaceInfo { get { return pot.Place; } }

	void Awake () {
		plant.Click += (c, e) => { Hide(); MasterAudio.PlaySound("click"); Manager.Instance.UI.inventoryUI.InitSeedInventory(pot); };
		supplies.Click += (c, e) => { Hide(); MasterAudio.PlaySound("click"); Manager.Instance.UI.inventoryUI.InitSupplyInventory(pot); };
		water.Click += (c, e) => { Hide(); pot.Weed.AddWater(); };
		harvest.Click += (c, e) => { Hide(); pot.RemoveWeed(); };
	}

	public void InitPotMenu (PotScript p) {
		Open(p, false);
		info.Text = p.Supl.sName;
	}

	public void InitWeedMenu (PotScript p) {
		Open(p, true);
		info.Text = p.Weed.s.wName + ": " + Mathf.RoundToInt(p.Weed.Percent * 100) + "% grown, water " + Mathf.RoundToInt(p.Weed.Water * 100) + "%";
	}

	void Open (PotScript p, bool weed) {
		pot = p;
		Manager.Instance.UI.inventoryUI.Hide();
		gameObject.SetActive(true);
		potMenu.SetActive(!weed);
		weedMenu.SetActive(weed);
	}

	public void Hide () {
		gameObject.SetActive(false);
	}
}
