/*
 * A pot slot: it restores a saved pot by supply id from PlayerPrefs under the object's name and
 * lets the player add or remove a pot. It sends clicks to the pot inventory when empty or to the
 * pot otherwise, and it creates the HUD status widget for its plant.
 */
using UnityEngine;
using dalreno;

public class PlaceHolder : MonoBehaviour {
	
	
	public GameObject hudSpot;
	PotScript pot;
	WeedStatus ws;
	// Use this for initialization
	void Start () {
		// -1 means no pot is saved for this slot name.
		int pot = PlayerPrefs.GetInt(name, -1);
		if(pot != -1)
		{
			AddPot(Singleton<Inventory>.Instance.supplyI.GetSupply(pot));
		}
	}
	
	public void AddPot(Supply s) {
		if(s) {
			GameObject p = Instantiate(s.supplyItem) as GameObject;
			p.transform.parent = gameObject.transform;
			p.transform.localPosition = Vector3.zero;
			pot = p.GetComponent<PotScript>();
			pot.Init(this, s);
			PlayerPrefs.SetInt(name, s.id);
		}
	}
	
	public void RemovePot() {
		// A pot holding a plant is kept; an empty pot goes back to inventory and its save entry is
		// cleared.
		if(!pot.IsOccupied) {
			Singleton<Inventory>.Instance.supplyI.AddSupply(pot.Supl);
			DestroyImmediate(pot.gameObject);
			PlayerPrefs.SetInt(name, -1);
		}
	}
	
	public bool IsOccupied {
		get {
			// The cached pot is reloaded from the children, and YoClick then forwards to that pot.
			pot = gameObject.GetComponentInChildren<PotScript>();
			if(!pot)
				return false;
			return true;
		}
	}
	
	public void YoClick() {
		//Pop up da inventore
		if(!IsOccupied) {
			Singleton<Manager>.Instance.UI.inventoryUI.InitPotInventory(this);
			Singleton<Manager>.Instance.UI.plantMenu.Hide();
			MasterAudio.PlaySound("click");
		}
		else pot.YoClick();
	}
	
	public WeedStatus AddWeedStatus() {
		// The widget is parented under the live UI and assigned to hudSpot; RemoveWeedStatus
		// destroys the one most recently created here.
		GameObject t = Instantiate(Singleton<Manager>.Instance.UI.weedStatus) as GameObject;
		t.transform.parent = Singleton<Manager>.Instance.UI.liveUI.transform;
		ws = t.GetComponent<WeedStatus>();
		ws.AssignTo(hudSpot);
		return ws;
	}
	
	public void RemoveWeedStatus() {
		ws.DestroyStatus();
	}
}
