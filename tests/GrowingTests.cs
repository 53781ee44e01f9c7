// Jobs 6 (growing) and 9 (storage), played in the Game scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class GrowingTests : GameTest
{
	/// <summary>A returning player whose Place1 holds a pot with a plant saved as
	/// seed, time left, total time, water left, water capacity, supply, mites, mold.</summary>
	static void WithPlant(int[] plant, params (string, int)[] prefs)
	{
		PlayerPrefs.SetInt("Place1", 1);
		PlayerPrefsX.SetIntArray("Place1_weed", plant);
		Returning(prefs);
		Do("click NavWeed", "wait 2");
	}

	[Fact]
	public void PotSeedWaterSupplyAndHarvestComeBackOnTheNextStart()
	{
		Returning(("Supply_ClayPot", 1), ("Weed_NorthernLights", 1), ("Supply_GrowKit", 1));
		Assert.Contains("ItemName: Clay Pot", Do("click NavWeed", "wait 2", "tap Place1", "look"));
		Assert.Contains("RemovePot: button Remove Pot", Do("click Clay Pot", "tap Place1", "look"));
		Assert.Contains("ItemName: Northern Lights", Do("click Plant", "look"));
		// A fresh plant has no water yet: the weed badge counts it.
		Assert.Contains("NavWeed: button 1 (nav_weed)", Do("click Northern Lights", "wait 2", "look"));
		Do("quit");
		PlayerPrefs.Reload();
		Returning();
		// The pot and its plant are back; without water it does not grow.
		var seen = Do("click NavWeed", "wait 2", "look");
		Assert.Contains("Status Place1", seen);
		Assert.Contains("GrowTime: 1:00", seen);
		Assert.Equal(0, PlayerPrefs.GetInt("Weed_NorthernLights"));
		// Water, then the grow kit: 30 s less to grow.
		Assert.Contains("ItemName: Grow Kit", Do("tap Place1", "click Water", "tap Place1", "click AddSupply", "look"));
		Assert.Contains("GrowTime: 0:30", Do("click Grow Kit", "look"));
		Assert.Contains("GrowTime: Ready", Do("wait 31", "look"));
		Do("tap Place1", "click Harvest", "wait 3");
		Assert.Equal(80, Game.Instance.Weed);
		Assert.Equal(1, PlayerPrefs.GetInt("Mission_GrowNorthernLights"));
		Assert.True(Game.Instance.XP > 0);
		Assert.DoesNotContain("Status Place1", Do("look"));
		// A saved supply stays on the pot through the saves of two starts.
		WithPlant(new[] { 1, 100, 180, 60, 120, 2, 0, 0 });
		Do("wait 16", "quit");
		PlayerPrefs.Reload();
		Returning();
		Assert.True(GameObject.Find("Grow Kit(Clone)"));
		// Mite spray clears a ripe plant's mites, and they stay gone on the next start.
		WithPlant(new[] { 1, 0, 60, 30, 60, -1, 1, 0 }, ("Supply_MiteSpray", 1), ("FirstMite", 3));
		Do("tap Place1", "click AddSupply", "click Mite Spray", "wait 3", "quit");
		PlayerPrefs.Reload();
		Returning();
		Assert.DoesNotContain("Infection: sprite mites", Do("click NavWeed", "wait 2", "look"));
	}

	[Fact]
	public void OverwateringBringsMoldThatSpreadsAndLeavesNoYield()
	{
		PlayerPrefs.SetInt("Place2", 1);
		PlayerPrefsX.SetIntArray("Place2_weed", new[] { 2, 30, 180, 60, 60, -1, 0, 0 });
		WithPlant(new[] { 1, 6, 60, 50, 60, -1, 0, 1 });
		Assert.Contains("Careful! Watering plants too often", Do("tap Place1", "click Water", "look"));
		Assert.Contains("DialogTitle: Here Comes The Mold!", Do("tap Place1", "click Water", "look"));
		Random.seed = 2;
		var seen = Do("click DialogNo", "wait 2", "look");
		Assert.Contains("DialogTitle: Mold Outbreak Alert!", seen);
		Assert.Equal(2, seen.Split("Infection: sprite mold").Length - 1);
		Do("click DialogNo", "tap Place1", "click Harvest", "wait 3");
		Assert.Equal(50, Game.Instance.Weed);
		// Place2, notified for its mold and then ripe, leaves no count once harvested.
		Assert.Contains("NavWeed: button (nav_weed)", Do("wait 30", "tap Place2", "click Harvest", "wait 3", "look"));
	}

	[Fact]
	public void PastCapacityTheJarsDialogShowsThreeTimes()
	{
		WithPlant(new[] { 1, 0, 60, 30, 60, -1, 0, 0 }, ("Weed", 90), ("FirstCapacity", 2));
		Assert.Contains("DialogTitle: More Weed Jars Needed!", Do("tap Place1", "click Harvest", "look"));
		Assert.Equal(90, Game.Instance.Weed);
		Assert.Contains("Weed Jar: button Weed Jar", Do("click DialogYes", "wait 3", "look"));
		Do("click Power", "wait 3", "click NavWeed", "wait 3", "tap Place1", "click Harvest");
		Assert.Equal(100, Game.Instance.Weed);
		Assert.Equal(3, PlayerPrefs.GetInt("FirstCapacity"));
	}

	[Fact]
	public void JarsShowTheStockAboveHundred()
	{
		WithPlant(new[] { 1, 0, 60, 30, 60, -1, 0, 0 }, ("Weed", 160), ("Supply_WeedJar", 3));
		string Jars() => string.Join(" ", JarController.Instance.jars.Select(j => j.gameObject.activeSelf ? j.weedThing.transform.localScale.z.ToString("0.0") : "-"));
		Assert.Contains("Stock: 160/250", Do("look"));
		Assert.Equal("1.0 0.2 0.0 - - -", Jars());
		Assert.Contains("Stock: 190/250", Do("tap Place1", "click Harvest", "wait 1", "look"));
		Assert.Equal("1.0 0.8 0.0 - - -", Jars());
	}
}
