/*
 * Spawns customers on a repeating timer, keeping at most one live instance per customer prefab.
 * SpawnNPC picks a random prefab unlocked by the player's level. It reuses that prefab's pooled
 * instance when it is inactive, or instantiates it the first time. The customer then walks between
 * the two spawn spots in a random direction, and SpawnNPC schedules itself again after Brain's
 * spawn frequency. Persons exposes each prefab's Personality in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using dalreno;

public class SpawnManager : MonoBehaviour 
{
	public int baseCustomers;
	public GameObject[] customers;
	public GameObject[] others;
    public Transform[] spawnSpots;
    /// <summary>
    /// Keyed by prefab name, this holds the AI of the one instance made from that prefab.
    /// </summary>
    private Dictionary<string, AI> activeDic;
    private Personality[] persons;

    void Awake()
    {
        activeDic = new Dictionary<string, AI>();
    }

    void Start()
    {
        // This is filled in Start, so Persons is null before then.
        persons = new Personality[customers.GetLength(0)];

        for (int i = 0; i < customers.GetLength(0); i++)
        {
            persons[i] = customers[i].GetComponent<Personality>();
        }
    }

    public Personality[] Persons
    {
        get
        {
            return persons;
        }
    }

	//Every X seconds Spawn X
	public void SpawnNPC () {
		// Clears any pending call so only one spawn timer runs, however often this is called.
		CancelInvoke();

		GameObject go = GetRandomCustomer();
		int count = 0;

		// Redraws while the pick already has an active instance; after ten redraws this round is
		// skipped and only the timer is rescheduled.
		while(InDictionary(go) && CheckIfActive(go) && count < 10)
		{
			go = GetRandomCustomer();
			count++;
		}
		
		if(count == 10)
		{
			Invoke("SpawnNPC", Singleton<Brain>.Instance.SpawnFrequency);
			return;
		}

		if(InDictionary(go))
		{
			ActivateFromDic(go);
		}
		else
		{
			InstantiateGO(go);
		}

		Invoke("SpawnNPC", Singleton<Brain>.Instance.SpawnFrequency);
	}

	private GameObject GetRandomCustomer()
	{		int customerCount = Singleton<Game>.Instance.XPLevel + baseCustomers;
			if(customerCount > customers.GetLength(0))
				customerCount = customers.GetLength(0);

			// Example: XPLevel 3 and baseCustomers 2 allow indices 0 to 4, capped to the array's
			// length.
			return customers[Random.Range(0, customerCount)];
	}

	private bool InDictionary(GameObject go)
	{
        if (activeDic == null)
            activeDic = new Dictionary<string, AI>();

		AI value;
		if(activeDic.TryGetValue(go.name, out value))
		{
			return true;
		}
		return false;
	}

	private bool CheckIfActive(GameObject go)
	{
		AI value;
		if(activeDic.TryGetValue(go.name, out value))
		{
			if(value.gameObject.activeInHierarchy)
				return true;
			else 
				return false;
		}
		return false;
	}

	private void ActivateFromDic(GameObject go)
	{
		AI value;
		if(activeDic.TryGetValue(go.name, out value))
		{
			value.gameObject.SetActive(true);

            // Needs at least two spawn spots; a coin flip picks which one is the start.
            if (Random.Range(0, 2) == 0)
			    value.InitNPC(spawnSpots[0].position, spawnSpots[1].position);
		    else
				value.InitNPC(spawnSpots[1].position, spawnSpots[0].position);
		}
	}

	private void InstantiateGO(GameObject go)
    {
        GameObject instance = Instantiate(go, spawnSpots[0].position, Quaternion.identity) as GameObject;
        instance.transform.parent = this.gameObject.transform;

        AI ai = instance.GetComponent<AI>();
		activeDic.Add(go.name, ai);

		if(Random.Range(0,2) == 0)
			ai.InitNPC(spawnSpots[0].position, spawnSpots[1].position);
		else
			ai.InitNPC(spawnSpots[1].position, spawnSpots[0].position);
	}
}
