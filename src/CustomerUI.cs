using UnityEngine;

/// <summary>
/// The customer at the counter: who, what they ask for, loyalty, satisfaction and time left.
/// </summary>
public class CustomerUI : MonoBehaviour {

	public dfLabel customerName;
	public dfLabel dialogue;
	public dfLabel loyalty;
	public dfLabel satisfaction;
	public dfLabel time;
	public SellButton sell;
	public RejectButton reject;
	public NPCCam npcCam;

	private Personality person;

	public void Show (Personality p) {
		person = p;
		customerName.Text = p.customersName;
		dialogue.Text = p.Dialogue();
		loyalty.Text = p.LoyaltyWord;
		UpdateSatisfaction();
		sell.Init(p);
		reject.Init(p);
		npcCam.AttachTo(p.gameObject);
		Update();
	}

	/// <summary>
	/// Counts the time down; a customer whose time ran out has been served a refusal, so the
	/// screen closes.
	/// </summary>
	void Update () {
		time.Text = WeedStatus.Clock(person.ai.TimeRemaining);
		if (person.ai.served) Manager.Instance.UI.HideCustomerUI();
	}

	public void Hide () {
		npcCam.camera.enabled = false;
		gameObject.SetActive(false);
	}

	public void UpdateSatisfaction () {
		satisfaction.Text = person.Satisfaction + "%";
	}
}
