/*
 * Drives a robber or shoplifter that walks in from an origin point and, once Enter is called, runs
 * Rob or Steal depending on sneak. Rob scares customers still in the store, moves the camera, then
 * takes cash, a smaller sum if a safe is owned, or else weed above minWeed along with jars, and
 * walks back to origin. Steal lets Update accrue fractional weed in score while steal is true, and
 * the coroutine moves whole grams out of stock each second until the player comes within 4 units.
 * jacked keeps Enter from starting a second routine, and CancelRoutines stops either one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using dalreno;

public class CAI : MonoBehaviour {

	public enum State {Walking, Waiting, Init};
	public State state = State.Init;

	public NavMeshAgent nav;
	public int minCash;
	public int minWeed;
	public float stealWeed;
	private bool steal =  false;
	public bool sneak = false;
	public bool jacked = false;
	private Transform origin;
	private Transform destination;
	private Animator anim;
	private Transform player;

	//busted
	private float score;
	private float totalScore;
	private bool runAway = false;

	void Awake ()
	{
		nav = gameObject.GetComponent<NavMeshAgent>();
		anim = gameObject.GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player").transform;

		// From level 10 the steal rate is scaled by a tenth of the level: level 10 keeps it, level
		// 15 gives 1.5 times.
		if(Singleton<Game>.Instance.XPLevel > 9)
		{
			stealWeed = stealWeed * (Singleton<Game>.Instance.XPLevel * 0.1f);		
		}
	}

	void Update()
	{
		// Init is handled by no case; only InitNPC sets Walking, so the state machine idles until
		// then.
		switch (state) {
		case State.Walking:
			if(nav.velocity.magnitude < 0.5f)
			{
				state = State.Waiting;
			}
			break;
		case State.Waiting:
			SmoothLookAt(player.position);
			if (nav.velocity.magnitude > 0.5f) {
				state = State.Walking;
			}
			break;
		}

		// Being within 4 units of the player while sneaking ends the theft; Steal's loop sees
		// steal false on its next one-second check.
		if (sneak  & Vector3.Distance( player.position, transform.position ) < 4)
		{
			steal = false;
		}

		// score holds stock not yet taken; totalScore counts the grams taken from the stock, for the
		// closing message.
		if (steal)
		{
			// At stealWeed 2.5, one second adds 2.5, of which Steal then moves 2 whole grams and
			// keeps 0.5.
			score = score + (stealWeed * Time.deltaTime);
		}
	}

	#region "customer routine"

	public void InitNPC(Transform org, Transform dest)
	{
		anim.SetBool("Sneak", sneak);
		origin = org;
		destination = dest;
		// Re-enabling the agent after the move makes it start from origin.
		nav.enabled = false;
		transform.position = org.position;
		nav.enabled = true;
		nav.SetDestination(dest.position);
		state = State.Walking;
	}

	public void SmoothLookAt(Vector3 pos)
	{
		Quaternion rotation = Quaternion.LookRotation (pos - transform.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 3f);
	}

	IEnumerator Rob()
	{
		// Set before the first wait so a second Enter during the routine does nothing.
		jacked = true;
		Singleton<LineManager>.Instance.OpenDoor();
		yield return new WaitForSeconds(2f);

		Personality[] persons = FindObjectsOfType<Personality>();
		foreach(Personality person in persons)
		{
			// Only customers inside and not already leaving react.
			if(person.ai.instore & !person.ai.left)
			{
				person.Scared();
			}
		}

		Singleton<Manager>.Instance.Cam.GoTo(GameObject.Find("CustomerCam").transform);
		Singleton<Manager>.Instance.UI.HideControls();
		yield return new WaitForSeconds(3f);
		MasterAudio.PlaySound("alert");
		if (Singleton<Game>.Instance.Cash > minCash)
		{
			// The default loss is 70% truncated, so $1000 gives 700; with a safe it becomes a
			// random int from 200 up to minCash minus one.
			int cashToJack = (int)(Singleton<Game>.Instance.Cash * 0.7f);
			if(Singleton<Inventory>.Instance.merchI.HasSafe)
			{
				cashToJack = UnityEngine.Random.Range(200, minCash);
				Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "You've Been Jacked!", "The perp only managed to get $" + cashToJack + " from the register. \n That safe just paid for itself!"  , "OK");
				PlayerPrefs.SetInt("Jacked", Singleton<Game>.Instance.xpLevel);
			}
			else
			{
				Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "Ouch! You've Been Jacked!", "You've just lost $" + cashToJack + " and it might happen again. Invest in a safe or hire some security to make sure this doesn't happen again!"  , "OK");
				PlayerPrefs.SetInt("Jacked", Singleton<Game>.Instance.xpLevel);
			}
			// The negated sum goes to the Cash setter.
			Singleton<Game>.Instance.Cash = -cashToJack;
		}
		else if (Singleton<Game>.Instance.Weed > minWeed)
		{
			// Everything above minWeed is taken, and whole jars of supply 11 are removed with it, no
			// more than are owned.
			int weedAmount = (Singleton<Game>.Instance.Weed - minWeed);
			int jarCap = (int)Singleton<Inventory>.Instance.supplyI.GetSupply(11).improveCapacity;
			int jarAmount = Mathf.Min(Mathf.CeilToInt((weedAmount) / (Singleton<Inventory>.Instance.supplyI.GetSupply(11).improveCapacity)), Singleton<Inventory>.Instance.supplyI.GetSupply(11).Quantity);
			Singleton<Inventory>.Instance.supplyI.GetSupply(11).Quantity = -jarAmount;
			Singleton<Game>.Instance.Weed = -weedAmount;
			// Capacity is recomputed once jars are gone.
			Singleton<Game>.Instance.UpdateCapacity(true);
			Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "Ouch! You've Been Jacked!", "Since you didn't have enough money saved up the perp just took all your weed jars! Get some security or keep at least $" + minCash + " in cash just in case this happens again!"  , "OK");
			PlayerPrefs.SetInt("Jacked", Singleton<Game>.Instance.xpLevel);

		}
		else
		{
			Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "You Almost Got Jacked!", "Fortunately you didn't have enough weed or cash in the store and the perp left empty handed. Next time you might not be so lucky unless you invest in some security. "  , "OK");
		}
		// Leave restores the controls hidden above and sends the NPC back to origin.
		yield return new WaitForSeconds(1f);
		Leave();
	}

	IEnumerator Steal()
	{
		steal = true;
		jacked = true;
		Singleton<LineManager>.Instance.OpenDoor();
		yield return new WaitForSeconds(1f);
		if (Singleton<Inventory>.Instance.merchI.HasCam)
		{
			MasterAudio.PlaySound("alert");
			Singleton<Manager>.Instance.UI.ShowMessage("Warning! A known shoplifter has entered your store!");
			Singleton<Manager>.Instance.UI.eventUI.EnableThieves(true);
		}

		while(steal)
		{
			yield return new WaitForSeconds(1f);
			if (score > 1f)
			{
				// Adding Weed before the setter call and subtracting it after adds the real drop:
				// 50 before and 47 after adds 3.
				totalScore = totalScore + Singleton<Game>.Instance.Weed;
				Singleton<Game>.Instance.Weed = -(int) score;
				totalScore = totalScore - Singleton<Game>.Instance.Weed;
				// Only the integer part is removed; the fraction carries into the next check.
				score = score - (int) score;
			}
		}

		yield return new WaitForSeconds(1f);
		nav.destination = origin.position;
		anim.SetBool("Sneak", false);
		Singleton<LineManager>.Instance.OpenDoor();
		yield return new WaitForSeconds(1f);

		// The full dialog appears for the first three escapes counted in prefs, after that only a
		// short message.
		int noti = PlayerPrefs.GetInt("FirstSL", 0);

		if(noti < 3)
		{
			MasterAudio.PlaySound("alert");
			Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "Shoplifters In Da House!", "A shoplifter just bounced from your store with " 
			                                          + Mathf.FloorToInt(totalScore) + "g of weed. Get a security camera and you'll be notified evey time shoplifters enter your store or hire security personel to keep them out for good.", "ok");
			PlayerPrefs.SetInt("FirstSL", noti +1);
		}
		else
		{
			Singleton<Manager>.Instance.UI.ShowMessage("A shoplifter just bounced from your store with " 
		                                           + Mathf.FloorToInt(totalScore) + "g of weed.");	
		}
		Singleton<Manager>.Instance.UI.eventUI.EnableThieves(false);
	}

	public void Enter()
	{
		if(!jacked)
		{
			if(sneak)
			{
				StartCoroutine( "Steal" );
			}
			else
			{
				StartCoroutine( "Rob" );
			}
		}
	}

	private void Leave()
	{
		Singleton<Manager>.Instance.UI.ShowControls();
		nav.destination = origin.position;
		Singleton<LineManager>.Instance.OpenDoor();
	}

	public void CancelRoutines()
	{
		Singleton<LineManager>.Instance.OpenDoor();
		steal = false;
		// jacked stays true so Enter cannot restart a routine after cancelling.
		jacked = true;
		StopCoroutine( "Steal" );
		StopCoroutine( "Rob" );
	}

	public void Scared ()
	{
		anim.SetLayerWeight(1,0);
		anim.SetBool("Hands", true);
		nav.destination = origin.position;
		Singleton<LineManager>.Instance.OpenDoor();
	}

	public void RunAway()
	{
		anim.SetBool("Hands", false);
	}

	#endregion
}
