// Stand-in for the Unibill billing plug-in: the four cash packs, unpaid; only a test's SimulatePurchase completes a purchase.
using System;
using System.Linq;

namespace Unibill.Impl
{
	public enum BillingPlatform { GooglePlay, AmazonAppstore }
}

public enum UnibillState { SUCCESS }

public class PurchasableItem
{
	public string Id { get; }
	public string localizedPriceString { get; }
	internal readonly bool consumable;
	internal int purchases;

	internal PurchasableItem(string id, string price, bool consumable)
	{
		Id = id; localizedPriceString = price; this.consumable = consumable;
	}
}

public static class Unibiller
{
	static readonly PurchasableItem[] catalogue =
	{
		new PurchasableItem("weedshop.cash1", "$0.99", true),
		new PurchasableItem("weedshop.cash2", "$2.99", true),
		new PurchasableItem("weedshop.cash3", "$9.99", true),
		new PurchasableItem("weedshop.cash4", "$49.99", true),
	};

	static Unibiller() => UnityEngine.Engine.Restarted += () => { onBillerReady = null; onPurchaseComplete = null; };

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	/// <summary>Nothing is refunded here.</summary>
	public static event Action<PurchasableItem> onPurchaseRefunded { add { } remove { } }

	/// <summary>The store the build is configured for.</summary>
	public static Unibill.Impl.BillingPlatform BillingPlatform => Unibill.Impl.BillingPlatform.GooglePlay;
	public static PurchasableItem[] AllNonConsumablePurchasableItems => catalogue.Where(i => !i.consumable).ToArray();

	public static void Initialise() => onBillerReady?.Invoke(UnibillState.SUCCESS);
	public static PurchasableItem GetPurchasableItemById(string id) => catalogue.FirstOrDefault(i => i.Id == id);
	public static int GetPurchaseCount(PurchasableItem item) => item.purchases;

	/// <summary>Opens the store's payment, which nobody pays here: nothing completes.</summary>
	public static void initiatePurchase(string id) => Console.WriteLine("Unibill: purchase of " + id + " opens, unpaid");

	/// <summary>For tests only: a paid purchase of the item, counted and reported to onPurchaseComplete.</summary>
	public static void SimulatePurchase(string id)
	{
		var item = GetPurchasableItemById(id);
		item.purchases++;
		onPurchaseComplete?.Invoke(item);
	}
}
