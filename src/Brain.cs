/*
 * Works out customer behaviour in the shop from a customer Personality and the owned merchandise:
 * how much weed they buy and at what price, how long they wait, how satisfaction changes, whether
 * they enter, and the spawn frequency. Awake caches the merch array from the Inventory singleton
 * once. Every method then re-sums the effects of merch with Quantity above zero on each call, so a
 * new purchase counts at once.
 */
using UnityEngine;

public class Brain : dalreno.Singleton<Brain> {
	
	public float baseSpawnFrequency;
	public int baseWeedQuantity;
	public int baseWeedPrice;
	public float baseWaitTime;
	public int basePositiveSatisfaction;
	public int baseNegativeSatisfaction;
	
	public bool closed;
	
	private float spawnFrequency = -1;
	private Merch[] merchs;
	
	void Awake(){
		
		merchs = dalreno.Singleton<Inventory>.Instance.merchI.merchs;
		
	}
	
	//Customer Bases
	public float SpawnFrequency{
		get{
			return UpdateSpawnFrequency();
		}
	}
	
	public int WeedQuantity(Personality p){
		// Example: Satisfaction 40 at XP level 2 adds 2 + 0.2, so a BaseQuantity of 3 gives
		// ceil(5.2) = 6.
		float modBase = (p.Satisfaction*0.05f)+(dalreno.Singleton<Game>.Instance.XPLevel*0.1f);
		int result = Mathf.CeilToInt(p.BaseQuantity + modBase);
		return result;
	}
	
	public int WeedPrice(Personality p){
		
		float modBase = 1+(p.Loyalty*0.005f);
		// The unit price is rounded up before it is multiplied by quantity; Loyalty 100 turns a
		// BasePrice of 10 into 15 per unit.
		int result = Mathf.CeilToInt(p.BasePrice*modBase) * WeedQuantity(p);
		return result;
		
	}
	
	public float WaitTime(Personality p){
		
		float modBase = 1+(p.Loyalty*0.01f);
		float result = baseWaitTime;
		
		foreach(Merch m in merchs){
			if(m.Quantity > 0 && !m.consumable)
				result += m.improveWaitTime;
		}
		
		// The sum is scaled by loyalty and then by 60, so a baseWaitTime of 2 with no merch at
		// Loyalty 50 gives 180.
		return result*modBase*60;
		
	}
	
	public int IncreaseSatisfaction(Personality p){
		
		int result = basePositiveSatisfaction;
		
		//Reduce for cusotmers with high satisfaction
		if(p.Satisfaction > 50) result = basePositiveSatisfaction/2;
		
		foreach(Merch m in merchs){
			if(m.Quantity > 0)
				result += m.improveSatisfaction;
		}
		
		return result;
		
	}
	
	public int DecreaseSatisfaction(Personality p){
		
		int result = baseNegativeSatisfaction;
	
		foreach(Merch m in merchs){
			if(m.Quantity > 0)
				result += m.improveSatisfaction;
		}
		
		// Merch bonuses can shrink the loss but never turn it into a gain.
		if(result > 0) result = 0;
		
		return result;
		
	}
	
	//Store Bases
	public bool EnterStore(Personality p){
		
		if(closed) return false;
		
		int s = p.Satisfaction;
		int r = p.Rejection;
	
		int popularity = 0;
		foreach(Merch m in merchs){
			if(m.Quantity > 0 && !m.consumable)
				popularity += m.improvePopularity;
		}
		
		if(dalreno.Singleton<Game>.Instance.XPLevel < 3 && s < 30){
			if(Random.Range(0.0f, 1.0f) > 0.5f)return true;
		} 
		
		// The int roll runs from 0 to 100 minus popularity inclusive, so more popularity makes it
		// likelier to fall under satisfaction; popularity 20 with Satisfaction 40 admits 40 of 81
		// rolls.
		int modPop = Random.Range(0, 101-popularity);
		
		//Low Sat & low roll lets the customer in
		if(s < 30 && modPop < 30) return true;
		
		if(modPop < s) return true;
	
		return false;
	}
	
	//Store upgrades control spawnFrequency
	private float UpdateSpawnFrequency(){
		
		int frequency = 100;
		
		foreach(Merch merch in merchs){
			if(merch.Quantity > 0){
				frequency -= merch.improvePopularity;
			}
		}
		
		// Unlike EnterStore, consumables count here too; a base of 10 with popularity 25 gives
		// 7.5.
		spawnFrequency = baseSpawnFrequency*frequency*0.01f;
		
		return spawnFrequency;
		
	}
	
	public void UpdateBrain(){
		
		UpdateSpawnFrequency();
		
	}
	
}
