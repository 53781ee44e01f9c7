using UnityEngine;
using dalreno;

/// <summary>
/// Shows this merchandise object only while its Merch quantity is above zero.
/// </summary>
public class LiveMerch : MonoBehaviour {
	public Merch merch;
	
	public void Activate() {
		int total = merch.Quantity;
		if(total > 0)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
