/*
 * Indexes the configured seeds. Awake lists the seeds whose saved quantity is above zero and maps
 * each id to its Seed. AddSeed and RemoveSeed change the saved count while keeping the owned list
 * in step with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SeedList : MonoBehaviour
{
    public GameObject weedPrefab;

    public Seed[] seeds;
    private List<Seed> seedInventory;
    private Hashtable seedHash;

    void Awake()
    {
        seedInventory = new List<Seed>();
        seedHash = new Hashtable();

        UpdateSeeds();
    }

    void UpdateSeeds()
    {
        foreach (Seed seed in seeds)
        {
            if (seed.Quantity > 0)
                seedInventory.Add(seed);

            // Hashtable.Add throws on a repeated key, so seed ids have to be unique.
            seedHash.Add(seed.id, seed);
        }
    }

    public void AddSeed(Seed seed)
    {
        seed.AddToInventory();
        // Listed once, however many are owned.
        if (!seedInventory.Contains(seed))
            seedInventory.Add(seed);
    }

    public void RemoveSeed(Seed seed)
    {
        seed.RemoveFromInventory();
        //Only remove from Inventory if we don't have any left
        if (seed.Quantity < 1)
            seedInventory.Remove(seed);
    }

    public Seed GetSeed(int id)
    {
        // An unknown id gives null.
        return (seedHash[id] as Seed);
    }
}
