/*
 * Plays a random Bored1 to Bored5 trigger 2 s after enabling and then every 10 to 19 s, until
 * disabled.
 */
using UnityEngine;

public class JointBuddy : MonoBehaviour {
		
	private Animator anim; 
	
	void Awake ()
	{
		anim = gameObject.GetComponent<Animator>();
	}
	
	void OnEnable()
	{
		Invoke("RandomBored", 2f);
	}
	
	void OnDisable()
	{
		CancelInvoke("RandomBored");
	}
	
	public void RandomBored()
	{
		CancelInvoke("RandomBored");
		anim.SetTrigger("Bored" + Random.Range(1,6));
		Invoke("RandomBored", Random.Range(10,20));
	}
}
