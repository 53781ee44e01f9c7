// Jobs 20 and 21: the shop's scenery and the promo scene.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	/// <summary>
	/// Kept so that Dispose can put back whatever MacHidesAndSwaps writes into PLATFORM.
	/// </summary>
	readonly string platform = Environment.GetEnvironmentVariable("PLATFORM");

	/// <summary>
	/// The door's turn about y: 0 is shut and 170 is fully open.
	/// </summary>
	static float DoorY => GameObject.Find("Door").transform.eulerAngles.y;
	/// <summary>
	/// Counts the shop bell among all sounds recorded since the last Clear.
	/// </summary>
	static int Bells => MasterAudio.SoundsPlayed.Count(s => s == "shopbell");

	/// <summary>Waits until the first customer (each satisfied, so each comes in) stands at the
	/// counter, taps it and returns what the player then sees.</summary>
	static string TapCustomerAtCounter(out AI customer)
	{
		Do("wait 30");
		// First throws if no customer stands in line after 30 s.
		customer = UnityEngine.Object.FindObjectsOfType<AI>().First(a => a.state == AI.State.Inline);
		return Do("tap " + customer.name, "look");
	}

	static readonly (string, int)[] Satisfied = Enumerable.Range(1, 4).Select(i => ("NPCS_" + i, 100)).ToArray();

	[Fact]
	public void ShopSceneryComesAlive()
	{
		MasterAudio.SoundsPlayed.Clear();
		// Quality 2 is the value the HD button saves (see ServingTests), so the high-quality
		// scenery is loaded.
		Returning(Satisfied.Concat(new[] { ("Quality", 2), ("Merch_Wallpaper", 1), ("Merch_SecurityCamera", 1) }).ToArray());
		var board = GameObject.Find("Longboard").GetComponent<Longboard>();
		Do("wait 2");
		// The door swings open with its bell as the camera flies in; the skater rides, pushing, wheels turning.
		Assert.InRange(DoorY, 10, 171);
		Assert.Equal(1, Bells);
		Assert.True(board.transform.position.x > -13);
		Assert.True(board.skater.GetBool("KickPush"));
		Assert.NotEqual(0f, board.wheels[0].localRotation.eulerAngles.x);
		Assert.Equal("Wallpaper", GameObject.Find("Walls").GetComponent<MeshRenderer>().materials[0].name);
		Do("wait 7");
		// The door is open by 9 s and shut again by 14 s.
		Assert.Equal(170, DoorY, 1);
		Do("wait 5");
		Assert.Equal(0, DoorY, 1);
		// A customer comes: the door opens with its bell again.
		Do("wait 5");
		Assert.Equal(170, DoorY, 1);
		Assert.Equal(2, Bells);
		// The security camera looks at the player.
		var cam = GameObject.Find("SecurityCamera").transform;
		// A dot product above 0.99 keeps the camera's forward within about 8 degrees of the
		// player.
		Assert.True(Vector3.Dot(cam.forward, (Camera.main.transform.position - cam.position).normalized) > 0.99f);
		// At the counter the NPC camera sits on the customer's head; its feet are pinned to their spots.
		TapCustomerAtCounter(out var c);
		var npcCam = GameObject.Find("NPCCam");
		Assert.Equal(c.transform.Find("Head"), npcCam.transform.parent);
		Assert.True(npcCam.GetComponent<Camera>().enabled);
		// Reads the Animator's private ik dictionary by reflection; each goal maps to a position,
		// a rotation and their two weights.
		var ik = (IDictionary)typeof(Animator).GetField("ik", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c.GetComponent<Animator>());
		var foot = ((Vector3 pos, Quaternion rot, float posWeight, float rotWeight))ik[AvatarIKGoal.RightFoot];
		Assert.Equal(1, foot.posWeight);
		// Full position weight and a foot within 1 cm of its goal show that the foot is pinned.
		Assert.True(Vector3.Distance(c.transform.Find("RightFoot").position, foot.pos) < 0.01f);
	}

	[Fact]
	public void SlidingDoorsReplaceTheDoor()
	{
		MasterAudio.SoundsPlayed.Clear();
		Returning(("Quality", 2), ("Merch_SlidingDoors", 1));
		var doors = GameObject.Find("SlidingDoors").GetComponent<SlidingDoors>();
		Assert.Null(GameObject.Find("OldWall"));
		Do("wait 4");
		// Sliding doors chime instead of ringing the bell, and the old door stays shut.
		Assert.Contains("dingdong", MasterAudio.SoundsPlayed);
		Assert.Equal(0, Bells);
		Assert.Equal(0, DoorY, 1);
		Assert.Equal(3.68f, doors.lDoor.transform.localPosition.z, 2);
		Assert.Equal(-0.28f, doors.rDoor.transform.localPosition.z, 2);
		Do("wait 10");
		Assert.Equal(2.37f, doors.lDoor.transform.localPosition.z, 2);
	}

	[Fact]
	public void MacHidesAndSwaps()
	{
		Environment.SetEnvironmentVariable("PLATFORM", "OSXPlayer");
		MasterAudio.SoundsPlayed.Clear();
		Returning(Satisfied);
		var seen = Do("look");
		Assert.DoesNotContain("Ad:", seen);
		Assert.Contains("Logo: sprite logo\n", seen);
		// Console output is captured while the poster is tapped and restored before the asserts,
		// so a failure cannot leave it redirected.
		var console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		Assert.Equal("", Do("tap Poster"));
		Console.SetOut(console);
		Assert.Equal("", printed.ToString());
		Assert.Empty(MasterAudio.SoundsPlayed);
		// On this platform the customer's line ends in cannabis.
		Assert.Matches("Dialogue: .* cannabis\\.\n", TapCustomerAtCounter(out _));
	}

	[Fact]
	public void PromoSkyThenBlur()
	{
		Do("load Promo1");
		var sky = UnityEngine.Object.FindObjectOfType<TOD_Sky>();
		var dof = UnityEngine.Object.FindObjectOfType<DepthOfFieldScatter>();
		Do("wait 5.5");
		// After 5.5 s the sky clock stands just past 18:00, with no blur yet.
		Assert.InRange(sky.Cycle.Hour, 18, 18.1f);
		Assert.Equal(0, dof.maxBlurSize);
		Do("wait 2");
		float hour = sky.Cycle.Hour;
		Assert.InRange(hour, 18.1f, 18.11f);
		// From here the sky is switched off and blur is on at 4, so the hour stops moving.
		Assert.False(sky.enabled);
		Assert.True(dof.enabled);
		Assert.Equal(4, dof.maxBlurSize);
		Do("wait 1");
		Assert.Equal(hour, sky.Cycle.Hour);
		Do("key s");
		// Key s starts over: the old sky is destroyed, and a new one runs before 18:00 with no
		// blur.
		Assert.True(sky == null);
		Assert.Equal(0, UnityEngine.Object.FindObjectOfType<DepthOfFieldScatter>().maxBlurSize);
		Assert.True(UnityEngine.Object.FindObjectOfType<TOD_Sky>().Cycle.Hour < 18);
	}

	public override void Dispose()
	{
		// Restored before base.Dispose, so a failing error check still leaves PLATFORM as it was.
		Environment.SetEnvironmentVariable("PLATFORM", platform);
		base.Dispose();
	}
}
