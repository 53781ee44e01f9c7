/*
 * Flushes PlayerPrefs to disk when the app pauses, the component is disabled, the app quits, or
 * Escape is held.
 */
using UnityEngine;

public class AutoSaveLoad : MonoBehaviour
{
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			PlayerPrefs.Save();
		}
	}
	
	void OnDisable()
	{
		PlayerPrefs.Save();
	}
	
	void OnApplicationQuit()
	{
		//clean up before this application quits
		PlayerPrefs.Save();
	}
	
	void Update()
	{
        if (Input.GetKey("escape"))
        {
			PlayerPrefs.Save();
        }
	}
}
