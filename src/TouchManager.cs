/*
 * While touch is enabled, raycasts from the main camera at the first touch's start and sends
 * YoClick to any hit object not tagged Static.
 */
using UnityEngine;
using dalreno;

public class TouchManager : Singleton<TouchManager> {
	
	#region Fields
	
	public bool touchEnabled;
	#endregion
	public bool Touch
	{
		get{return touchEnabled;}
		set {touchEnabled = value;}
	}
	void Update () {
		
		if(Input.touchCount > 0 && touchEnabled)
		{
			Touch touch = Input.touches[0];
			if(touch.phase == TouchPhase.Began)
				HandleTouch(touch.position);
		}
	}
	
	void HandleTouch( Vector3 pos )
	{
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			GameObject target = hit.transform.gameObject;
			if(target.tag != "Static")
				target.SendMessage("YoClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
