using UnityEngine;
using dalreno;

/// <summary>
/// Singleton that refreshes the visibility of all listed merchandise on Awake and whenever Activate
/// is called.
/// </summary>
public class MerchActivator : Singleton<MerchActivator> {
	
	public LiveMerch[] merchandise;
	
	void Awake() {
		Activate();
	}
	
	public void Activate () {
		foreach(LiveMerch m in merchandise)
		{
			m.Activate();
		}
	}
}
