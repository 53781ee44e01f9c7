// Job 11: shoplifters and robbers from their start level, the security camera, the safe and the guard.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CrimeTests : GameTest
{
	/// <summary>Makes the next criminal a shoplifter or a robber and waits through the quiet time until it comes.</summary>
	static CAI Comes(bool shoplifter)
	{
		var tr = Object.FindObjectOfType<ThievesAndRobbers>();
		// Copying one field over the other leaves both naming the same kind of criminal, so
		// whichever the game draws next is the kind asked for.
		if (shoplifter) tr.robbers = tr.thieves; else tr.thieves = tr.robbers;
		// Polls one second at a time for at most 260 s; if no CAI has come by then, the method
		// returns null.
		for (int i = 0; i < 260 && !Object.FindObjectOfType<CAI>(); i++) Do("wait 1");
		return Object.FindObjectOfType<CAI>();
	}

	[Fact]
	public void ShoplifterStealsUntilThePlayerComesCloseAndTheCameraWarns()
	{
		Returning(("Level", 3), ("Merch_SecurityCamera", 1), ("Weed", 5));
		float start = Time.time;
		var thief = Comes(true);
		// At level 3 the criminal takes more than 115 s of game time to appear.
		Assert.True(Time.time - start > 115);
		var seen = Do("wait 6", "look");
		Assert.Contains("Warning! A known shoplifter has entered your store!", seen);
		Assert.Contains("ThiefAlert: sprite thief", seen);
		int weed = Game.Instance.Weed;
		Do("wait 3");
		// Three seconds of stealing cost at least 2 g while the player looks elsewhere.
		Assert.True(Game.Instance.Weed <= weed - 2);

		seen = Do("click NavRegister", "wait 6", "look");
		weed = Game.Instance.Weed;
		Assert.Contains("DialogTitle: Shoplifters In Da House!", seen);
		// The dialog names exactly what was lost: with 5 g at the start and, say, 2 g left, it
		// must read 3g.
		Assert.Equal(5 - weed, int.Parse(Regex.Match(seen, @"with (\d+)g of weed").Groups[1].Value));
		Assert.DoesNotContain("ThiefAlert", seen);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstSL"));
		Do("click DialogYes", "wait 15");
		Assert.Equal(weed, Game.Instance.Weed);
		// Unity's == null turns true once an object is destroyed, so the thief is gone after the
		// dialog.
		Assert.True(thief == null);
	}

	[Fact]
	public void RobberScaresTheCustomersTakes70PercentAndComesOncePerLevel()
	{
		Returning(("Level", 3), ("Cash", 1000));
		// A short base wait brings customers in quickly, so someone is inside when the robber
		// arrives.
		Brain.Instance.baseWaitTime = 10;
		while (!Object.FindObjectsOfType<AI>().Any(a => a.instore)) Do("wait 1");
		var inside = Object.FindObjectsOfType<AI>().Where(a => a.instore).ToList();
		var robber = Comes(false);

		var seen = Do("wait 7", "look");
		Assert.DoesNotContain("SideNav", seen);
		Assert.All(inside, a => Assert.True(a.left));
		seen = Do("wait 5", "look");
		Assert.Contains("SideNav", seen);
		// The robber takes 70% of 1000, which is 700, leaving 300.
		Assert.Contains("Money: 300", seen);
		Assert.Contains("You've just lost $700", seen);
		// Jacked holds the level of the last robbery: 3 here, 4 in the next test.
		Assert.Equal(3, PlayerPrefs.GetInt("Jacked"));

		Do("click DialogYes", "wait 15");
		Assert.True(robber == null);
		// Another 250 s with no CAI at all shows that no second criminal comes at this level.
		Do("wait 250");
		Assert.True(!Object.FindObjectOfType<CAI>());
	}

	[Fact]
	public void RobberTakesLessWithASafeOrTheJarsWithoutCash()
	{
		Returning(("Level", 3), ("Cash", 1000), ("Merch_Safe", 1));
		Comes(false);
		var seen = Do("wait 12", "look");
		Assert.Contains("That safe just paid for itself!", seen);
		// With a safe the loss is smaller, between 200 and 499 of the 1000.
		Assert.InRange(Game.Instance.Cash, 501, 800);

		// A second start at level 4 with only 300 cash, so the robber goes for the weed jars
		// instead.
		Returning(("Level", 4), ("Cash", 300), ("Supply_WeedJar", 1), ("Weed", 150));
		Assert.Contains("Stock: 150/150", Do("look"));
		Comes(false);
		seen = Do("wait 12", "look");
		Assert.Contains("the perp just took all your weed jars!", seen);
		// Without the jar, capacity falls back to 100 and only 20 of the 150 g stay.
		Assert.Contains("Stock: 20/100", seen);
		Assert.Equal(0, PlayerPrefs.GetInt("Supply_WeedJar"));
		Assert.Equal(4, PlayerPrefs.GetInt("Jacked"));
	}

	[Fact]
	public void GuardStopsTheRobber()
	{
		Returning(("Level", 3), ("Cash", 1000), ("Merch_SecurityGuard", 1));
		var robber = Comes(false);
		var seen = Do("wait 9", "look");
		Assert.True(GameObject.Find("SecurityGuard").GetComponent<Animator>().GetBool("Aim"));
		Assert.Contains("Your security guard has just repelled a robbery!", seen);
		Do("wait 15");
		Assert.DoesNotContain("Dialog", Do("look"));
		Assert.Equal(1000, Game.Instance.Cash);
		Assert.True(robber == null);
	}
}
