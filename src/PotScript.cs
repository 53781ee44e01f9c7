/*
 * A pot instance that remembers its slot and supply, restores a saved seed and harvests the plant
 * into the game's weed stock. Init must run before the other methods, because restoring and
 * removing depend on place. Occupied means a weed exists with a seed assigned.
 */
using UnityEngine;
using dalreno;

public class PotScript : MonoBehaviour {
	PlaceHolder place;
	Supply supply;
	WeedScript weed;
	public float harvestIncrease = 1;
	public PlaceHolder Place {
		get { return place; }
	}
	
	public WeedScript Weed {
		get { return weed; }
	}
	
	public Supply Supl {
		get { return supply; }
	}
	
	public bool IsOccupied {
		get {
			if(!weed || !weed.s) {
				return false;
			}
			return true;
		}
	}
	// Use this for initialization
	public void Init(PlaceHolder p, Supply s) {
		place = p;
		supply = s;
		// Only the first saved int is used as the seed id, and an empty array leaves the pot
		// empty.
		int[] seed = PlayerPrefsX.GetIntArray(Place.name + "_weed");
		if(seed.GetLength(0) > 0)
			AddWeed(Singleton<Inventory>.Instance.seedI.GetSeed(seed[0]));
	}
	
	public void AddWeed(Seed s) {
		if(s) {
			GameObject w = Instantiate(Singleton<Inventory>.Instance.seedI.weedPrefab) as GameObject;
			weed = w.GetComponent<WeedScript>();
			weed.Init(this, s);
		}
	}
	
	public void RemoveWeed() {
		if(IsOccupied) {
			// When the harvest would exceed capacity, the first three times show a warning dialog
			// and cancel the harvest; after that the harvest goes ahead.
			if (Singleton<Game>.Instance.Weed + weed.Harvest > Singleton<Game>.Instance.Capacity)
			{
				int cap = PlayerPrefs.GetInt("FirstCapacity", 0);
				if(cap < 3)
				{
					Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "More Weed Jars Needed!", "Weed must be stored in airtight jars to prevent mold. Harvest that exceeds your maximum storage capacity will be lost.\nWanna get some Weed Jars now?", "GoSupplies", "No");
					PlayerPrefs.SetInt("FirstCapacity", ++cap);
					return;
				}
			}
			// Past 80% growth, the harvest counts toward the seed mission under the seed name with
			// spaces removed and grants XP through the Game setter.
			if(weed.Percent > 0.8f)
			{
				Singleton<Manager>.Instance.MC.SetProgress(Mission.Type.Seed, 1, weed.s.wName.Replace(" ", string.Empty));
				Singleton<Game>.Instance.XP = 1;
			}
			Singleton<Game>.Instance.Weed = weed.Harvest;
			weed.DestroySelf();
			weed = null;
		}
		// Runs whenever no early return happened, including for an empty pot, so the slot's status
		// widget is removed.
		place.RemoveWeedStatus();
	}
	
	public void YoClick() {
		if(IsOccupied) Singleton<Manager>.Instance.UI.plantMenu.InitWeedMenu(this);
		else Singleton<Manager>.Instance.UI.plantMenu.InitPotMenu(this);
	}
	
	/// <summary>
	/// Target of the capacity dialog's GoSupplies button; it opens PC screen 2.
	/// </summary>
	public void GoSupplies() {
		Singleton<Manager>.Instance.UI.PCOn(2);
	}
}
