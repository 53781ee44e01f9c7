/*
 * Indexes the configured supplies the way SeedList does seeds. Supplies with a saved quantity
 * above zero are listed at Awake, and every id maps to its Supply. Adding and removing keep the
 * list matching the saved counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SupplyList : MonoBehaviour
{
    public Supply[] supplies;
    private List<Supply> supplyInventory;
    public Hashtable supplyHash;

    void Awake()
    {
        supplyInventory = new List<Supply>();
        supplyHash = new Hashtable();

        UpdateSupplies();
    }

    void UpdateSupplies()
    {
        foreach (Supply supply in supplies)
        {
            if (supply.Quantity > 0)
                supplyInventory.Add(supply);

            // Hashtable.Add throws on a repeated id, so supply ids must be unique; GetSupply
            // returns null for an unknown id.
            supplyHash.Add(supply.id, supply);
        }
    }

    public void AddSupply(Supply supply)
    {
        supply.AddToInventory();
        if (!supplyInventory.Contains(supply))
            supplyInventory.Add(supply);
    }

    public void RemoveSupply(Supply supply)
    {
        supply.RemoveFromInventory();
        //Only remove from Inventory if we don't have any left
        if (supply.Quantity < 1)
            supplyInventory.Remove(supply);
    }

    public Supply GetSupply(int id)
    {
        return (supplyHash[id] as Supply);
    }
}
