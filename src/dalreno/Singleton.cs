using UnityEngine;

//A Reusable singleton class that inherits from MonoBehaviour
namespace dalreno
{
	/// <summary>
	/// Finds the single scene instance of T, or creates a new GameObject holding one when none
	/// exists.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		protected static T instance;
		public static T Instance
		{
			get
			{
				if(instance == null)
				{
					//First time check to see if there is already an instance of the chosen type T loaded into scene
					T[] results = FindObjectsOfType(typeof(T)) as T[];
					
					//If there is
					if(results.Length != 0)
					{
						//If there is only one of these, which is how it should be, set instance to it
						if(results.Length == 1)
						{
							instance = results[0] as T;
							return instance;
						}
						//If there are more than one of them
						else
						{
							Debug.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
							
							//Attempt to destroy all of them
							foreach(T obj in results)
								Destroy(obj.gameObject);
						}
					}
					
					//If there haven't been any instances of T loaded, then create one and set instance to it
					GameObject go = new GameObject("*Manager: " + typeof(T).Name, typeof(T));
					instance = go.GetComponent<T>();
				}
				
				return instance;
			}
		}
	}
}
