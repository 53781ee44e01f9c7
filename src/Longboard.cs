/*
 * Moves a skateboard forward while a Push coroutine restores full speed every pushTime as long as
 * skate is on; speed decays by 1 per second and velocity eases toward it.
 */
using UnityEngine;
using System.Collections;

public class Longboard : MonoBehaviour {
	public bool skate;
	public float speed;
	public float pushTime;
	public Transform[] wheels; 
	public Animator skater;
	
	private float velocity;
	private int wheelCount; 
	
	void Awake () 
	{
		wheelCount = wheels.GetLength(0);
	}
	
	void Start () 
	{
		StartCoroutine("Push");
	}
	
	void Update()
	{
		
		velocity = Mathf.Lerp(velocity, speed, Time.deltaTime);
		
		speed -= Time.deltaTime;
		if (speed < 0)
		{
			speed = 0;
		}
		
		transform.Translate(Vector3.forward* Time.deltaTime * velocity, Space.Self);
		
		for (int i = 0;  i < wheelCount; i++) 
		{
			// The first two wheels spin about the opposite axis to the rest.
			if (i < 2)
			{
				wheels[i].Rotate(Vector3.right * Time.deltaTime * velocity * 50, Space.Self);
			}
			else
			{
				wheels[i].Rotate(Vector3.left * Time.deltaTime * velocity * 50, Space.Self);
			}
		}
	}
	
	IEnumerator Push()
	{
		// The inspector speed becomes the push peak; if skate is false at Start the board never
		// moves.
		float maxSpeed = speed;
		speed = 0;
		while(skate)
		{
			speed = maxSpeed;
			skater.SetTrigger("KickPush");
			yield return new WaitForSeconds(pushTime);
		}
	}
}
