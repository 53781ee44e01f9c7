/*
 * Runs the first-run guided tour. StartTutorial blocks touch input, shows the panel and starts the
 * TR coroutine, which moves the camera through four checkpoints with a caption at each. A run
 * lasts about 33.5 seconds: 5 for the intro, 7 per stop and a final half second. Start must have
 * cached the camera before StartTutorial runs.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
	
	public TutorialUI tut;
	/// <summary>
	/// Needs at least four entries, one per stop in order.
	/// </summary>
	public Transform[] cp; 
	private CamNav cam;
	
	private float textTime = 5;
	private float waitTime = 2;
	private float travelTime = 3;
	
	void Start(){
		
		cam = dalreno.Singleton<Manager>.Instance.Cam;
		
	}
	
	public void StartTutorial(){
		
		dalreno.Singleton<TouchManager>.Instance.Touch = false;
		
		tut.gameObject.SetActive(true);
		tut.Show();
		
		StartCoroutine("TR");
		
	}
	
	IEnumerator TR(){
		
		//Intro 
		yield return new WaitForSeconds(textTime);
		
		tut.Hide();
		
		cam.GoTo(cp[0], travelTime);
		
		// Waiting 2 seconds on a 3-second move shows the caption one second before the camera
		// arrives.
		yield return new WaitForSeconds(waitTime);
		
		tut.SetText("The Grow Area", "This is where you plant, grow and harvest your herbal medicine. Just place some pots, plant some seeds, add water and watch the magic happen!");
		tut.Show();
		
		yield return new WaitForSeconds(textTime);
		tut.Hide();
		
		cam.GoTo(cp[1], travelTime);
		
		yield return new WaitForSeconds(waitTime);
		
		tut.SetText("The Online Shop", "Here you can order new seeds, growing supplies, promotional merchandise or even some instant cash! Be sure to check your email regularly for new tasks and rewards.");
		tut.Show();
		
		yield return new WaitForSeconds(textTime);
		tut.Hide();
		
		cam.GoTo(cp[2], travelTime);
		
		yield return new WaitForSeconds(waitTime);
		
		tut.SetText("The Front Shop", "Sell your harvest and grow your customer base. Keep your customers happy and it will lead to larger purchases, higher prices and an increase in popularity.");
		tut.Show();
		
		yield return new WaitForSeconds(textTime);
		tut.Hide();
		
		cam.GoTo(cp[3], travelTime);
		
		yield return new WaitForSeconds(waitTime);
		
		tut.SetText("Good Luck!", "That was it! Now you're ready to start growing weed and your business. You can roam around the shop or use the navigation icons to get around more quickly.");
		tut.Show();
		
		yield return new WaitForSeconds(textTime);
		tut.Hide();
		
		yield return new WaitForSeconds(0.5f);
		
		// Setting First to 0 marks the tour as done; the regular controls then appear and the
		// first customer is spawned.
		tut.gameObject.SetActive(false);
		
		//Done
		PlayerPrefs.SetInt("First", 0);
		
		cam.EnableStuff();
		
		dalreno.Singleton<Manager>.Instance.UI.ShowControls();
		
		dalreno.Singleton<Manager>.Instance.Spawn.SpawnNPC();
		
	}
	
}
