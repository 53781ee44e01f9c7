using UnityEngine;

public class DontDestroy : MonoBehaviour {
	/// <summary>
	/// Static, so it holds across scene loads and the first instance wins.
	/// </summary>
	public static bool created = false;

	void Awake()
	{
		if(!created)
		{
			DontDestroyOnLoad(this);
			created = true;
		}
		else
		{
            // A second copy goes with its GameObject.
            Destroy(gameObject);
		}
	}
}
