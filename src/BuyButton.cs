using UnityEngine;

public class BuyButton : MonoBehaviour {

	public void InitSeed (Seed seed, Preview preview) {}
	public void InitSupply (Supply supply, Preview preview) {}
	public void InitMerch (Merch merch, Preview preview) {}
}
