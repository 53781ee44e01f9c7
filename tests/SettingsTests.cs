// Load screen, settings toggles, cash packs and offer wall, invites, links, saving.
using System;
using System.IO;
using SponsorPay;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game with text commands through Do. It then reads back what those commands
/// left in PlayerPrefs, on the console and in the static state of the audio, billing and offer-wall
/// classes.
/// </summary>
public class SettingsTests : GameTest
{
	/// <summary>What the commands wrote to the console: the addresses opened, the billing and the offer wall.</summary>
	static string Printed(params string[] commands)
	{
		// The previous writer is put back in the finally block, so a throwing command still leaves
		// later tests writing to the real console. Only text written during Do is returned.
		var was = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Do(commands); }
		finally { Console.SetOut(was); }
		return output.ToString();
	}

	/// <summary>Runs the test with the environment variable set, and puts it back.</summary>
	static void With(string name, string value, Action test)
	{
		// The old value may be null. Setting null removes the variable, so a variable that was
		// absent before the test is absent again afterwards.
		var was = Environment.GetEnvironmentVariable(name);
		Environment.SetEnvironmentVariable(name, value);
		try { test(); }
		finally { Environment.SetEnvironmentVariable(name, was); }
	}

	/// <summary>
	/// On a first start the quality picker shows. Choosing HD stores 2 under "Quality" and starts
	/// the "rasta" playlist, and two seconds later the Game level is loaded. A second Start no
	/// longer shows the picker.
	/// </summary>
	[Fact]
	public void LoadScreenPicksQualityStartsMusicAndFadesIntoGame()
	{
		Assert.Contains("HD: button HD", Do("look"));
		Do("click HD");
		Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
		Assert.Equal("rasta", MasterAudio.PlaylistClip);
		Do("wait 2");
		Assert.Equal("Game", Engine.LoadedLevel);
		Start();
		Assert.DoesNotContain("QualitySelect", Do("look"));
	}

	[Fact]
	public void SettingsToggleSoundMusicVideoAndAreKept()
	{
		Returning();
		Do("click Sound", "click Music", "click Video");
		Assert.Contains("SFX", MasterAudio.MutedBuses);
		Assert.True(MasterAudio.PlaylistMuted);
		Assert.NotNull(GameObject.Find("SceneryHD"));
		Assert.Null(GameObject.Find("ScenerySD"));
		Start(); // a new start: the saved settings mute the device again
		Assert.Contains("SFX", MasterAudio.MutedBuses);
		Assert.True(MasterAudio.PlaylistMuted);
		// The 8-second wait comes before the look, so the toggle sprites are read after the
		// restored settings have been applied.
		var look = Do("wait 8", "look");
		Assert.Contains("Sound: sprite sound_of", look);
		Assert.Contains("Music: sprite music_of", look);
		Assert.Contains("Video: sprite video_hd", look);
		// A second click on each toggle reverses it: the buses are unmuted, the playlist plays,
		// the SD scenery returns and "Quality" goes back to 0.
		look = Do("click Sound", "click Music", "click Video", "look");
		Assert.Contains("Sound: sprite sound_on", look);
		Assert.Contains("Video: sprite video_sd", look);
		Assert.Empty(MasterAudio.MutedBuses);
		Assert.False(MasterAudio.PlaylistMuted);
		Assert.NotNull(GameObject.Find("ScenerySD"));
		Assert.Equal(0, PlayerPrefs.GetInt("Quality"));
	}

	[Fact]
	public void CashPageBuysUnpaidAndOfferWallCreditsOncePerTransaction()
	{
		Returning();
		// Cash is read once here, and every later check is relative to it.
		int cash = Game.Instance.Cash;
		var look = Do("click NavPc", "wait 2", "click Cash", "look");
		Assert.Contains("Cash1: button ONLY $0.99", look);
		Assert.Contains("Cash4: button ONLY $49.99", look);
		// Clicking a pack only prints that the purchase opens unpaid, so cash does not change.
		// Credit comes from the simulated purchase, which adds 5000 for cash2.
		Assert.Contains("purchase of weedshop.cash1 opens, unpaid", Printed("click Cash1"));
		Assert.Equal(cash, Game.Instance.Cash);
		Unibiller.SimulatePurchase("weedshop.cash2");
		Assert.Equal(cash + 5000, Game.Instance.Cash);
		Assert.Contains("offer wall opens", Printed("click OfferWall"));
		SponsorPayPlugin.PendingCoins = 40;
		// Pending coins are credited on resume after a pause, adding 40.
		Assert.Contains("You've received 40 Cash Money from Sponsorpay!", Do("pause", "resume", "look"));
		// Both calls carry transaction "t1", so only one of them credits: 5000 + 40 + 10 = 5050.
		BillingManager.Instance.SponsorpayReceived(10, "t1");
		BillingManager.Instance.SponsorpayReceived(10, "t1");
		Assert.Equal(cash + 5050, Game.Instance.Cash);
		With("PLATFORM", "WindowsPlayer", () => Assert.DoesNotContain("OfferWall", Do("click Mail", "click Cash", "look")));
	}

	[Fact]
	public void InvitesPayNewFriendsUpToTheDaysLimit() => With("FB_FRIENDS", "a,b,c", () =>
	{
		// A new day's allowance holds on the next start that day.
		Returning(("IDAY", DateTime.Now.DayOfYear % 366 + 1), ("IMAX", 0));
		Returning();
		int cash = Game.Instance.Cash;
		var look = Do("click Invite", "look");
		// Three new friends at $25 each give $75, and 2 paid invites are left, so the day's limit
		// here is 5.
		Assert.Contains("You've earned $75 for inviting your friends!", look);
		Assert.Contains("$25 each, 2 left today", look);
		// Clicking again with the same three friends pays nothing.
		Assert.Contains("Didn't really invite anybody", Do("click Invite", "look"));
		// A callback that names only "a", who was already invited, is reported as a repeat.
		GameObject.Find("Social").SendMessage("appRequestCallback", new FBResult("{\"request\":\"1\",\"to\":[\"a\"]}"));
		Assert.Contains("Why are you inviting the same people?", Do("look"));
		// The list grows by d, e and f, but only the 2 remaining paid invites pay: $50, so the
		// total is 75 + 50 = 125.
		Environment.SetEnvironmentVariable("FB_FRIENDS", "a,b,c,d,e,f");
		look = Do("click Invite", "look");
		Assert.Contains("You've earned $50", look);
		Assert.Contains("No paid invites left today", look);
		Assert.Contains("out of invites", Do("click Invite", "look"));
		Assert.Equal(cash + 125, Game.Instance.Cash);
		// All six friends are stored as a JSON array, including the one past the day's limit.
		Assert.Equal("[\"a\",\"b\",\"c\",\"d\",\"e\",\"f\"]", PlayerPrefs.GetString("FBI"));
	});

	[Fact]
	public void LinksOpenTheirAddressesForThePlatform()
	{
		Returning();
		// On the default platform, the four link actions each print an OpenURL line with a market
		// address.
		var urls = Printed("click Rate", "click MoreGames", "click Ad", "tap Poster");
		Assert.Contains("OpenURL: market://details?id=com.velbemex.weedshop", urls);
		Assert.Contains("OpenURL: market://search?q=pub:DalreNo+Studios", urls);
		Assert.Contains("OpenURL: market://details?id=com.velbemex.catsvsbirds", urls);
		Assert.Contains("OpenURL: market://details?id=com.example.poster", urls);
		// On IPhonePlayer the rate and invite buttons are gone, and the ad opens an itms-apps
		// address instead.
		With("PLATFORM", "IPhonePlayer", () =>
		{
			Returning();
			var look = Do("look");
			Assert.DoesNotContain("Rate us", look);
			Assert.DoesNotContain("Invite", look);
			Assert.Contains("OpenURL: itms-apps://itunes.apple.com/app/id836948215", Printed("click Ad"));
		});
	}

	[Fact]
	public void PrefsAreSavedOnPauseEscapeAndDisable()
	{
		Returning();
		// The key must be followed by a tab in the file, so the check matches a written key rather
		// than text that merely contains the name.
		bool Saved(string key) => File.ReadAllText(prefsFile).Contains(key + "\t");
		// Each key is set just before its trigger, so a save made by an earlier step cannot
		// satisfy the check. The triggers are a pause, the escape key and leaving the scene by
		// loading Promo1.
		PlayerPrefs.SetInt("Paused", 1);
		Do("pause");
		Assert.True(Saved("Paused"));
		PlayerPrefs.SetInt("Escaped", 1);
		Do("key escape");
		Assert.True(Saved("Escaped"));
		PlayerPrefs.SetInt("Left", 1);
		Do("load Promo1");
		Assert.True(Saved("Left"));
	}
}
