/*
 * Holds one customer's persisted profile: satisfaction, loyalty, rejections, and the price and
 * quantity they want, each stored in PlayerPrefs under a key ending in id. Awake loads these, and
 * the first time it rolls and saves the price and quantity from the player's XP level. Sale,
 * NoSale and Stolen change the stats through additive setters, pass an animation name to the AI
 * and bump the manager's counters. Dialogue builds a random request line whose amount phrase comes
 * from Brain's quantity for this customer.
 */
using UnityEngine;
using System.Collections;
using System;
using dalreno;

[RequireComponent(typeof(MovementController))]
[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(AI))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(FootIK))]
public class Personality : MonoBehaviour
{
	
	#region Variables
	public int id;
	
	public string customersName;			// Customer's Name
	public string customersHandle;			// Customer's Handle
	public string customersSex;				// Customer's Sex
	public int customersAge;				// Customer's Age
	public string customersCondition;		// Customer's Reason

	/// <summary>
	/// It is -1 until Awake loads it, and the setter clamps later values to 0..100.
	/// </summary>
	private int customersSatisfaction = -1;
	private int customersLoyalty;			// Keep track of loyalty separately
	private int customerRejected;			// Keep track refusals to sell separately
	private int baseWeedPrice;				// Base weed demand
	private int baseWeedQuantity;			// Base amount wanted
	
	private Animator anim;

	public AI ai;
	
	#endregion
	#region Properties

	/// <summary>
	/// The setter adds rather than assigns: Satisfaction = 5 raises it by 5, then clamps it to
	/// 0..100 and saves it.
	/// </summary>
	public int Satisfaction 
	{
		get { return customersSatisfaction; }
		set 
		{
			customersSatisfaction+=value;
			if(customersSatisfaction > 100)
				customersSatisfaction = 100;
			else if(customersSatisfaction < 0)
				customersSatisfaction = 0;
			PlayerPrefs.SetInt("NPCS_" + id, customersSatisfaction);
		}
	}
	
	public int BasePrice 
	{
		get {return baseWeedPrice;}
	}
	
	public int BaseQuantity
	{
		get {return baseWeedQuantity;}
	}
	
	/// <summary>
	/// The setter adds the value and saves it with no clamp, so assigning -Rejection brings it to
	/// zero.
	/// </summary>
	public int Rejection 
	{
		get { return customerRejected; }
		set 
		{
			customerRejected+=value;
			PlayerPrefs.SetInt("NPCR_" + id, customerRejected);
		}
	}
	
	/// <summary>
	/// The setter adds the value and caps it at 100 but sets no lower bound; assigning -Loyalty
	/// zeroes it.
	/// </summary>
	public int Loyalty 
	{
		get { return customersLoyalty; }
		set 
		{
			customersLoyalty+=value;
			if(customersLoyalty > 100)
				customersLoyalty = 100;
			PlayerPrefs.SetInt("NPCL_" + id, customersLoyalty);
		}
	}
	
	/// <summary>
	/// True only for a customer at zero satisfaction with more than five refusals.
	/// </summary>
	public bool Steal 
	{
		get 
		{
			if(Satisfaction == 0 && Rejection > 5)
				return true;
			return false;
		}
	}
	
	/// <summary>
	/// Loyalty maps to a word in 20-point bands: 45 gives A Regular, and only 100 or more reaches
	/// the last word.
	/// </summary>
	public string LoyaltyWord 
	{
		get 
		{
			int l = Loyalty;
			if(l < 20) {
				return "Just Browsing";
			}
			if(l < 40) {
				return "Casual Customer";
			}
			if(l < 60) {
				return "A Regular";
			}
			if(l < 80) {
				return "Facebook Friend";
			}
			if(l < 100) {
				return "VIP";
			}
			return "Fully Baked";
		}
	}
	
	#endregion
	
