/*
 * Tracks owned merchandise. The Has properties read counts saved in PlayerPrefs under Merch_ keys,
 * and RemoveConsumables takes one unit of each owned consumable before calling
 * MerchActivator.Activate.
 */
using UnityEngine;
using dalreno;

public class MerchList : MonoBehaviour {

	public Merch[] merchs;

	public void AddMerch(Merch merch)
	{
		merch.AddToInventory();
	}
	
	public void RemoveMerch(Merch merch)
	{
		merch.RemoveFromInventory();
	}

	public bool HasSamples
	{
		get
		{
			if(PlayerPrefs.GetInt("Merch_FreeSamples", 0) > 0)
				return true;
			else
				return false;
		}
	}
	
	public bool HasCam
	{
		get
		{
			if(PlayerPrefs.GetInt("Merch_SecurityCamera", 0) > 0)
				return true;
			else
				return false;
		}
	}
	
	public bool HasSafe
	{
		get
		{
			if(PlayerPrefs.GetInt("Merch_Safe", 0) > 0)
				return true;
			else
				return false;
		}
	}
	
	public bool HasJointBuddy
	{
		get
		{
			if(PlayerPrefs.GetInt("Merch_JointBuddy", 0) > 0)
				return true;
			else
				return false;
		}
	}

    public void RemoveConsumables()
    {
        // Each owned consumable loses exactly one unit per call, not its whole stack.
        foreach (Merch merch in merchs)
        {
            if (merch.consumable && (merch.Quantity > 0))
                RemoveMerch(merch);
        }

        Singleton<MerchActivator>.Instance.Activate();
    }
}
