/*
 * Applies and saves the graphics choice. A value of 2 turns on the HD object and quality level 2;
 * any other value, including the unset -1 read at Start, turns on SD, sets level 0 and saves 0.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour {
	public GameObject HD;
	public GameObject SD;

	void Start()
	{
			SetQuality(CurrentQuality);
	}

	public void SetQuality(int q)
	{
		if(q == 2)
		{
			HD.SetActive(true);
			SD.SetActive(false);
			QualitySettings.SetQualityLevel(2);
            PlayerPrefs.SetInt("Quality", 2);
		}
		else
		{
			HD.SetActive(false);
			SD.SetActive(true);
			QualitySettings.SetQualityLevel(0);
            PlayerPrefs.SetInt("Quality", 0);
		}
	}
	
	public int CurrentQuality
	{
		get
		{
			return PlayerPrefs.GetInt("Quality", -1);
		}
	}
}
