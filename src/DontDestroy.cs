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
            // Removes only this component, not its GameObject.
            Destroy(this);
		}
	}
}
