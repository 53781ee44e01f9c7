/*
 * Describes one mission and saves its progress in PlayerPrefs under its GameObject name.
 * MissionControl calls RefreshMission for a first check and UpdateMission for each reported event;
 * both return true once progress reaches required. A mission tied to a seed, supply or merch item
 * only counts events whose itemID matches that item's name without spaces, ignoring case.
 */
using UnityEngine;

public class Mission : MonoBehaviour {
    public enum Type { Harvest, Profit, Serve, Seed, Supply, Merch, Satisfaction }

	public string title;
    [Multiline]
	public string desc;
    [Multiline]
    public string censoredDesc;
	public int level;
	public int xpReward;
	public Type type;
	public int required;
    public int percent;

	public Seed seed;
	public Supply supply;
	public Merch merch;
	
	private string inventoryID = string.Empty;


	/// <summary>
	/// Picks the first assigned item among seed, supply and merch; with none assigned it returns
	/// false and the item filter is skipped.
	/// </summary>
	private bool GotInventory()
	{
		if(seed)
			inventoryID = seed.wName.Replace(" ", string.Empty);
		else if(supply)
			inventoryID = supply.sName.Replace(" ", string.Empty);
		else if(merch)
			inventoryID = merch.mName.Replace(" ", string.Empty);
		else
			return false;

		return true;
	}

    public string Description
    {
        get
        {
            return Application.platform == RuntimePlatform.IPhonePlayer ? censoredDesc : desc;
        }
    }

    public string GetItemName()
    {
        string name = string.Empty;

        if (seed)
            name = seed.wName;
        else if (supply)
            name = supply.sName;
        else if (merch)
            name = merch.mName;

        return name;
    }

	public int ReachedSatisfaction
	{
		get
		{
			// Counts customers whose saved satisfaction is at least percent; a customer with
			// nothing saved counts with a default drawn from 10 to 29 on each read.
			int reached = 0;

			foreach(Personality p in Manager.Instance.Spawn.Persons)
			{
				//Difference between this and cstomer satisfaction is that we don't generate new random numbers
				int satisfaction = PlayerPrefs.GetInt("NPCS_" + p.id, Random.Range(10, 30));
				
				if(satisfaction >= percent)
					reached++;
			}
			
			return reached;
		}
	}

    public int Progress
    {
        get
        {
            // The key uses the GameObject name, so two missions on objects with the same name
            // share one counter.
            return PlayerPrefs.GetInt("Mission_" + name, 0);
        }
        set
        {
            PlayerPrefs.SetInt("Mission_" + name, value);
        }
    }

	public int Requirement
    {
        get
        {
            return required;
        }
    }

    //Gets called the first time the mission is toggled on so we check previously completed events
    public bool RefreshMission()
    {
        switch (type)
        {
            case Type.Merch:
                // A Merch mission needs merch assigned; its progress is set to the quantity owned,
                // not added to a running total.
                Progress = merch.Quantity;
                break;
            case Type.Satisfaction:
            	Progress = ReachedSatisfaction;
            	break;
        }

        if (Progress >= required)
        {
        	return true;
        }

    	return false;
    }


    public bool UpdateMission(Type missionType, int value, string itemID)
    {
        if (missionType == type)
        {
            // Example: with a seed named "Red Leaf", itemID "redleaf" passes, while any other ID
            // returns false without touching progress.
            if (GotInventory() && !inventoryID.Equals(itemID, System.StringComparison.OrdinalIgnoreCase))
                return false;

            if(type == Type.Satisfaction)
            	Progress = ReachedSatisfaction;
            else
            	Progress += value;
            
            if (Progress >= required)
                return true;
        }

        return false;
    }
}
