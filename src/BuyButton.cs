using UnityEngine;

/// <summary>
/// Buys the previewed item; a null item (level too low) can't be bought.
/// </summary>
public class BuyButton : MonoBehaviour {

	private int price;
	private System.Action add;

	public void InitSeed (Seed seed, Preview preview) {
		Set(seed, seed ? seed.wPrice : 0, () => {
			Inventory.Instance.seedI.AddSeed(seed);
			preview.InitInfo(seed);
		});
	}

	/// <summary>
	/// Jars raise the capacity; a supply counts for Supply missions.
	/// </summary>
	public void InitSupply (Supply supply, Preview preview) {
		Set(supply, supply ? supply.sPrice : 0, () => {
			Inventory.Instance.supplyI.AddSupply(supply);
			if (supply.improveCapacity > 0) Game.Instance.UpdateCapacity(true);
			Manager.Instance.MC.SetProgress(Mission.Type.Supply, 1, supply.sName.Replace(" ", string.Empty));
			preview.InitInfo(supply);
		});
	}

	/// <summary>
	/// Merch shows its live object and takes effect at once; it counts for Merch missions.
	/// </summary>
	public void InitMerch (Merch merch, Preview preview) {
		Set(merch, merch ? merch.mPrice : 0, () => {
			Inventory.Instance.merchI.AddMerch(merch);
			MerchActivator.Instance.Activate();
			Brain.Instance.UpdateBrain();
			Manager.Instance.MC.SetProgress(Mission.Type.Merch, 1, merch.mName.Replace(" ", string.Empty));
			preview.InitInfo(merch);
		});
	}

	void Set (Object item, int cost, System.Action onBuy) {
		price = cost;
		add = item ? onBuy : null;
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		if (add != null && Game.Instance.SpendCash(price)) {
			MasterAudio.PlaySound("buy");
			add();
		}
	}
}
