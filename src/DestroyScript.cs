/*
 * Each DestroyNow read returns the old flag and then sets it, so the first read gives false and
 * later reads give true.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {
	
	bool destroyNow = false;
	
	public bool DestroyNow
	{
		get
		{
			bool oldVal = destroyNow;
			destroyNow = true;
			return oldVal;
		}
	}
}