	void Awake()
	{
		anim = gameObject.GetComponent<Animator>();
		ai = gameObject.GetComponent<AI>();
		// The random default of 10..29 applies only when no value is saved for this id.
		customersSatisfaction = PlayerPrefs.GetInt("NPCS_" + id, UnityEngine.Random.Range(10, 30));
		customersLoyalty = PlayerPrefs.GetInt("NPCL_" + id, 0);
		customerRejected = PlayerPrefs.GetInt("NPCR_" + id, 0);
		baseWeedPrice = PlayerPrefs.GetInt("NPCW_" + id, 0);
		baseWeedQuantity = PlayerPrefs.GetInt("NPCQ_" + id, 0);
		// A stored 0 means the value was never rolled, so price and quantity are generated once
		// and then saved.
		if(baseWeedPrice == 0)
		{
			// XP level 25 gives t = ceil(2.5) = 3, so the price is 12..16, because the int Range
			// excludes its max.
			int t = Mathf.CeilToInt(Singleton<Game>.Instance.XPLevel * 0.1f);
			baseWeedPrice = UnityEngine.Random.Range(9 + t, 14 + t);
			PlayerPrefs.SetInt("NPCW_" + id, baseWeedPrice);
		}
		if(baseWeedQuantity == 0)
		{
			// XP level 25 gives t = floor(7.5) = 7, so the quantity is 10 or 11.
			int t = Mathf.FloorToInt(Singleton<Game>.Instance.XPLevel * 0.3f);
			baseWeedQuantity = UnityEngine.Random.Range(3 + t, 5 + t);
			PlayerPrefs.SetInt("NPCQ_" + id, baseWeedQuantity);
		}
	}
	
	public string Dialogue()
	{
		int q = Singleton<Brain>.Instance.WeedQuantity(this);
		string _speak;
		// Without a handle, the speaker prefix is the first space-separated word of the name.
		if(customersHandle == string.Empty) 
		{
			_speak = customersName.Split(new string[] {" "}, StringSplitOptions.None)[0] + ": ";
		}
		else
		{
			_speak = customersHandle + ": ";
		}
		
		// Any value other than M takes the second greeting list.
		if(customersSex == "M")
		{
			string[] greet = {"Sup","Yo","What's happening","Wake and bake","Duuuudee","Hey man","Hey brah",
							  "How's tricks","How's it hanging","What up"};
			_speak += greet[UnityEngine.Random.Range(0, greet.GetLength(0))];
		}
		else
		{
			string[] greet = {"Hi there","Hi sweetie","Hey","Hello","A-yo","What's up","Ola","Ciao"};
			_speak += greet[UnityEngine.Random.Range(0,greet.GetLength(0))];
		}
		
		string[] require = { "I need","I'm looking for","can you hook me up with","help me out with",
							"I'm looking for","can I get","are you holdin'","I'll take","I'll have",
							"shut up and take my money for","my doctor says I need","is this where I can get","where can I find","I heard you can provide"};
		
		_speak = _speak + ", " + require[UnityEngine.Random.Range(0, require.GetLength(0))];
		_speak = _speak + " " + QuantityWord(q);
		
		string[] name = { "Weed","sweet Mary Jane","Reefer","Reggie","Ganja","Grass","Dank","Green","Haze",
						  "Good Stuff","Swag","Pot","Marijuana","Medicine","Medical Marijuana","Cannabis","Kush","Loco","Puff",
						  "Bud","Sticky Icky","Sweet Lucy","Astro Turf", "Broccoli", "Bo-Bo","Aunt Mary"};

		// The macOS player always gets the fixed word instead of a random pick.
		if(Application.platform == RuntimePlatform.OSXPlayer) {
			_speak += " cannabis";
		}
		else {
			_speak = _speak + " " + name[UnityEngine.Random.Range(0, name.GetLength(0))];
		}
		
		return _speak + ".";
	}
	
	/// <summary>
	/// Only listed values or ranges get a phrase: 4 gives an eighth, 7 a quarter, and 20 falls
	/// through to some.
	/// </summary>
	private string QuantityWord(int q)
	{
		if(q < 5) return "an eighth of";
		if(q == 7) return "a quarter of";
		if(q == 14) return "half an O of";
		if(q > 26 && q < 30) return "an ounce of";
		if(q > 50 && q < 60) return "two ounces of";
		if(q > 100 && q < 120) return "a quarter pounder of";
		if(q > 200 & q < 250) return "a halp pounder of";
		if(q > 400) return "a brick of";
		return "some";
	}
	
