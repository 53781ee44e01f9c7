/*
 * Hides the invite button when Manager has no active SocialManager; otherwise the button shows the
 * price per invite and the invites left.
 */
using UnityEngine;

/// <summary>
/// Invites friends through the SocialManager; hidden where there is none (iPhone).
/// </summary>
public class InviteFriends : MonoBehaviour {

	public dfButton button;

	void Start () {
		if (!Manager.Instance.Social || !Manager.Instance.Social.isActiveAndEnabled) gameObject.SetActive(false);
		else UpdateButton();
	}

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		MasterAudio.PlaySound("click");
		Manager.Instance.Social.Invite(this);
	}

	public void UpdateButton () {
		SocialManager social = Manager.Instance.Social;
		// For example, maxInvites 3 and price 5 show "Invite friends: $5 each, 3 left today"; zero
		// or fewer show the no-invites text.
		button.Text = social.maxInvites > 0 ? "Invite friends: $" + social.pricePerInvite + " each, " + social.maxInvites + " left today" : "No paid invites left today";
	}
}
