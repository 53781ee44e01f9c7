using UnityEngine;

/// <summary>
/// Shop entrance trigger: NPCs enter the shop, and CNPCs enter after an active guard aims at those
/// not yet jacked.
/// </summary>
public class EnterTrigger : MonoBehaviour
{
	
	public SecurityGuard security;
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "NPC") {
			other.gameObject.GetComponent<AI>().EnterShop();
		}
		else if(other.tag == "CNPC") {
			CAI cnpc = other.GetComponent<CAI>();
			
			if(!cnpc.jacked && security.gameObject.activeSelf)
			{
				security.Aim(cnpc);
			}
			cnpc.Enter();
		}
	}
}
