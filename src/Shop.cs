/*
 * Fills the shop list at Awake with one Pack per inventory item of the chosen type, each linked to
 * the shared preview panel. The Inventory singleton must already hold its arrays when this runs.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	public enum Type {
		Seed,
		Supply,
		Merch
	}

	public Preview preview;
	public GameObject itemPack;
	public Type type;

	private void Awake() {
		switch (type) {
		case Type.Seed:
			Seed[] seeds = Inventory.Instance.seedI.seeds;
			for (int i = 0; i < seeds.GetLength (0); i++) {
				// Assigning transform.parent keeps the world transform, so local scale and
				// rotation are reset afterwards so each pack matches the list's own frame.
				GameObject packGo = (GameObject)Instantiate (itemPack);
				packGo.transform.parent = gameObject.transform;
				// The array index is passed along as the pack's position in the inventory.
				packGo.GetComponent<Pack> ().Init (seeds [i], preview, i);
				packGo.transform.localScale = Vector3.one;
				packGo.transform.localRotation = Quaternion.Euler (Vector3.zero);
			}
			break;
		case Type.Supply:
			Supply[] supplies = Inventory.Instance.supplyI.supplies;
			for (int i = 0; i < supplies.GetLength (0); i++) {
				GameObject packGo = (GameObject)Instantiate (itemPack);
				packGo.transform.parent = gameObject.transform;
				packGo.GetComponent<Pack> ().Init (supplies [i], preview, i);
				packGo.transform.localScale = Vector3.one;
				packGo.transform.localRotation = Quaternion.Euler (Vector3.zero);
			}
			break;
		case Type.Merch:
			Merch[] merchs = Inventory.Instance.merchI.merchs;
			for (int i = 0; i < merchs.GetLength (0); i++) {
				GameObject packGo = (GameObject)Instantiate (itemPack);
				packGo.transform.parent = gameObject.transform;
				packGo.GetComponent<Pack> ().Init (merchs [i], preview, i);
				packGo.transform.localScale = Vector3.one;
				packGo.transform.localRotation = Quaternion.Euler (Vector3.zero);
			}
			break;
		}
	}
}
