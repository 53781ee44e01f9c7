// The PC: shop (job 7), missions and levels (8), money piles (10), stats (12).
using System;
using UnityEngine;
using Xunit;

public class PcTests : GameTest
{
	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void ShopListsPreviewsAndBuys()
	{
		Returning();
		var seeds = Do("click NavPc", "wait 2", "click Seeds", "look");
		Assert.Contains("Purple Haze: button Purple Haze", seeds);
		var seed = Do("click Northern Lights", "click Buy", "look");
		Assert.Contains("Title: Northern Lights\nDescription: A sturdy classic that grows fast.\nPrice: 20\nYield: 30\nMinutes: 1", seed);
		Assert.Contains("Owned: 1", seed);
		Assert.False(Shown("Jar1"));
		Do("click Supplies", "click Weed Jar", "click Buy");
		// One jar raises capacity from the base 100 to 150, and the first jar model appears.
		Assert.Equal(150, Game.Instance.Capacity);
		Assert.True(Shown("Jar1"));
		Assert.Null(UnityEngine.Object.FindObjectOfType<ChangeWallpaper>());
		var merch = Do("click Merch", "click Wallpaper", "click Buy", "look");
		Assert.Contains("Price: OWNED", merch);
		Assert.DoesNotContain("Buy:", merch);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<ChangeWallpaper>());
		// Owning the wallpaper cuts SpawnFrequency by 5%: 15 × 0.95 = 14.25.
		Assert.Equal(15 * 0.95f, Brain.Instance.SpawnFrequency);
		// The three buys made from the starting 300 leave 80.
		Assert.Equal(300 - 20 - 50 - 150, Game.Instance.Cash);
	}

	[Fact]
	public void ShopRefusesLockedItemsAndShortCash()
	{
		Returning(("Cash", 100));
		var locked = Do("click NavPc", "wait 2", "click Seeds", "click Purple Haze", "click Buy", "look");
		// A seed not yet unlocked keeps its Buy button disabled.
		Assert.Contains("Buy: button 3 (btn_buy), disabled", locked);
		var poor = Do("click Merch", "click Wallpaper", "click Buy", "look");
		Assert.Contains("Message: Not enough cash money! Get some!", poor);
		// Short cash opens the cash page instead of buying.
		Assert.Contains("CashPage", poor);
		Assert.Equal(100, Game.Instance.Cash);
		// Summing both counts checks that neither purchase went through.
		Assert.Equal(0, PlayerPrefs.GetInt("Weed_PurpleHaze") + PlayerPrefs.GetInt("Merch_Wallpaper"));
	}

	[Fact]
	public void MissionsGiveXpAndLevels()
	{
		Returning(("Level", 2), ("XP", 220), ("Merch_Flyers", 1));
		Assert.Contains("NavPc: button 6 (nav_pc)", Do("look"));
		Assert.Contains("Pro Grower: Buy a Grow Kit. (0/1)", Do("click NavPc", "wait 2", "look"));
		Assert.True(Shown("Flyers"));
		var done = Do("click Supplies", "click Grow Kit", "click Buy", "look");
		// Finishing the mission adds 10 XP, taking 220 to 230 and crossing into level 3.
		Assert.Contains("Message: +10Rep\n\"Pro Grower\" Accomplished!", done);
		Assert.Contains("NewLevel: Level 3", done);
		Assert.Equal(230, Game.Instance.XP);
		// After the level-up the flyers are used up: their count is 0 and their model is gone.
		Assert.Equal(0, PlayerPrefs.GetInt("Merch_Flyers"));
		Assert.False(Shown("Flyers"));
		var mail = Do("click Mail", "look");
		Assert.DoesNotContain("Pro Grower:", mail);
		Assert.Contains("Good Vibes: Have 2 customers at least 50% satisfied. (0/2)", mail);
		// Leaving the PC by Block then Power shows no LevelUp panel.
		var back = Do("click Block", "click Power", "look");
		Assert.DoesNotContain("LevelUp", back);
		Assert.Contains("NavPc: button 6 (nav_pc)", back);
	}

	[Fact]
	public void MoneyPilesFollowCash()
	{
		Returning(("Cash", 2150));
		Do("wait 6");
		var table = GameObject.Find("Table").transform;
		// 2150 cash shows as three piles on the table, and spending on the wallpaper drops them to
		// two.
		Assert.Equal(3, table.childCount);
		Do("click NavPc", "wait 2", "click Merch", "click Wallpaper", "click Buy");
		Assert.Equal(2, table.childCount);
		Returning(("Cash", 1500), ("Merch_Safe", 1));
		Do("wait 6");
		// With a safe the piles go into SafeSpot and the table stays bare.
		Assert.Equal(0, GameObject.Find("Table").transform.childCount);
		Assert.Equal(2, GameObject.Find("SafeSpot").transform.childCount);
	}

	[Fact]
	public void StatsShowForTenSeconds()
	{
		PlayerPrefsX.SetIntArray("stats", new[] { 120, 30, 4, 1, 25 });
		// The last entry of statsT is the day of the year its values belong to; today's day here,
		// so they show as today's.
		PlayerPrefsX.SetIntArray("statsT", new[] { 40, 10, 2, 0, 3, DateTime.Now.DayOfYear });
		Returning();
		var stats = Do("tap Stats", "look");
		Assert.Contains("Profit: Profit: $120\nHarvested: Weed Harvested: 30g\nServed: Customers Served: 4\nRejected: Customers Rejected: 1\nOverallSatisfaction: Overall Satisfaction: 25%", stats);
		Assert.Contains("TodayProfit: Today's Profit: $40\nTodayHarvested: Weed Harvested: 10g\nTodayServed: Customers Served: 2\nTodayRejected: Customers Rejected: 0\nTodayReputation: Reputation: +3", stats);
		// The panel is still up at 9.5 s and gone at 11 s.
		Assert.Contains("StatsPanel", Do("wait 9.5", "look"));
		Assert.DoesNotContain("StatsPanel", Do("wait 1.5", "look"));
		// Overall Satisfaction divides by XPLevel + 1: the customers that come at this level.
		Do("wait 60");
		// Every customer id seen after 60 s lies between 1 and XPLevel + 1.
		Assert.All(UnityEngine.Object.FindObjectsOfType<Personality>(), p => Assert.InRange(p.id, 1, Game.Instance.XPLevel + 1));
		// The next day of the year, wrapping 365 to 1: today's stats drop to 0 while the totals
		// stay.
		PlayerPrefsX.SetIntArray("statsT", new[] { 40, 10, 2, 0, 3, DateTime.Now.DayOfYear % 365 + 1 });
		Returning();
		stats = Do("tap Stats", "look");
		Assert.Contains("Profit: Profit: $120", stats);
		Assert.Contains("TodayProfit: Today's Profit: $0", stats);
	}
}
