/*
 * Feeds a NavMeshAgent's desired velocity into the Animator and moves the body with its rigidbody:
 * NavAnimSetup measures forward speed and signed turn angle each frame, and OnAnimatorMove hands
 * the resulting position back to the agent.
 */
using UnityEngine;

public class MovementController : MonoBehaviour {

	public float speedDampTime;
		
	private NavMeshAgent nav;
	private Animator anim; 
	public float deadZone = 1f;
	public float deadDistance = 0.5f; 
	public float speedUp = 2f; 
	
	void Awake ()
	{
		nav = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		nav.updateRotation = true;
		// The agent plans the path only, and position comes from the rigidbody velocity in
		// OnAnimatorMove, which hands it back to the agent.
		nav.updatePosition = false;
		// Converted once to radians to match FindAngle: 1 degree becomes about 0.0175.
		deadZone = deadZone * Mathf.Deg2Rad;
	}
	
	void Update ()
	{
		NavAnimSetup();
	}
	
	public void NavAnimSetup()
	{
		float speed = 0.0f;
		float angle = 0.0f;
		
		speed = Vector3.Project(nav.desiredVelocity,transform.forward).magnitude;
		angle = FindAngle(transform.forward, nav.desiredVelocity,transform.up);
		
		// Inside the dead zone the body snaps to face the path and the angle is zeroed.
		if(Mathf.Abs(angle) < deadZone) 
		{
			transform.LookAt(transform.position + nav.desiredVelocity);
			angle = 0.0f; 
		}
		
		float distance = Vector3.Distance( transform.position, nav.destination);
		
		// Near the destination speed is zeroed and agent rotation switched off so the body stops
		// turning.
		if (distance < deadDistance)
		{
			speed = 0;
			angle = 0;
			nav.updateRotation = false;
		}
		else
		{
			nav.updateRotation = true;
		}
		
		SetAnimator(speed,angle);
	}
	
	float FindAngle(Vector3 fromVector,Vector3 toVector, Vector3 upVector)
	{
		if(toVector == Vector3.zero)
		{
			return 0;
		}
		
		float angle = Vector3.Angle(fromVector, toVector);
		Vector3 normal = Vector3.Cross(fromVector, toVector);
		
		// The sign of the cross product against up gives the turn side: forward (0,0,1) toward
		// (1,0,0) with up (0,1,0) yields +90°, returned as about 1.571.
		angle *= Mathf.Sign(Vector3.Dot(normal, upVector ));
		angle *= Mathf.Deg2Rad;
		return angle;
	}
	
	public void SetAnimator ( float speed, float angle )
	{
		anim.SetFloat("Speed", speed, speedDampTime, Time.deltaTime );		
	}
	
	void OnAnimatorMove()
	{
		Vector3 position = transform.position;
		nav.nextPosition = position;
		// Speed comes from the animator's WalkSpeed parameter times speedUp.
		rigidbody.velocity = transform.forward * anim.GetFloat("WalkSpeed") * speedUp;
	}
}
