/*
 * Grows one potted plant from planting to harvest and saves its state as an int array under the
 * pot's place name plus "_weed". Init starts a fresh planting or restores the save. One second
 * later GenerateWeed builds the stem, bud and leaves and starts GrowWeed, which rescales the model
 * from the growth percent, raises notifications and saves every 15 seconds. AddWater and AddSupply
 * change water and time, and overwatering builds mold. When growth ends, mites or mold spread to
 * another plant. DestroySelf empties the save, so the next planting there starts fresh.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class WeedScript : MonoBehaviour {
	
	public Seed s;
	
	private BudScript bud;
	private GameObject stem;
	private LeafScript[] leaves;
	private PotScript pot;
	
	//Factors
	private float waterCapacity = 60;
	private float timeRemaining;
	private float timeTotal;
	/// <summary>
	/// Water, like the grow times, is counted in seconds and drains one unit per second alongside
	/// the grow timer.
	/// </summary>
	private float waterRemaining;
	private int currentHarvest;
	/// <summary>
	/// Makes sure the dry-plant notification is raised once per dry spell; AddWater sets it again.
	/// </summary>
	private bool notify = true;
	private bool grow = true;
	/// <summary>
	/// -1 means no supply; it is saved at index 5 and reattached on load.
	/// </summary>
	private int supplyID = -1;
	
	private WeedStatus weedStatus;
	private Transform miteFX, moldFX;
	private int mites;
	private int mold;
	private int moldMax = 3;
	private float percent;
	/// <summary>
	/// Advances only while Update counts down, so a dry or finished plant is not resaved by the
	/// 15-second rule.
	/// </summary>
	private float saveTimer;
	
	void Update(){
		
		// A fresh planting starts with no water, so nothing counts down until the first watering.
		if(timeRemaining > 0 && waterRemaining > 0){
			
			timeRemaining-=Time.deltaTime;
			waterRemaining-=Time.deltaTime;
			
			saveTimer+=Time.deltaTime;
			
		}
			
	}
	
	public void Init(PotScript p, Seed seed){
		
		pot = p;
		
		// A pot that already holds a plant gets no second one, and this object is destroyed.
		if(!pot.IsOccupied){
			
			s = seed;
			gameObject.transform.parent = pot.gameObject.transform;
			gameObject.transform.localPosition = new Vector3(0,0.28f,0);
			
			weedStatus = pot.Place.AddWeedStatus();
			
			int[] progress = PlayerPrefsX.GetIntArray(pot.Place.name+"_weed");
			
			// Fewer than 6 saved values means no usable save, so this is a fresh planting that
			// consumes a seed, sets the full grow time (e.g. wTime 3 gives 180 seconds) and is saved at once.
			if(progress.GetLength(0) < 6){
				
				dalreno.Singleton<Inventory>.Instance.seedI.RemoveSeed(seed);
				
				weedStatus.UpdateInfo(waterRemaining/waterCapacity, 0, s.wTime*60);
				
				timeTotal = timeRemaining = s.wTime*60;
				
				// About one fresh planting in eleven starts with mites, and only above level 4;
				// they show once the plant passes half growth.
				if(Random.Range(0,11) < 1 && dalreno.Singleton<Game>.Instance.xpLevel > 4){
					
					mites = 1;
					
				}
				
				SaveProgress();
				
			}else{
				
			
				timeRemaining = progress[1];
				timeTotal = progress[2];
				waterRemaining = progress[3];
				waterCapacity = progress[4];
			
				if(progress[5] != -1){
			
					AddSupply(dalreno.Singleton<Inventory>.Instance.supplyI.GetSupply(progress[5]), false);
					
				}
				
			}
			
			// Saves with only six entries carry no mite or mold state, so both stay at zero.
			if(progress.GetLength(0) > 6){
				
				mites = progress[6];
				mold = progress[7];
				
			}
				
			StartCoroutine("GenerateWeed");
			
		}else{
			
			Destroy(gameObject);
			
		}
		
	}
	
	IEnumerator GenerateWeed(){
		
		yield return new WaitForSeconds(1);
	
		GenerateWeedPlant();
		
		// Started by name so DestroySelf can stop it with StopCoroutine.
		StartCoroutine("GrowWeed");
		
	}
	
	void ScaleStuff(){
		
		//Scale Item
		stem.transform.localScale = Vector3.one * s.stemHeight * percent;
		// Stem, bud and leaves all scale from the same percent, so at 0.5 the stem is half of
		// stemHeight.
		bud.UpdateSize(percent);
		
		for(int i = 0; i < leaves.GetLength(0); i++){
						
			leaves[i].UpdateSize(percent, 100);
			
		}

		
	}
	
	void GenerateWeedPlant(){
		
		// Order matters: the bud hangs on a child of the stem, colouring must see every renderer,
		// and the mold effect is parented to the bud.
		AttachStem();
		AttachBud();
		AttachLeaves();
		
		//Colors
		SetColors();
		
		AttachMites();
		AttachMold();
		
		gameObject.transform.localScale = Vector3.one * 1.1f;
	
	}
	
	void AttachStem(){
		
		//Generate Stem and Position
		stem = Instantiate(s.stem, transform.position, Quaternion.identity) as GameObject;
		stem.transform.parent = transform;
		stem.transform.localScale = Vector3.zero;
		
	}
	
	void AttachBud(){
		
		//Bud
		GameObject tBud = Instantiate(s.bud) as GameObject;
		// GetComponentsInChildren lists the stem's own transform first, so index 1 is its first
		// descendant.
		tBud.transform.parent = stem.GetComponentsInChildren<Transform>()[1];
		tBud.transform.localPosition = new Vector3(0,0,0.5f);
		tBud.transform.Rotate(new Vector3(0,Random.Range(0,360),0));
	
		float leafTrain = Random.Range(0,360);
		
		for(int i = 0; i < 6; i++){
			
			GameObject tLeaf = Instantiate(s.leaf) as GameObject;
			tLeaf.transform.parent = tBud.transform;
			// Six small leaves step down 0.02 each, from 0.05 to -0.05, and turn 90 degrees apart
			// around the bud with a little random tilt.
			tLeaf.transform.localPosition = new Vector3(0,0.05f-0.02f*i,0);
			tLeaf.transform.Rotate(new Vector3(Random.Range(25,35),Random.Range(leafTrain-10, leafTrain+10),Random.Range(-5,5)));
			tLeaf.transform.localScale = Vector3.one * Random.Range(0.25f, 0.35f);
			leafTrain+=90;
			
		}
		
		tBud.transform.localScale = Vector3.zero;
		
		//Pass on Buid Parent
		bud = tBud.GetComponent<BudScript>();
		bud.Init(new Vector3( s.budDimentions.x, s.budDimentions.y, s.budDimentions.x));
		
	}
	
	void AttachLeaves(){
		
		//Spawn Leaves
		leaves = new LeafScript[s.leafCount];
		float leafDistance = s.stemHeight/s.leafCount;
		float leafTrain = Random.Range(0,360);
		
		for(int i = 0; i < s.leafCount; i++){
			
			float modY = 0.05f + (i*leafDistance);
			float humbDiv = 0.75f;
			
			GameObject tLeaf = Instantiate(s.leaf) as GameObject;
			tLeaf.transform.parent = this.transform;
			tLeaf.transform.localPosition = new Vector3(0,modY,0);
			tLeaf.transform.Rotate(new Vector3(Random.Range(-20,-10),Random.Range(leafTrain-40, leafTrain+40),Random.Range(-5,5)));
			tLeaf.transform.localScale = Vector3.zero;
			
			LeafScript ls = tLeaf.GetComponent<LeafScript>();
		
			//Fix for high leaf humb position
			if((modY/s.stemHeight) > 0.7f){
				
				humbDiv = 0.65f;
				
			}
			
			// Leaves are spaced evenly up the stem and shrink toward the top: with stemHeight 1
			// and 5 leaves, the last one sits at 0.85, above 0.7 of the height, so it uses 0.65
			// and gets 1 - 0.8*0.65 = 0.48 of leafSize instead of 0.4.
			ls.Init(modY/s.stemHeight, Vector3.one*(1-(((float)i/(float)s.leafCount)*humbDiv))*s.leafSize);
			
			leaves[i] = ls;
			
			leafTrain += 90;
			
		}
		
	}
	
	void SetColors(){
		
		// Alpha is forced to 1 for an opaque tint; reading material gives each renderer its own
		// instance, and supply models that Init reattached are children by now, so they are tinted
		// too.
		s.weedColor.a = 1;
		
		Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer r in rs){
			
			r.material.color = s.weedColor;
			
		}
		
	}
	
	void AttachMites(){
		
		// Acts once per infestation and only after half growth; GrowWeed calls it on every tick,
		// so a young infected plant shows mites later.
		if(mites > 0 && percent > 0.5f && !miteFX){
			
			//Attach Mites if this is the first time.
			int seen = PlayerPrefs.GetInt("FirstMite", 0);
			
			if(seen < 3){
				dalreno.Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "Introducing The Spider Mites", "Spider Mites have infested one of your plants! Treat your weed with Mite Spray to prevent them from speading and infecting your other plants.", "YesAction", null);		
				PlayerPrefs.SetInt("FirstMite", ++seen);
			}
			
			miteFX = PoolManager.Pools["Main"].Spawn("MitesFX");
			miteFX.position = gameObject.transform.position;
			dalreno.Singleton<Game>.Instance.AddNotification(this);
			
			weedStatus.Infected(1);
			
			dalreno.Singleton<Manager>.Instance.UI.eventUI.EnableMites(this, true);
						
		}
		
	}
	
	void RemoveMites(){
		
		mites = 0;
		
		if(miteFX){
			
			PoolManager.Pools["Main"].Despawn(miteFX);
			miteFX = null;
			
		}
		
		dalreno.Singleton<Game>.Instance.RemoveNotification(this);
		
		// The status falls back to mold's value 0 if mold remains, and to -1 otherwise.
		if(mold >= moldMax){ weedStatus.Infected(0); }else weedStatus.Infected(-1);
		
		dalreno.Singleton<Manager>.Instance.UI.eventUI.EnableMites(this, false);
		
		SaveProgress();
			
	}
	
	void AttachMold(){
		
		// Called after every watering but acts only at moldMax; the effect is parented to the bud,
		// so the model must already exist.
		if(mold >= moldMax){
			
			int seen = PlayerPrefs.GetInt("FirstMold", 0);
			
			if(seen < 3){
				dalreno.Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "Here Comes The Mold!", "One of your plants is suffering from mold which was caused by excessive watering. Harvesting the weed now will return no yield but prevent the mold from speading and infecting your other plants.", "YesAction", "No");		
			PlayerPrefs.SetInt("FirstMold", ++seen);
			}
			
			moldFX = PoolManager.Pools["Main"].Spawn("MoldFX");
			moldFX.parent = bud.transform;
			moldFX.localPosition = Vector3.zero;
			moldFX.localScale = new Vector3(1,1,1);
			dalreno.Singleton<Game>.Instance.AddNotification(this);
			
			dalreno.Singleton<Manager>.Instance.UI.eventUI.EnableMold(this, true);
			
			weedStatus.Infected(0);
			
		}
		
	}
	
	//0 = Mites, 1 = Mold
	public void Infect(int type){
		
		switch(type){
		
		//Mite Outbreak
		case 0:
			
			//Spread to Neighbors, if there is any
			if(mites < 1){
				// Only a clean plant is affected, so spreading to an infected one, including the
				// source itself, shows no new dialog.
				mites = 1;
				AttachMites();
				
				dalreno.Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "Mite Outbreak Alert!", "Some of your weeds have been infected by spider mites! Treat the affected plants ASAP before they spread and destroy your whole crop!", "YesAction", "No");	
			}
			break;
		
		//Mold Outbreak
		case 1:
			
			if(mold < moldMax){
				mold = moldMax;
				AttachMold();
				
				dalreno.Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "Mold Outbreak Alert!", "Some of your weeds have been infected by gray mold! Remove the affected plants ASAP before it spreads and destroys your whole crop!", "YesAction", "No");
			}
				
			break;
			
		}
		
	}
	
	public void AddSupply(Supply supply, bool firstTime){
		//Add Supply
		Supply[] previous = gameObject.GetComponentsInChildren<Supply>();
		
		// A water supply replaces every supply model already on the plant; other supplies stack
		// beside them.
		if(supply.improveWater > 0){
			
			//Get rid of the other supply
			foreach(Supply s in previous){
				
				DestroyImmediate(s.gameObject);
				
			}
			
		}
		
		//Instantiate the new Supply
		GameObject tSupply = Instantiate(supply.supplyItem) as GameObject;
		tSupply.transform.parent = gameObject.transform;
		tSupply.transform.localPosition = Vector3.zero;
		
		// Treatment leaves supplyID unchanged, so it is neither saved nor reattached; the mites
		// clear two seconds later.
		if(supply.id == 10){
			
			//Do Mite Treatment
			Invoke("RemoveMites", 2);
			MasterAudio.PlaySound("water", 1);
			
			SaveProgress();
			
			
		}else{
		
			// Time and water bonuses apply only on first use, because Init reattaches saved
			// supplies with firstTime false; the id is kept either way.
			supplyID = supply.id;
			if(firstTime){
			
				// Cutting both times by the same amount raises the percent: a total of 180 with
				// 120 left and improveTime 1 becomes 120 and 60, moving from 0.33 to 0.5 grown.
				timeRemaining -= (supply.improveTime*60);
				timeTotal -= (supply.improveTime*60);
			
				//1 is no improvment, water goes here
				if(supply.improveWater > 0){
					
					// Capacity grows before the refill, so AddWater fills to the new size; 60 with
					// improveWater 2 gives 120.
					waterCapacity *= supply.improveWater;
					AddWater();
					
				}else MasterAudio.PlaySound("water", 1);
				
				SaveProgress();
				
			}
			
		}
		
	}
	
	public void AddWater(){
		
		// Watering while over 30% remains adds a step of mold: with capacity 60 and 20 left the
		// ratio is 0.33, so mold rises, with a warning at 2 and mold at 3.
		if(waterRemaining/waterCapacity > 0.3f && mold < moldMax){ mold++; if(mold == moldMax-1) dalreno.Singleton<Manager>.Instance.UI.ShowMessage("Careful! Watering plants too often will lead to a mold outbreak!");  AttachMold(); }
		
		notify = true;
		dalreno.Singleton<Game>.Instance.RemoveNotification(this);
		waterRemaining = waterCapacity;
		Transform w = PoolManager.Pools["Main"].Spawn("WaterFX");
		w.position = pot.transform.position;
	    MasterAudio.PlaySound("water", 1);
		
	}
	
	IEnumerator GrowWeed() {

		// Growth itself is counted in Update; this loop polls every 0.01 seconds and only reflects
		// the current values.
		while(timeRemaining > 0 && grow){
			
			//Add Notification
			if(waterRemaining <= 0){ if(notify){ 
				dalreno.Singleton<Game>.Instance.AddNotification(this);
				notify = false;
			}
				
			}
			
			// At exactly no water the plant is flagged above and still shows its growth here.
			if(waterRemaining >= 0){
				
				// Update can step past zero on its last frame, so time is clamped; the percent is
				// elapsed over total, so 45 seconds left of 180 gives 0.75.
				if(timeRemaining < 0) timeRemaining = 0;
				
				//Scaling
				percent = 1-(timeRemaining/timeTotal);
				
				AttachMites();

				
				//Update Look
				ScaleStuff();
				weedStatus.UpdateInfo(Water, percent, timeRemaining);
				
			}
			
			//Save Progress every 15 seconds
			if(saveTimer > 15){
				saveTimer = 0;
				SaveProgress();
				
			}
					
			yield return new WaitForSeconds(0.01f);
					
		}
		
		//Done, tell pot
		if(timeRemaining <= 0){
			
			timeRemaining = 0;
			percent = 1;
			
			dalreno.Singleton<Game>.Instance.AddNotification(this);
			MasterAudio.PlaySound("weed", 1);
			
			ScaleStuff();
			
			weedStatus.UpdateInfo(waterRemaining/waterCapacity, percent, timeRemaining);
			
			//Save Progress
			SaveProgress();
			
			//Spread Bugs
			if(mold >= moldMax || mites > 0){
				
				// A finished infected plant passes its infection to one random plant, with mold
				// taking priority; FindObjectsOfType includes this plant, so the pick can land on
				// itself and do nothing.
				AttachMites();
			
				//Test Spread
				WeedScript[] wScripts = FindObjectsOfType<WeedScript>();
				
				if(wScripts.GetLength(0) > 1){
				
					if(mold >= moldMax){
				
						wScripts[Random.Range(0, wScripts.GetLength(0))].Infect(1);
						
					}else{
			
						wScripts[Random.Range(0, wScripts.GetLength(0))].Infect(0);
						
					}
				
				}
				
			}
			
		}
		
	}
	
	/////////////////////////
	// Accessors & Mutators
	/////////////////////////
	
	public int Harvest{
		
		get{
			
			if(mold < moldMax && mites == 0){
				// Mold or mites make the yield zero; otherwise it rounds up, so wYield 10,
				// harvestIncrease 1.5 and percent 0.5 give 8.
				return Mathf.CeilToInt(s.wYield * pot.harvestIncrease * percent);
			}
			return 0;
			
		}
		
	}
	
	public float Percent{
		
		get{
		
			return percent;
			
		}
		
	}
	
	public float Water{
		
		get{
			
			float r = waterRemaining/waterCapacity;
			if(r < 0) r = 0;
			return r;
			
		}
		
	}
	
	
	//Save object progresss in prefs
	public void SaveProgress(){
		
		// The order is seed id, time left, total time, water left, water capacity, supply id,
		// mites and mold; Init reads the same positions, and the times lose their fractions.
		int[] progress = new int[8];
		
		progress[0] = s.id;
		progress[1] = (int)timeRemaining;
		progress[2] = (int)timeTotal;
		progress[3] = (int)waterRemaining;
		progress[4] = (int)waterCapacity;
		progress[5] = supplyID;
		progress[6] = mites;
		progress[7] = mold;
		
		PlayerPrefsX.SetIntArray(pot.Place.name+"_weed", progress);
		
	}
	
	public void DestroySelf(){
		
		dalreno.Singleton<Manager>.Instance.UI.eventUI.EnableMites(this, false);
		dalreno.Singleton<Manager>.Instance.UI.eventUI.EnableMold(this, false);
		
		if(moldFX){
			moldFX.parent = null;
			PoolManager.Pools["Main"].Despawn(moldFX);
		}
		if(miteFX){
			PoolManager.Pools["Main"].Despawn(miteFX);
		}
		
		//Destory Weed
		MasterAudio.PlaySound("chop", 1);
		
		grow = false;
		
		//Delete Supplies
		Supply[] supplies = GetComponentsInChildren<Supply>();
		
		foreach(Supply s in supplies){
			DestroyImmediate(s.gameObject);
		}
		
		//Delete progress
		PlayerPrefsX.SetIntArray(pot.Place.name+"_weed", new int[0]);
		
		//Notify Player
		dalreno.Singleton<Game>.Instance.RemoveNotification(this);
		
		StopCoroutine("GrowWeed");
		
		//Detatch Pot
		transform.parent = null;
		
		Transform smoke = PoolManager.Pools["Main"].Spawn("Glitter");
		smoke.position = gameObject.transform.position;
		smoke.rotation = Quaternion.Euler(new Vector3(-90,0,0));
		
		PoolManager.Pools["Main"].Despawn(smoke, 5);
		
		// The plant rises 0.5 and spins once over two seconds before KillThis removes it.
		LeanTween.moveY(gameObject, transform.position.y+0.5f, 2).setOnComplete(KillThis);
		LeanTween.rotateAround(gameObject, Vector3.up, 360, 2);

	}
	
	void KillThis(){
		
		DestroyImmediate(gameObject);
		
	}
	
	
	void YesAction(){
		
		//Called by the mite and mold dialogs
		//Direct user to the weed field.
		dalreno.Singleton<Manager>.Instance.Cam.GoTo(GameObject.Find("WeedCam").transform);
		
	}
	
}
