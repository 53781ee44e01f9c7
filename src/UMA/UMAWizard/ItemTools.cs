/*
 * Logs the object's name with its new tag, then assigns the tag, which Unity requires to be
 * defined in the project.
 */
using UnityEngine;
using UnityEngine.AI;
using UMA.UMAWizard.Items;

namespace UMA.UMAWizard
{
	public class ItemTools : MonoBehaviour
	{

		public static void TagGameObject(GameObject obj,string tag)
		{
			Debug.Log (obj.name + "->" + tag);
			obj.tag = tag;
		}
	}
}
