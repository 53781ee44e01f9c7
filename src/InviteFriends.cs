using UnityEngine;

public class InviteFriends : MonoBehaviour {

	public void UpdateButton () {}
}
