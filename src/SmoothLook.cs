using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look At CS")]
public class SmoothLook : MonoBehaviour{
	
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
	public float minDistance = 10;
	public string property = string.Empty;
	
	Color color;
	float alpha = 1;
	Transform _myTransform;
	
	//Only lookAt if you set target !!
	
	void Awake (){
		_myTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Runs in LateUpdate so it follows the target's position after this frame's movement.
	/// </summary>
	void LateUpdate () {
		if(target){
			if (smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
				_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				/// Just lookat
				_myTransform.rotation  = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(target.position.x, target.position.y, target.position.z) - _myTransform.position).normalized);
				
				// The fade goes toward 0 inside minDistance and back toward 1 outside it.
				float distance = Vector3.Distance(target.position, _myTransform.position);
				
				if (distance < minDistance){
					alpha = Mathf.Lerp(alpha, 0,  Time.deltaTime * 2);
				}else{
					alpha = Mathf.Lerp(alpha, 1,  Time.deltaTime * 2);
				}
			}
			
			
		}
	}
}
