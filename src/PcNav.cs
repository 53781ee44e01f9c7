using UnityEngine;
using System.Linq;

/// <summary>
/// The PC's screen: pages 0 mail, 1 seeds, 2 supplies, 3 merch, 4 cash, one tab each.
/// </summary>
public class PcNav : MonoBehaviour {

	public GameObject[] pages;
	public dfControl[] tabs;
	public dfLabel mail;
	public dfButton[] cashPacks;
	public dfButton offerWall;

	/// <summary>
	/// Tab i opens page i; cash pack i buys "weedshop.cash" + (i + 1).
	/// </summary>
	void Awake () {
		for (int i = 0; i < tabs.Length; i++) {
			int page = i;
			tabs[i].Click += (c, e) => { MasterAudio.PlaySound("click"); Manager.Instance.UI.PCPage(page); };
		}
		for (int i = 0; i < cashPacks.Length; i++) {
			string id = "weedshop.cash" + (i + 1);
			cashPacks[i].Click += (c, e) => BillingManager.Instance.PurchaseItem(id);
		}
		offerWall.Click += (c, e) => BillingManager.Instance.ShowSponsorWall();
	}

	public void Enable (int page) {
		gameObject.SetActive(true);
		SetCurrentPage(page);
	}

	public void Disable () {
		gameObject.SetActive(false);
	}

	public void SetCurrentPage (int page) {
		for (int i = 0; i < pages.Length; i++) pages[i].SetActive(i == page);
		if (page == 0) {
			var missions = Manager.Instance.MC.Missions;
			mail.Text = missions.Count == 0 ? "No new mail" : string.Join("\n", missions.Select(m => m.title + ": " + m.Description + " (" + m.Progress + "/" + m.Requirement + ")"));
		}
		if (page == 4) {
			for (int i = 0; i < cashPacks.Length; i++) cashPacks[i].Text = BillingManager.Instance.ItemPrice("weedshop.cash" + (i + 1));
			// The offer wall is only started on Android.
			offerWall.gameObject.SetActive(Application.platform == RuntimePlatform.Android && !BillingManager.Instance.noSponsor);
		}
	}
}
