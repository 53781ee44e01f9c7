/*
 * Persistent singleton that connects Unibiller in-app purchases and, on Android, a SponsorPay
 * offer wall to the game's cash. Awake subscribes the billing handlers and initialises Unibiller,
 * and Start schedules offer-wall setup two seconds later unless noSponsor is set. Purchases map
 * product ids to fixed cash amounts, refunds write -1 under the item id, and offer-wall rewards
 * apply once per transaction id.
 */
using UnityEngine;
using dalreno;

using SponsorPay;

public class BillingManager : Singleton<BillingManager>
{
	private SponsorPayPlugin	sponsorPayPlugin;
	public bool noSponsor = false;
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		Init();
		
		// Devices reporting API level 14 or 15 in the OS string get noSponsor, which blocks
		// offer-wall setup, refresh and launch.
		if (SystemInfo.operatingSystem.Contains("API-14") || SystemInfo.operatingSystem.Contains("API-15")) noSponsor = true;
	}
	
	void Start()
	{
		if(Application.platform == RuntimePlatform.Android && !noSponsor)
		{
			Invoke("InitSponsor", 2.0f);
		}

	}
	
	public void Init()
	{
		// The ready handler is attached before Initialise, so it is in place when initialisation
		// reports its state.
		Unibiller.onBillerReady += onInitialised;
		Unibiller.Initialise();
		
		Unibiller.onPurchaseComplete += onPurchased;
		Unibiller.onPurchaseRefunded += onRefunded;
	}
	
	public void InitSponsor()
	{
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sponsorPayPlugin.Start("YOUR_SPONSORPAY_APP_ID_1", SystemInfo.deviceUniqueIdentifier,"YOUR_SPONSORPAY_SECURITY_TOKEN_1");
		}
		else
		{
			sponsorPayPlugin.Start("YOUR_SPONSORPAY_APP_ID_2", SystemInfo.deviceUniqueIdentifier,"YOUR_SPONSORPAY_SECURITY_TOKEN_2");
		}
		
	    // Subscribing before RequestNewCoins lets the first coin delta reach SponsorpayReceived.
	    sponsorPayPlugin.OnDeltaOfCoinsReceived += SponsorpayReceived;
		sponsorPayPlugin.RequestNewCoins();
	}
	
	void OnApplicationPause(bool pause)
	{
		// Runs only on resume, and only once InitSponsor has assigned the plugin.
		if (!pause && sponsorPayPlugin != null && !noSponsor)
		{
			sponsorPayPlugin.RequestNewCoins();
		}
	}
	
	#region Central
	
	public void PurchaseItem( string id )
	{
		Unibiller.initiatePurchase(id);
	}
	
	//Sold
	void onInitialised( UnibillState result )
	{
		var err = result;
		if ( err == UnibillState.SUCCESS )
		{
			// check if we own the non-consumable products:
			var items = Unibiller.AllNonConsumablePurchasableItems;
			// On successful init, each non-consumable is replayed: owned items go through
			// onPurchased and unowned ones through onRefunded.
			foreach( var item in items )
			{
				if ( Unibiller.GetPurchaseCount( item ) > 0 )
				{
					onPurchased( item );
				}
				else
				{
					onRefunded( item );
				}
			}
		}
	}
	
	public string ItemPrice(string itemID)
	{
		PurchasableItem item = Unibiller.GetPurchasableItemById(itemID);
		if (item != null) return "ONLY "+item.localizedPriceString;
		else return string.Empty;
	}

	void onPurchased( PurchasableItem item )
	{
		MasterAudio.PlaySound("sell");
		switch(item.Id)
		{
			case "weedshop.cash1":
			Game.Instance.Cash = 1500;
			Manager.Instance.UI.ShowMessage("Thank You for purchasing 1500 Cash Money!");	
			break;
			
			case "weedshop.cash2":
			Game.Instance.Cash = 5000;
			Manager.Instance.UI.ShowMessage("Thank You for purchasing 5000 Cash Money!");	
			break;
			
			case "weedshop.cash3":
			Game.Instance.Cash = 30000;
			Manager.Instance.UI.ShowMessage("Thank You for purchasing 30,000 Cash Money!");	
			break;
			
			case "weedshop.cash4":
			Game.Instance.Cash = 200000;
			Manager.Instance.UI.ShowMessage("Thank You for purchasing 200,000 Cash Money!");	
			break;
		}
		
	}

	void onRefunded( PurchasableItem item )
	{
		PlayerPrefs.SetInt(item.Id, -1);
	}
	
	#endregion
	
	#region Sponsor

	public void ShowSponsorWall()
	{
		if(!noSponsor)
			sponsorPayPlugin.LaunchOfferWall();
	}

	public void SponsorpayReceived(double deltaOfCoins, string lastTransactionId)
	{
		// The last transaction id is kept under SPID, so a repeated callback with the same id is
		// ignored; the id is stored even when the delta is zero or negative.
		if(PlayerPrefs.GetString("SPID", string.Empty) != lastTransactionId)
		{
			MasterAudio.PlaySound("sell");
			PlayerPrefs.SetString("SPID", lastTransactionId);
			if(deltaOfCoins > 0)
			{
				// The cast truncates, so a delta of 250.7 gives 250.
				Game.Instance.Cash = (int)deltaOfCoins;
				Manager.Instance.UI.ShowMessage("You've received "+(int)deltaOfCoins+" Cash Money from Sponsorpay!");
			}
		}
	}
	
	#endregion
}
