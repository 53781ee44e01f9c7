using UnityEngine;
using dalreno;

/// <summary>
/// Shows one jar per owned supply 11 item, then fills them with the weed stock above the first 100
/// units.
/// </summary>
public class JarController : Singleton<JarController> {
	
	public int ammountPerJar;
	
	public JarScript[] jars;
	// Use this for initialization
	void Start () {
		UpdateJars();
	}
	
	public void UpdateJars() {
		int num = Singleton<Inventory>.Instance.supplyI.GetSupply(11).Quantity;
		for(int i = 0; i < jars.GetLength(0); i++) {
			if(i < num) 
			{
				jars[i].gameObject.SetActive(true);
				// Every shown jar is emptied first, so UpdateWeed can refill them from zero.
				jars[i].ScaleWeed(0);
			}
			else 
			{
				jars[i].gameObject.SetActive(false);
			}
		}
		UpdateWeed();
	}
	
	public void UpdateWeed() {
		int w = Singleton<Game>.Instance.Weed - 100;
		float cap = Singleton<Inventory>.Instance.supplyI.GetSupply(11).improveCapacity;
		// With 250 weed and capacity 60: w = 150, giving two full jars and a third jar at 30 / 60
		// = 0.5.
		int fullJars = (int)(w / cap);
		float currentJar = (w % cap)/cap;
		int k = 0;
		for(int i = 0; i < fullJars; i++) {
			// If there are more full jars than slots, it stops and draws no partial jar.
			if(i >= jars.GetLength(0))
				return;
			jars[i].ScaleWeed(1);
			k++;
		}
		if(k < jars.GetLength(0))
			jars[k].ScaleWeed(currentJar);
	}
}
