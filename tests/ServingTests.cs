// Jobs 2-5, 17 and 19: the opening, customers, serving, Joint Buddy, dialogs and messages, the side bar.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServingTests : GameTest
{
	/// <summary>
	/// Polls one game second per step for up to seconds steps, then asserts done, which runs it
	/// once more.
	/// </summary>
	static void Until(Func<bool> done, int seconds = 300)
	{
		for (int i = 0; i < seconds && !done(); i++) Do("wait 1");
		Assert.True(done());
	}

	/// <summary>Waits for a customer standing in line at the counter, not yet served.</summary>
	static Personality AtCounter()
	{
		AI ai = null;
		// ai is set inside the condition, and only when the line is not empty, so after Until it
		// holds the customer that matched.
		Until(() => LineManager.Instance.npcList.Count > 0 && (ai = LineManager.Instance.npcList[0].GetComponent<AI>()).state == AI.State.Inline && !ai.served);
		return ai.GetComponent<Personality>();
	}

	static void CameraAt(string spot) =>
		Assert.True(Vector3.Distance(Camera.main.transform.position, GameObject.Find(spot).transform.position) < 0.01f, spot);

	static Game G => Game.Instance;

	[Fact]
	public void FirstStartFliesInToursOnceThenCustomersCome()
	{
		Assert.Contains("HD: button HD", Do("look"));
		Do("click HD", "wait 3");
		// Three seconds after HD the camera is still outside, beyond z -10, flying in.
		Assert.True(Camera.main.transform.position.z < -10);
		var seen = Do("wait 7", "look");
		Assert.Contains("TutorialTitle: Welcome!", seen);
		// Ten seconds in, the tutorial is up, the door stands open at 170 and the camera has
		// reached Indoor.
		Assert.Equal(170, GameObject.Find("Door").transform.eulerAngles.y, 1);
		CameraAt("Indoor");
		seen = Do("wait 40", "look");
		Assert.Contains("Stock: 50/100", seen);
		Assert.DoesNotContain("Tutorial", seen);
		Do("wait 5");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<AI>());
		Do("quit");
		var prefs = File.ReadAllText(prefsFile);
		// Quit saves HD as Quality 2 and First as 0, which is why the next Start skips the
		// tutorial.
		Assert.Contains("Quality\t2", prefs);
		Assert.Contains("First\t0", prefs);
		Start();
		seen = Do("wait 8", "look");
		Assert.Contains("Stock:", seen);
		Assert.DoesNotContain("Tutorial", seen);
	}

	[Fact]
	public void CustomersLineUpWaitAndComeBack()
	{
		Returning();
		CameraAt("Indoor");
		bool counted = false, back = false;
		AI gone = null;
		var waited = new System.Collections.Generic.HashSet<AI>();
		Until(() =>
		{
			var inside = UnityEngine.Object.FindObjectsOfType<AI>().Where(a => a.instore && !a.left).ToArray();
			// Counting waits for a moment when one customer is at the front of the line and
			// another stands on its wait area.
			if (inside.Any(a => a.state == AI.State.Inline && a.transform.position == LineManager.Instance.frontOfLine.position)
				&& inside.Any(a => a.waitArea && a.transform.position == a.waitArea.transform.position))
			{
				Assert.Contains("NavRegister: button " + inside.Length + " ", Do("look"));
				counted = true;
			}
			// gone converts to false while unset or destroyed; back is set the first time it is
			// active again, and it must not count as entered.
			if (gone && gone.gameObject.activeSelf && !back)
			{
				Assert.False(gone.hasEntered);
				back = true;
			}
			waited.UnionWith(inside.Where(a => a.waitArea));
			// One that waited in a wait area is put away at the far end, its area given up.
			if (!gone && (gone = waited.FirstOrDefault(a => !a.gameObject.activeSelf)))
				Assert.True(Mathf.Abs(gone.transform.position.x) > 13 && !gone.waitArea);
			return counted && back;
		}, 600);
	}

	[Fact]
	public void TapShowsTheCustomerSellAndRejectServe()
	{
		Returning();
		var p = AtCounter();
		var seen = Do("tap " + p.gameObject.name, "look");
		Assert.Contains("CustomerName: " + p.customersName, seen);
		Assert.Matches("Dialogue: " + p.customersName.Split(' ')[0] + ": .+ (an eighth of|some) ", seen);
		Assert.Contains("Loyalty: Just Browsing", seen);
		Assert.Contains("Satisfaction: " + p.Satisfaction + "%", seen);
		Assert.Matches("TimeLeft: (1:00|0:5)", seen);
		// Read before the sale, because selling changes the customer's satisfaction and loyalty.
		int q = Brain.Instance.WeedQuantity(p), price = Brain.Instance.WeedPrice(p), s = p.Satisfaction;
		seen = Do("click Sell", "look");
		// From the start of 50 g, 300 cash and 0 XP, one sale takes q grams, pays price and gives
		// 1 XP.
		Assert.Equal((50 - q, 300 + price, 1), (G.Weed, G.Cash, G.XP));
		Assert.Equal((s + 10, 1, true), (p.Satisfaction, p.Loyalty, p.ai.left));
		Assert.Contains("Message: +1Rep", seen);
		Assert.DoesNotContain("CustomerName", seen);
		Assert.DoesNotContain("+1Rep", Do("wait 4", "look"));
		p = AtCounter();
		(s, q) = (p.Satisfaction, p.Rejection);
		Do("tap " + p.gameObject.name, "click Reject");
		// Rejecting costs 10 satisfaction, floored at 0 (5 becomes 0), and adds one rejection.
		Assert.Equal((Math.Max(s - 10, 0), q + 1, true), (p.Satisfaction, p.Rejection, p.ai.left));
		Assert.Contains("Open For Business: Serve 3 customers. (1/3)", Do("click NavPc", "wait 2", "look"));
	}

	[Fact]
	public void ShortStockGivesASampleOnlyWithCashAndTimeRunsOut()
	{
		Returning(("Weed", 1), ("Cash", 9), ("Merch_FreeSamples", 1));
		var p = AtCounter();
		var tap = "tap " + p.gameObject.name;
		// With 1 g and 9 cash, neither a sale nor a sample is possible.
		Assert.Contains("Sell: button Sell (btn_sell), disabled", Do(tap, "look"));
		G.Cash = 291;
		Assert.Contains("Sell: button Sell (btn_freesmpl)\n", Do(tap, "look"));
		float left = p.ai.TimeRemaining;
		Do("click Sell");
		// The sample costs 1 cash and no weed, and does not count as served.
		Assert.Equal((290, 1, false), (G.Cash, G.Weed, p.ai.served));
		Assert.True(p.ai.TimeRemaining > left + 59);
		// Unserved, the customer leaves within 130 s and counts one rejection.
		Until(() => p.ai.left, 130);
		Assert.Equal(1, p.Rejection);
		G.Weed = 49;
		p = AtCounter();
		int price = Brain.Instance.WeedPrice(p);
		Assert.Contains("Sell: button Sell (btn_sell)\n", Do("tap " + p.gameObject.name, "look"));
		Do("click Sell");
		Assert.Equal(290 + price, G.Cash);
	}

	[Fact]
	public void JointBuddySellsWhileStockLasts()
	{
		Returning(("Merch_JointBuddy", 1), ("Weed", 0));
		var p = AtCounter();
		// With no stock, Joint Buddy leaves the customer unserved.
		Do("wait 5");
		Assert.False(p.ai.served);
		G.Weed = 50;
		// Read once stock arrives, before Joint Buddy serves within 20 s.
		int q = Brain.Instance.WeedQuantity(p), price = Brain.Instance.WeedPrice(p);
		Until(() => p.ai.served, 20);
		Assert.Equal((50 - q, 300 + price), (G.Weed, G.Cash));
	}

	[Fact]
	public void DialogsSendTheirActionAndClose()
	{
		// Sets NPCS_ to 0 and NPCR_ to 6 for ids 1 to 4, and puts a pot in Place1.
		Returning(Enumerable.Range(1, 4).SelectMany(i => new[] { ("NPCS_" + i, 0), ("NPCR_" + i, 6) }).Append(("Place1", 1)).ToArray());
		var p = AtCounter();
		int q = Brain.Instance.WeedQuantity(p);
		Do("tap " + p.gameObject.name, "click Sell");
		// Such a customer takes the weed without paying, and no rejection is added.
		Assert.Equal((50 - q, 300, 0), (G.Weed, G.Cash, p.Rejection));
		var seen = Do("wait 4", "look");
		Assert.Contains("DialogTitle: You Didn't Get Paid!", seen);
		Assert.Contains("DialogYes: button OK", seen);
		Assert.DoesNotContain("DialogNo", seen);
		Assert.DoesNotContain("DialogTitle", Do("click DialogYes", "look"));
		var pot = GameObject.Find("Place1").GetComponentInChildren<PotScript>().gameObject;
		// Opens a dialog aimed at the pot, with GoSupplies as the Yes action; Yes must open the
		// supply shop and close the dialog.
		Manager.Instance.UI.ShowDialog(pot, "More Weed Jars Needed!", "Wanna get some Weed Jars now?", "GoSupplies", "No");
		seen = Do("look");
		Assert.Contains("DialogYes: button Yes", seen);
		Assert.Contains("DialogNo: button No", seen);
		seen = Do("click DialogYes", "look");
		Assert.Contains("SupplyShop", seen);
		Assert.DoesNotContain("DialogTitle", seen);
	}

	[Fact]
	public void SideBarShowsTheGameAndNavigates()
	{
		Returning(("Cash", 1234), ("XP", 40));
		var seen = Do("look");
		foreach (var s in new[] { "Stock: 50/100", "Money: 1234", "Level: 1", "XP: 40/80", "Cup: sprite cup, fill 0.50", "NavPc: button 4 (nav_pc)" })
			Assert.Contains(s, seen);
		Do("click NavWeed", "wait 2");
		CameraAt("WeedCam");
		Do("click NavRegister", "wait 2");
		CameraAt("CustomerCam");
		Assert.Contains("MailPage", Do("click NavPc", "wait 2", "look"));
		CameraAt("PCPosition");
	}
}
