using UnityEngine;
using System.Collections.Generic;
using dalreno;

public class MoneyMaker : MonoBehaviour {
	//if has safe, spawn on safe spot
	public Transform tableSpot;
	public Transform safeSpot;
	public Transform weedSpot;
	public GameObject money;
	List<GameObject> moneyList;
	bool hasSafe;
	
	// Use this for initialization
	void Start () {
		moneyList = new List<GameObject>();
		Invoke("UpdateCash", 5);
	}
	
	public void UpdateCash() {
		CancelInvoke("UpdateCash");
		int cash = Singleton<Game>.Instance.Cash;
		hasSafe = Singleton<Inventory>.Instance.merchI.HasSafe;
		// Keeps one pile per started 1000 cash, up to 30, rechecking every 0.5s. With 2500 cash, three
		// piles appear; with 0, none.
		if(cash > (moneyList.Count * 1000) && moneyList.Count < 30)
		{
			Transform f;
			if(hasSafe)
				f = safeSpot;
			else f = tableSpot;

			// The safe spot is used when a safe is owned, otherwise the table.
			GameObject g = Instantiate(money, f.position, Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0,350), UnityEngine.Random.Range(0,350), UnityEngine.Random.Range(0,350)))) as GameObject;
			g.transform.parent = f;
			moneyList.Add(g);
			Invoke("UpdateCash", 0.5f);
		}
		else if(cash <= (moneyList.Count-1) * 1000)
		{
			DestroyImmediate(moneyList[moneyList.Count-1]);
			moneyList.RemoveAt(moneyList.Count-1);
			UpdateCash();
		}
	}
}
