/*
 * Drives a shop customer: a NavMeshAgent walks it in, DecideEnter sends it to the front of the
 * line or to a wait area, and WaitRoutine counts down its patience until it is served or gives up.
 * Update switches between walking and waiting by agent speed and turns the customer toward the
 * JointBuddy or the player. Line behaviour is chained through Invoke: GetInLine schedules InLine,
 * InLine schedules LineActions, and LineActions may repeat JointBuddySale. LeaveLine frees the
 * line slot and heads back to the destination, and InitNPC with ResetNpc readies a reused
 * customer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using dalreno;

public class AI : MonoBehaviour {

	public enum State {Walking, Waiting, Inline, Attacking};
	public State state;
	public bool hasEntered = false;
	public bool instore = false;
	public bool left = false;
	public bool served = false;

	public WaitArea waitArea;

	//Nav Agent
	public float waitTimer = 0f;
	public NavMeshAgent nav;
	private Animator anim;
	private Personality person;
	private Transform player;
	private Transform target;
	private Vector3 destination;
	private Vector3 randomDirection;
	private JointBuddy jb;
	public bool reset;

	void Awake ()
	{
		nav = gameObject.GetComponent<NavMeshAgent>();
		person = gameObject.GetComponent<Personality>();
		anim = gameObject.GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void Update()
	{
		// Walking and Waiting flip on a 0.1 speed threshold, so a stopped customer counts
		// waitTimer down; Inline counts down but never returns to Walking on its own.
		switch (state) {

		case State.Walking:
			if(nav.velocity.magnitude < 0.1f)
			{
				state = State.Waiting;
			}
			break;
		case State.Waiting:
			if(target == null)
			{
				SmoothLookAt(player.position);
			}
			else
			{
				SmoothLookAt(target.position);
			}

			if (nav.velocity.magnitude > 0.1f) {
				state = State.Walking;
			}
			waitTimer -= Time.deltaTime;
			break;
		case State.Inline:
			if(target == null)
			{
				SmoothLookAt(player.position);
			}
			else
			{
				SmoothLookAt(target.position);
			}

			waitTimer -= Time.deltaTime;
			break;
		}
		        
		// A timer over a second overdue, or a departed customer, forces Walking; if it still isn't
		// moving it drops back to Waiting next frame, so the countdown continues.
		if (waitTimer < -1f || left)
		{
			state = State.Walking;
		}

		// A customer still stalled ten seconds past zero is placed straight at its destination.
		if (waitTimer < -10f)
		{
			gameObject.transform.position = destination;
		}
	}

	#region "customer movement methods"

	public void InitNPC(Vector3 pos, Vector3 dest)
	{
		ResetNpc();
		// Disabling the agent around the move makes it restart from the new position instead of
		// its old one.
		nav.enabled = false;
		transform.position = pos;
		destination = dest;
		nav.enabled = true;
		nav.SetDestination(dest);
	}

	IEnumerator POS()
	{
		print ("XXX " + name + " " + transform.position + " nav.enabled " + nav.enabled + " navDest:" + nav.destination + " navVelocity:" + nav.desiredVelocity + " navPath:" + nav.hasPath);
		yield return new WaitForSeconds (5f);
	}

	#endregion

	#region "customer task routines"

	public void EnterShop()
	{
		StartCoroutine("DecideEnter");
	}

	IEnumerator DecideEnter()
	{
		if(!hasEntered)
		{
			if(Singleton<Brain>.Instance.EnterStore(person))
			{
				if (Singleton<LineManager>.Instance.IsLineEmpty(gameObject))
				{
					GetInLine();
					Singleton<LineManager>.Instance.OpenDoor();
					// Started by name because Served stops it by name, and the string form of
					// StopCoroutine only stops coroutines started that way.
					StartCoroutine("WaitRoutine");
				}
				else if (Singleton<LineManager>.Instance.CanLineUp(gameObject))
				{
					waitArea = Singleton<LineManager>.Instance.WaitingArea();
					nav.SetDestination(waitArea.Enter());
					Singleton<LineManager>.Instance.OpenDoor();
					StartCoroutine("WaitRoutine");
				}
			}
		}
		// Set whatever Brain decides, so later calls do nothing and a refused customer never asks
		// again.
		hasEntered = true;
		yield return null;
	}

	public void SmoothLookAt(Vector3 pos)
	{
		Quaternion rotation = Quaternion.LookRotation (pos - transform.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 3f);
	}

	public void GetInLine()
	{
		nav.SetDestination(Singleton<LineManager>.Instance.frontOfLine.position);
		Invoke ("InLine", 5f);
	}

	public void InLine()
	{
		// Cancelling the pending timed call means an early InLine call still schedules LineActions
		// only once.
		CancelInvoke ("InLine");
		Invoke ("LineActions", 1f);
	}

	void LineActions()
	{
		state = State.Inline;
		anim.SetTrigger(person.HelloAnim);
		if (Singleton<Inventory>.Instance.merchI.HasJointBuddy)
		{
			// First try 3 s after reaching the line, then every 15 s until a sale, a missing
			// JointBuddy, service or LeaveLine cancels it.
			InvokeRepeating("JointBuddySale", 3f, 15f);
		}
	}

	public void LeaveLine()
	{
		CancelInvoke("JointBuddySale");
		if (waitArea != null)
		{
			waitArea.Leave();
		}
		Singleton<LineManager>.Instance.LeaveLine(gameObject);
		nav.SetDestination(destination);
		Singleton<LineManager>.Instance.OpenDoor();
		state = State.Walking;
		left = true;
		Singleton<Game>.Instance.RemoveNotification(this);
		// After 7 s the destination is reissued and Walking set again.
		Invoke("LeaveRepeat", 7f);
	}

	public void LeaveRepeat()
	{
		state = State.Walking;
		nav.SetDestination(destination);
	}

	#endregion

	public void ResetNpc()
	{
		state = State.Walking;
		instore = false;
		hasEntered = false;
		left = false;
		served = false;
		waitArea = null;
		waitTimer = 0f;
		nav.speed = 1f;
	}

	public void YoClick()
	{
		if (served == false && instore == true && left == false)
		{
			Singleton<Manager>.Instance.UI.ShowCustomerUI(person);
		}
	}

	public float TimeRemaining{ get{ 
			// Shows an overdue negative timer as 0; the setter stores any value.
			if(waitTimer < 0) return 0; else return waitTimer;
		}
	set { waitTimer = value; }
	}

	public void Served(string animString)
	{
		served = true;
		StopCoroutine ("WaitRoutine");
		anim.SetTrigger(animString);
		// Waits the length of whatever state layer 0 is in at the call, less one second, clamped
		// to 0: a 3.5 s state gives 2.5 s before LeaveLine.
		float anitime = anim.GetCurrentAnimatorStateInfo(0).length-1;
		if(anitime < 0)
		{
			anitime = 0f;
		}
		Invoke ("LeaveLine", anitime);
	}

	public void Served()
	{
		served = true;
		// Unlike the animated overload, this cancels every pending Invoke and coroutine,
		// WaitRoutine and JointBuddySale included, and leaves at once.
		CancelInvoke ();
		StopAllCoroutines ();
		LeaveLine();
	}

	IEnumerator WaitRoutine()
	{
		instore = true;

		if (Singleton<Inventory>.Instance.merchI.HasJointBuddy)
		{
			GameObject jb = GameObject.FindGameObjectWithTag("JointBuddy");
			if(jb)
			{
				target = jb.transform;
			}
		}
		waitTimer =  Singleton<Brain>.Instance.WaitTime(person);		
		Singleton<Game>.Instance.AddNotification(this);
		// Polled because Update decrements waitTimer; NoSale runs only if the timer reaches zero
		// before Served stops this coroutine.
		while(waitTimer > 0)
		{
			yield return new WaitForSeconds(0.01f);
		}
		person.NoSale();
	}

	void JointBuddySale()
	{
		if(!served)
		{
			Int32 amount = Singleton<Brain>.Instance.WeedQuantity(person);
			Int32 price = Singleton<Brain>.Instance.WeedPrice(person);
			// With too little weed nothing happens and the repeat tries again 15 s later.
			if( amount <= Singleton<Game>.Instance.Weed)
			{
				JointBuddy jb = FindObjectOfType<JointBuddy>();
				if(jb)
				{
					jb.RandomBored ();
				}
				else
				{
					CancelInvoke("JointBuddySale");
					return;
				}
				// The negated amount goes to the Weed setter before the steal check, so stock is
				// taken either way; the cancel below limits each visit to one sale.
				Singleton<Game>.Instance.Weed = -amount;
				if (person.Steal)
				{
					person.Stolen();
				}
				else
				{
					Singleton<Game>.Instance.EarnCash(price);
					person.Sale();
					MasterAudio.PlaySound("sell");
				}
				CancelInvoke("JointBuddySale");
			}
		}
		else
		{
			CancelInvoke("JointBuddySale");
		}
	}

}