	#region "Transactions"
	
	/// <summary>
	/// NoSaleAnim is read after Rejection is incremented, so the animation choice sees the new
	/// count.
	/// </summary>
	public void NoSale()
	{
		Satisfaction = Singleton<Brain>.Instance.DecreaseSatisfaction(this);
		Rejection = 1;
		ai.Served(NoSaleAnim);
		Singleton<Manager>.Instance.Stats.Rejected = 1;
	}
	
	public void Sale()
	{
		Satisfaction = Singleton<Brain>.Instance.IncreaseSatisfaction(this);
		Loyalty = 1;
		ai.Served(SaleAnim);
		Singleton<Manager>.Instance.Stats.Served = 1;
	}
	
	/// <summary>
	/// Zeroes rejection and loyalty by adding their negatives, slows the agent to 2 and starts the
	/// delayed theft notice.
	/// </summary>
	public void Stolen()
	{
		Satisfaction = Singleton<Brain>.Instance.IncreaseSatisfaction(this);
		Rejection = -Rejection;
		Loyalty = -Loyalty;
		ai.nav.speed = 2;
		ai.Served();
		StartCoroutine("StealRoutine");
	}
	
	public void Scared()
	{
		ai.nav.speed = 2;
		ai.Served();
	}
	
	#region Routines
	
	/// <summary>
	/// After 3.5 s, the first three thefts counted in PlayerPrefs show an explaining dialog, and
	/// later thefts show two messages 2 s apart.
	/// </summary>
	private IEnumerator StealRoutine()
	{
		yield return new WaitForSeconds(3.5f);
		MasterAudio.PlaySound("alert");
		int noti = PlayerPrefs.GetInt("FirstSteal", 0);
		if(noti < 3)
		{
			Singleton<Manager>.Instance.UI.ShowDialog(gameObject, "You Didn't Get Paid!", "Frustrated customers are more likely to grab the stash and dash without paying. Improve your customer satisfaction and try to keep the rejections to a minimum or this will become a regular occurence.", "Yes");
			// The pre-increment saves the updated count.
			PlayerPrefs.SetInt("FirstSteal", ++noti);
		}
		else
		{			
			Singleton<Manager>.Instance.UI.ShowMessage(customersName.Split(new string[] {" "}, StringSplitOptions.None)[0] + " left without paying!");
			yield return new WaitForSeconds(2);
			Singleton<Manager>.Instance.UI.ShowMessage("Improve your customers' satisfaction!");
		}
	}
	
	#endregion
	
	#region Properties
	
	/// <summary>
	/// The int Range excludes its max, so M picks Happy1..Happy5 and others pick Happy1..Happy6.
	/// </summary>
	public string SaleAnim	
	{
		get
		{
			if(customersSex == "M")
			{
				return "Happy" + UnityEngine.Random.Range(1,6);
			}
				return "Happy" + UnityEngine.Random.Range(1,7);
		}
	}
	
	/// <summary>
	/// Gives a mild Sad0..Sad3 unless rejections are 5 or more and satisfaction is 30 or below, in
	/// which case it gives Sad4..Sad6.
	/// </summary>
	public string NoSaleAnim	
	{
		get
		{
			if(Rejection < 5 || Satisfaction > 30)
			{
				return "Sad" + UnityEngine.Random.Range(0,4);
			}
			else
			{
				return "Sad" + UnityEngine.Random.Range(4,7);
			}
		}
	}
	
	/// <summary>
	/// Range(1, 2) can only return 1, so this always yields Hello1.
	/// </summary>
	public string HelloAnim	
	{
		get
		{
				return "Hello" + UnityEngine.Random.Range(1,2);
		}
	}
	
	#endregion
	#region from parentController 
	
	/// <summary>
	/// Adds value * 60 to the AI's TimeRemaining; a value of 2 adds 120.
	/// </summary>
	public void Sample(int value) {
		 ai.TimeRemaining += value * 60;
	}
	#endregion
	
	#endregion
}
