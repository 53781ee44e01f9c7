/*
 * Sends a thief or robber from origin toward destination now and then, once the player's level
 * reaches startLevel. Update counts up to a random quiet time and calls Spawn. It then draws a new
 * interval and restarts the timer, whether or not anything spawned.
 */
using UnityEngine;

public class ThievesAndRobbers : MonoBehaviour {
	
	public GameObject[] thieves;
	public GameObject[] robbers;
	
	public Transform origin;
	public Transform destination;
	
	public int startLevel;
	
	//Randomize the time range
	public float quietTime;

	private GameObject activeAhole;
	private float timer;
	private float qt;
	
	void Awake(){
		
		// Each wait is drawn between quietTime and quietTime plus 120 seconds.
		qt = Random.Range(quietTime, quietTime+120);
		
	}
	
	void Update(){
		
		timer+=Time.deltaTime;
		
		if(timer > qt){
			
			Spawn();
			
			qt = Random.Range(quietTime, quietTime+120);
			timer = 0;
			
		}
		
	}
	
	
	void Spawn(){
		
		float i = Random.Range(0.0f,1.0f);
		
		// Only one at a time: a new one waits until the previous object has been destroyed.
		if(!activeAhole && dalreno.Singleton<Game>.Instance.XPLevel >= startLevel){
		
			// Seventy percent of rolls pick a thief; a robber also needs the saved Jacked value to
			// be below the current level, or nothing appears this round.
			if(i < 0.7f){
				activeAhole = Instantiate(thieves[Random.Range(0, thieves.GetLength(0))], origin.position, Quaternion.identity) as GameObject;
				activeAhole.GetComponent<CAI>().InitNPC(origin, destination);
			}else{
				//Check if can rob
				if(PlayerPrefs.GetInt("Jacked", 0) < dalreno.Singleton<Game>.Instance.XPLevel){
					activeAhole = Instantiate(robbers[Random.Range(0, robbers.GetLength(0))], origin.position, Quaternion.identity) as GameObject;
					activeAhole.GetComponent<CAI>().InitNPC(origin, destination);
				}
		
			}
			
		}
		
	}
	
}
