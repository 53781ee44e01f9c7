/*
 * Holds the player's cash, weed stock, reputation and level, saves each to PlayerPrefs on change,
 * and pushes updates to the side navigation, jars, missions and stats. The Cash, Weed and XPLevel
 * setters treat the assigned value as a change, not a new total. Capacity is the base weedCapacity
 * plus owned supply bonuses and is recomputed by UpdateCapacity. Three notification counters
 * mirror the sizes of the private lists of plants, missions and AIs that need attention.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : dalreno.Singleton<Game> {
	
	public int cash = 5000;
	
	public int weed = 420;
	public int weedCapacity = 100;
	
	public int xp = 2000;
	public int xpLevel = 1;
	public float xpBase = 10;
	public float xpScale = 4;
	
	public int weedNotify;
	public int pcNotify;
	public int registerNotify;
	
	private List<WeedScript> wList;
	private List<AI> aList;
	private List<Mission> mList;
	
	private int capacity;
	
	private static Dictionary<string, int> fx;
	
	/////////////////////////
	// Unity Functions
	/////////////////////////
	
	void Awake(){
		wList = new List<WeedScript>();
		aList = new List<AI>();
		mList = new List<Mission>();
		
		//Resotre Cash
		cash = PlayerPrefs.GetInt("Cash", cash);
		// Each saved value replaces its field, so the field value is only the default on a first
		// run.
		weed = PlayerPrefs.GetInt("Weed", weed);
		xp = PlayerPrefs.GetInt("XP", xp);
		xpLevel = PlayerPrefs.GetInt("Level", xpLevel);
		
		UpdateCapacity(false);
		
	}
	
	/////////////////////////
	// Accessors & Mutators
	/////////////////////////
	
	public int Cash{
		get{
			return cash;
		}
		set{
			// Adds rather than replaces, so callers pass a change: SpendCash passes -amount and
			// EarnCash the amount earned.
			cash += value;
			PlayerPrefs.SetInt("Cash", cash);
			dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
			dalreno.Singleton<Manager>.Instance.Money.UpdateCash();
		}
	}
	
	public int Weed{
		get{
			return weed;
		}
		// A gain is taken only while below Capacity and is clipped to it, so a gain when full is
		// dropped; a loss is taken at any level and floored at zero. Missions and stats receive
		// the requested value, not the amount actually stored.
		set{
			//If Plus, if Minus, if Zero
			if(weed < Capacity && value > 0){
				weed += value;
				if(weed > Capacity)weed = Capacity;		
				if(weed < 0) weed = 0;
				dalreno.Singleton<JarController>.Instance.UpdateWeed();
				PlayerPrefs.SetInt("Weed", weed);
				dalreno.Singleton<Manager>.Instance.MC.SetProgress(Mission.Type.Harvest, value, string.Empty);
				dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
				dalreno.Singleton<Manager>.Instance.Stats.Harvest = value;
			}else if(value < 0){
				weed += value;
				if(weed < 0) weed = 0;
				dalreno.Singleton<JarController>.Instance.UpdateJars();
				PlayerPrefs.SetInt("Weed", weed);
				dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
			}
		}
	}
	
	public int XP{
		get{
			return xp;
		}
		set{
			if(value > 0){
				//Fx
				dalreno.Singleton<Manager>.Instance.UI.ShowMessage("+"+value+"Rep");
			
				xp += value;
				PlayerPrefs.SetInt("XP", xp);
				// XP is a running total compared against the current level's threshold; the
				// XPLevel assignment raises the level by one, whatever value is given.
				if(xp >= CalculateNextXP(XPLevel)){
					XPLevel = 1;
					XP = 0;
					//Task
					dalreno.Singleton<Manager>.Instance.MC.UpdateMissions();
				}else{
					dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
					dalreno.Singleton<Manager>.Instance.Stats.Reputation = value;
				}
			}
		}
	}
	
	public int XPLevel{
		get{
			return xpLevel;
		}
		set{
			// Every level-up also clears consumable merch.
			xpLevel++;
			PlayerPrefs.SetInt("Level", xpLevel);
			dalreno.Singleton<Manager>.Instance.UI.ShowLevelUp();
			dalreno.Singleton<Inventory>.Instance.merchI.RemoveConsumables();
		}
	}
	
	/////////////////////////
	// Functions
	/////////////////////////
	
	public bool SpendCash(int amount){
		
		if(amount > Cash){
			dalreno.Singleton<Manager>.Instance.UI.PCOn(4);
			dalreno.Singleton<Manager>.Instance.UI.ShowMessage("Not enough cash money! Get some!");
			return false;
		}else{
			Cash = -amount;
			return true;
		}
		
	}
	
	public int Capacity{
		get{
			return capacity;
		}
	}
	
	public void EarnCash(int amount){
		Cash = amount;
		// Every sale also earns one point of reputation.
		XP = 1;
		//Task
		dalreno.Singleton<Manager>.Instance.MC.SetProgress(Mission.Type.Profit, amount, string.Empty);
		dalreno.Singleton<Manager>.Instance.Stats.Profit = amount;
	}
	
	
	public string GetXPString(){
		
		return XP+"/"+CalculateNextXP(XPLevel);
		
	}
	
	public float GetXPPercent(){
		
		float current = XP;
		float total = CalculateNextXP(XPLevel);
		// With the field defaults, level 1 needs 80 and level 2 needs 226, since (2*4)^1.5*10 is
		// about 226.3; at level 2 an XP of 153 shows as 0.5. Level 1 starts from zero because
		// CalculateNextXP(0) is 0.
		float min = CalculateNextXP(XPLevel-1);
		float result = (XP-min) / (total-min);
		
		return result;
		
	}
	
	private int CalculateNextXP(int level){
		
		return (int)(Mathf.Pow(level*xpScale,1.5f) * xpBase);
		
	}
	
	public void UpdateCapacity(bool updateUI){
		
		float cap = weedCapacity;
		
		//Add all the supply improvements
		foreach(Supply obj in dalreno.Singleton<Inventory>.Instance.supplyI.supplies){
			
			// Each owned unit adds its full bonus, so a base of 100 with two units of a 50 supply
			// gives 200.
			if(obj.improveCapacity > 0 && obj.Quantity > 0)
				cap += obj.improveCapacity*obj.Quantity;
			
		}
		
		
		capacity = (int)cap;
		
		if(updateUI){
			dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
			dalreno.Singleton<JarController>.Instance.UpdateJars();
		}
		
	}
	
	
	/////////////////////////
	// Notifications
	/////////////////////////
	
	//Get
	public int Notification(string id){
		switch(id){
		
		case "pc":
			return pcNotify;
		case "weed":
			return weedNotify;
		case "register":
			return registerNotify;
		default:
			return 0;
		}
	}
	
	//Set
	public void AddNotification(WeedScript n){
		// Plants and missions are added once each, so these counts are of distinct items.
		if(!wList.Contains(n)) wList.Add(n);
		weedNotify = wList.Count;	
		dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
	}
	
	public void AddNotification(Mission n){
		if(!mList.Contains(n)) mList.Add(n);
		pcNotify = mList.Count;
		dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();		
	}
	
	public void AddNotification(AI n){
		// AI entries are not checked for duplicates, so the same AI can count twice.
		aList.Add(n);
		registerNotify = aList.Count;
		dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
	}
	
	
	//Remove
	public void RemoveNotification(WeedScript n){
		wList.Remove(n);
		weedNotify = wList.Count;
		dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
	}
	
	public void RemoveNotification(Mission n){
		mList.Remove(n);
		pcNotify = mList.Count;
		dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();
	}
	
	public void RemoveNotification(AI n){
		// List.Remove drops a single matching entry, so an AI added twice needs two removals.
		aList.Remove(n);
		registerNotify = aList.Count;
		dalreno.Singleton<Manager>.Instance.UI.sideNav.UpdateData();	}
	
	
}
