/*
 * Opens the game scene. With quality 2 the camera starts outside and, after one second, flies
 * indoors over four seconds while the door opens partway through; otherwise it snaps straight
 * inside. Either way, EnableGame hides the outer buildings and then starts the tutorial on a first
 * run, or enables the controls and customer spawning.
 */
using UnityEngine;
using dalreno;

public class StartManager : MonoBehaviour {
	public Transform outdoorPosition;
	public Transform indoorPosition;
	public GameObject buildings;
	
	private CamNav cam;
	private bool firstRun;

	void Start()
	{
		cam = Singleton<Manager>.Instance.Cam;

		if(Singleton<Manager>.Instance.Quality.CurrentQuality == 2) {
			cam.GoTo(outdoorPosition, .001f, Nothing);
			Invoke("FlyIn", 1);
		}
		else
		{
			cam.GoTo(indoorPosition, .001f, EnableGame);
		}
	}

	void FlyIn()
	{
		cam.EnableControllers(false);
		cam.GoTo(indoorPosition, 4, EnableGame);
        LeanTween.delayedCall(1.5f, Singleton<LineManager>.Instance.OpenDoor);
	}
	
	void EnableGame () {
		buildings.SetActive(false);

        if (PlayerPrefs.GetInt("First", 1) == 1)
        {
            FindObjectOfType<Tutorial>().StartTutorial();
        }

        else
        {
            cam.EnableStuff();
            Singleton<Manager>.Instance.UI.ShowControls();
            Singleton<Manager>.Instance.Spawn.SpawnNPC();
        }
	}

	/// <summary>
	/// An empty callback for GoTo when nothing follows the move.
	/// </summary>
	void Nothing()
	{ }
}
