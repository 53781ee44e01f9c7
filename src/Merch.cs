/*
 * Describes one shop merchandise item, with its display data and effect values, and keeps the
 * owned count in PlayerPrefs under "Merch_" plus the name with spaces removed.
 */
using UnityEngine;

public class Merch : MonoBehaviour {
	
	//Display Data
	public string mName;
	
	[Multiline]
	public string mDesc;
	public Texture mImg;
	public int mPrice;
	
	public int mLevel;
	
	public Color imageColor1;
	public Color imageColor2;
	
	public bool consumable;
	
	//Effects
	public int improveSatisfaction;
	public int improvePopularity;
	public int improveWaitTime;
	public int improveMoney;
	
	public int weedSecurity;
	public int moneySecurity;
	
	public void AddToInventory(){
		
		// Names that differ only in spaces share one count.
		PlayerPrefs.SetInt("Merch_"+mName.Replace(" ", string.Empty), Quantity+1);
		
	}
	
	public void RemoveFromInventory(){
		
		PlayerPrefs.SetInt("Merch_"+mName.Replace(" ", string.Empty), Quantity-1);
		
	}
	
	public int Quantity{
		
		get{
			return PlayerPrefs.GetInt("Merch_"+mName.Replace(" ", string.Empty), 0);
		}
		
	}
	
}
