using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Lists owned pots, seeds or plant supplies as items under this object, or a button to the shop
/// page that sells them when none is owned.
/// </summary>
public class InventoryUI : MonoBehaviour {

	public GameObject supplyItem;
	public GameObject seedItem;
	public GameObject shopButton;

	public void InitPotInventory (PlaceHolder place) {
		foreach (Supply s in List(2, Inventory.Instance.supplyI.supplies.Where(s => s.sPot && s.Quantity > 0)))
			Add(supplyItem, s.sName).GetComponent<SupplyItem>().Init(s, place);
	}

	public void InitSeedInventory (PotScript pot) {
		foreach (Seed s in List(1, Inventory.Instance.seedI.seeds.Where(s => s.Quantity > 0)))
			Add(seedItem, s.wName).GetComponent<SeedItem>().Init(pot, s);
	}

	/// <summary>
	/// Plant supplies are neither pots nor jars.
	/// </summary>
	public void InitSupplyInventory (PotScript pot) {
		foreach (Supply s in List(2, Inventory.Instance.supplyI.supplies.Where(s => !s.sPot && s.improveCapacity <= 0 && s.Quantity > 0)))
			Add(supplyItem, s.sName).GetComponent<SupplyItem>().Init(s, pot.Place);
	}

	List<T> List<T> (int shopPage, IEnumerable<T> owned) {
		foreach (Transform t in transform) {
			t.gameObject.SetActive(false);
			Destroy(t.gameObject);
		}
		gameObject.SetActive(true);
		Manager.Instance.UI.block.SetActive(true);
		List<T> list = owned.ToList();
		if (list.Count == 0) Add(shopButton, shopButton.name).GetComponent<ShopButton>().Init(shopPage);
		return list;
	}

	GameObject Add (GameObject prefab, string itemName) {
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		go.name = itemName;
		return go;
	}

	public void Hide () {
		gameObject.SetActive(false);
		UIManager ui = Manager.Instance.UI;
		ui.block.SetActive(ui.levelUp.gameObject.activeSelf);
	}
}
