/*
 * Holds the seed, supply and merch lists that other singletons read.
 */
using UnityEngine;

public class Inventory : dalreno.Singleton<Inventory> {
	
	public SeedList seedI;
	public SupplyList supplyI;
	public MerchList merchI;
	
}
