/*
 * Exit trigger that deactivates shoppers who have entered and props flagged for destruction, and
 * destroys hijacked CNPCs one second later.
 */
using UnityEngine;

public class DestroyTrigger : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		// && binds tighter than ||, so each tag is checked only with its own component's flag.
		if(other.tag == "NPC" && other.gameObject.GetComponent<AI>().hasEntered || other.tag == "Prop" && other.gameObject.GetComponent<DestroyScript>().DestroyNow)
		{
			other.gameObject.SendMessage("ResetNpc", SendMessageOptions.DontRequireReceiver);
			other.gameObject.SetActive(false);
		}
		else if(other.tag == "CNPC" && other.gameObject.GetComponent<CAI>().jacked)
		{
			DestroyObject(other.gameObject, 1);
		}
	}
}
