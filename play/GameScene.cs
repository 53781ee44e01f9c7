// The scene "Game": the shop's world with its managers, data and prefabs; the UI layer comes from
// BuildGameUi. The street runs along x at z = -10, the shop's front wall with the door is at z = -6,
// the counter at the origin, the grow area at the back left and the PC at the right.
using System.Linq;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
	// The game's data and prefabs: assets built once and kept outside every scene.
	static Seed[] seeds;
	/// <summary>
	/// Supplies in shop order: pot, grow kit, mite spray, jar. Their ids are 1, 2, 10 and 11, so an
	/// id is not an index into this array.
	/// </summary>
	static Supply[] supplies;
	static Merch[] merchs;
	static Mission[] missions;
	/// <summary>
	/// Customer prefabs, one per person; BuildGame hands this array to SpawnManager as its
	/// customers.
	/// </summary>
	static GameObject[] customers;
	/// <summary>
	/// The two criminal prefabs, plus the money and weed prefabs that BuildGame gives to MoneyMaker
	/// and SeedList.
	/// </summary>
	static GameObject thief, robber, money, weed;
	/// <summary>
	/// Effects in the order mites, mold, water, glitter; BuildGame adds them in this order to the
	/// "Main" spawn pool's prefabs.
	/// </summary>
	static Transform[] effects;

	/// <summary>
	/// Fills the static fields above from code, each asset made by Kit.Prefab and kept outside the
	/// scene, so a reloaded Game scene can reuse them instead of building a second set.
	/// </summary>
	static void BuildGameAssets()
	{
		// Skips the build when the seeds exist and the first seed still counts as alive under
		// Unity's overloaded bool, which is false for a destroyed object; if that seed was
		// destroyed, everything is built again.
		if (seeds != null && seeds[0]) return;
		// Every seed shares this one stem, bud and leaf set; the stem gets a "Top" child one unit
		// up.
		var stem = Kit.Prefab("Stem");
		Kit.Go("Top", stem.transform, new Vector3(0, 1, 0));
		var bud = Kit.Prefab("Bud").AddComponent<BudScript>().gameObject;
		var leaf = Kit.Prefab("Leaf").AddComponent<LeafScript>().gameObject;
		Seed NewSeed(int id, string name, string desc, int price, int yield, int minutes, int level, Color color)
		{
			// The prefab carries the seed's name, so "White Widow" becomes a GameObject of that
			// name holding the Seed component.
			var s = Kit.Prefab(name).AddComponent<Seed>();
			s.id = id; s.wName = name; s.wDesc = desc; s.wPrice = price; s.wYield = yield; s.wTime = minutes; s.wLevel = level;
			// The weed color doubles as the first image color; the second image color is white for
			// every seed.
			s.imageColor1 = s.weedColor = color; s.imageColor2 = Color.white;
			s.stem = stem; s.bud = bud; s.leaf = leaf; s.leafCount = 6;
			return s;
		}
		seeds = new[]
		{
			NewSeed(1, "Northern Lights", "A sturdy classic that grows fast.", 20, 30, 1, 1, new Color(0.3f, 0.7f, 0.3f)),
			NewSeed(2, "White Widow", "Frosty buds and a good yield.", 40, 60, 3, 1, new Color(0.6f, 0.8f, 0.6f)),
			NewSeed(3, "Purple Haze", "A rare strain for the connoisseur.", 80, 100, 5, 3, new Color(0.5f, 0.3f, 0.7f)),
		};

		Supply NewSupply(int id, string name, string desc, int price, int level)
		{
			var s = Kit.Prefab(name).AddComponent<Supply>();
			s.id = id; s.sName = name; s.sDesc = desc; s.sPrice = price; s.sLevel = level;
			// The image texture is named after the supply in lower case with underscores, so "Clay
			// Pot" gives "clay_pot".
			s.sImg = new Texture2D(1, 1) { name = name.Replace(" ", "_").ToLower() };
			s.imageColor1 = Color.green; s.imageColor2 = Color.white;
			s.supplyItem = s.gameObject;
			return s;
		}
		var pot = NewSupply(1, "Clay Pot", "A pot to grow one plant in.", 20, 1);
		pot.sPot = true;
		// Only the pot swaps its supplyItem for a separate Pot prefab holding PotScript; the other
		// supplies keep their own object from NewSupply.
		pot.supplyItem = Kit.Prefab("Pot").AddComponent<PotScript>().gameObject;
		var kit = NewSupply(2, "Grow Kit", "Nutrients and a water reservoir: faster growth, twice the water.", 15, 1);
		kit.improveTime = 0.5f;
		kit.improveWater = 2;
		var jar = NewSupply(11, "Weed Jar", "An airtight jar: stores 50g more.", 50, 1);
		jar.improveCapacity = 50;
		supplies = new[] { pot, kit, NewSupply(10, "Mite Spray", "Clears a plant of spider mites.", 10, 1), jar };

		// Merch gets no id, unlike seeds and supplies; BuildGame finds merch by mName, so these
		// names must match the strings later passed to Live.
		Merch NewMerch(string name, string desc, int price, int level)
		{
			var m = Kit.Prefab(name).AddComponent<Merch>();
			m.mName = name; m.mDesc = desc; m.mPrice = price; m.mLevel = level;
			m.imageColor1 = Color.yellow; m.imageColor2 = Color.white;
			return m;
		}
		var samples = NewMerch("Free Samples", "Offer a sample when you're short of weed.", 100, 1);
		samples.improveSatisfaction = 1;
		var flyers = NewMerch("Flyers", "More customers until your next level.", 50, 1);
		// Flyers are the one consumable merch and give the largest popularity bonus here, 20.
		flyers.consumable = true;
		flyers.improvePopularity = 20;
		var wallpaper = NewMerch("Wallpaper", "A fresh look for the shop.", 150, 1);
		wallpaper.improveSatisfaction = 2;
		wallpaper.improvePopularity = 5;
		var doors = NewMerch("Sliding Doors", "Automatic doors: customers like them.", 400, 2);
		doors.improvePopularity = 10;
		var buddy = NewMerch("Joint Buddy", "Sells to the customer at the counter by himself.", 1000, 4);
		buddy.improveWaitTime = 1;
		// Eight merch objects; BuildGame builds one live object for each, listed in this same
		// order.
		merchs = new[]
		{
			samples, flyers, wallpaper, NewMerch("Security Camera", "Warns you of shoplifters.", 250, 2), doors,
			NewMerch("Safe", "Keeps your cash from robbers.", 500, 3), buddy,
			NewMerch("Security Guard", "Stops shoplifters and robbers.", 1500, 5),
		};

		Mission NewMission(string name, string title, string desc, Mission.Type type, int required, int level, int xp)
		{
			var m = Kit.Prefab(name).AddComponent<Mission>();
			// The censored text starts out equal to the plain description.
			m.title = title; m.desc = m.censoredDesc = desc; m.type = type; m.required = required; m.level = level; m.xpReward = xp;
			return m;
		}
		// Each specialised mission points at the asset it counts: seedMission at seeds[0], which
		// is Northern Lights as its text says, supplyMission at the grow kit and merchMission at
		// the free samples.
		var seedMission = NewMission("GrowNorthernLights", "Green Thumb", "Grow and harvest a Northern Lights plant.", Mission.Type.Seed, 1, 1, 10);
		seedMission.seed = seeds[0];
		var supplyMission = NewMission("BuyGrowKit", "Pro Grower", "Buy a Grow Kit.", Mission.Type.Supply, 1, 2, 10);
		supplyMission.supply = kit;
		var merchMission = NewMission("BuySamples", "Try Before You Buy", "Get some Free Samples for the counter.", Mission.Type.Merch, 1, 2, 15);
		merchMission.merch = samples;
		// Here required is a count of customers, 2, and percent is the satisfaction bar each must
		// reach, 50.
		var happy = NewMission("HappyCustomers", "Good Vibes", "Have 2 customers at least 50% satisfied.", Mission.Type.Satisfaction, 2, 3, 20);
		happy.percent = 50;
		// Seven missions, spread by their level argument over levels 1 to 3.
		missions = new[]
		{
			NewMission("FirstHarvest", "First Harvest", "Harvest 20g of weed.", Mission.Type.Harvest, 20, 1, 10),
			NewMission("FirstProfit", "Make It Rain", "Make $100 from sales.", Mission.Type.Profit, 100, 1, 10),
			NewMission("ServeThree", "Open For Business", "Serve 3 customers.", Mission.Type.Serve, 3, 1, 10),
			seedMission, supplyMission, merchMission, happy,
		};

		GameObject NewCustomer(int id, string name, string sex)
		{
			// The prefab takes only the first name, so "Dave Miller" gives a GameObject named
			// "Dave".
			var go = Kit.Prefab(name.Split(' ')[0]);
			// Customers are tagged "NPC"; criminals below get "CNPC" instead.
			go.tag = "NPC";
			var p = go.AddComponent<Personality>();
			p.id = id; p.customersName = name; p.customersSex = sex;
			go.GetComponent<CapsuleCollider>().center = Vector3.up;
			// The head child sits 1.7 above the origin, and the foot targets sit 0.1 to either
			// side of it.
			Kit.Go("Head", go.transform, new Vector3(0, 1.7f, 0));
			var ik = go.GetComponent<FootIK>();
			ik.leftFootObj = Kit.Go("LeftFoot", go.transform, new Vector3(-0.1f, 0, 0)).transform;
			ik.rightFootObj = Kit.Go("RightFoot", go.transform, new Vector3(0.1f, 0, 0)).transform;
			return go;
		}
		customers = new[]
		{
			NewCustomer(1, "Dave Miller", "M"),
			NewCustomer(2, "Rosa Alvarez", "F"),
			NewCustomer(3, "Tyrone Banks", "M"),
			NewCustomer(4, "Kim Park", "F"),
		};

		GameObject NewCriminal(string name, bool sneak)
		{
			var go = Kit.Prefab(name);
			go.tag = "CNPC";
			// Criminals get their agent, animator, collider and body added here, with an agent
			// speed of 2 and shared theft thresholds on CAI.
			go.AddComponent<NavMeshAgent>().speed = 2;
			go.AddComponent<Animator>();
			go.AddComponent<CapsuleCollider>().center = Vector3.up;
			go.AddComponent<Rigidbody>();
			var c = go.AddComponent<CAI>();
			// Only sneak differs between the two: the shoplifter sneaks, the robber does not.
			c.sneak = sneak; c.stealWeed = 1; c.minCash = 500; c.minWeed = 20;
			return go;
		}
		thief = NewCriminal("Shoplifter", true);
		robber = NewCriminal("Robber", false);
		money = Kit.Prefab("Money");
		weed = Kit.Prefab("Weed").AddComponent<WeedScript>().gameObject;
		// Only the water effect gets a DestroyFX, pooled with a destroy time of 2; the other three
		// effects have none.
		var water = Kit.Prefab("WaterFX").AddComponent<DestroyFX>();
		water.pool = true;
		water.destroyTime = 2;
		effects = new[] { Kit.Prefab("MitesFX").transform, Kit.Prefab("MoldFX").transform, water.transform, Kit.Prefab("Glitter").transform };
	}

	static void BuildGame()
	{
		// The assets come first because everything below reads the static arrays.
		BuildGameAssets();

		// Camera stops, spots and the street's ends
		var indoor = Kit.Spot("Indoor", new Vector3(-5, 2.2f, -4.5f), new Vector3(1, 1, 3));
		// Kit.Spot turns each stop from its position toward the second point; Outdoor, at (0, 4,
		// -24), looks toward (0, 1.5, -6), forward along +z and down at the front wall.
		var outdoor = Kit.Spot("Outdoor", new Vector3(0, 4, -24), new Vector3(0, 1.5f, -6));
		var customerCam = Kit.Spot("CustomerCam", new Vector3(0, 1.7f, 3), new Vector3(0, 1.2f, 0));
		var weedCam = Kit.Spot("WeedCam", new Vector3(-5.5f, 2.2f, 1.2f), new Vector3(-5.5f, 0.3f, 5));
		var pcPosition = Kit.Spot("PCPosition", new Vector3(6, 1.4f, 3), new Vector3(7.5f, 1.2f, 3));
		// Each street end gets a 3x3x3 trigger box raised 1.5, so its base lies on the ground,
		// with a DestroyTrigger on it. A separate spot object at the same point is the one
		// returned.
		Transform Street(string spot, string trigger, float x, float z)
		{
			Kit.Box(Kit.Go(trigger, null, new Vector3(x, 0, z)), new Vector3(3, 3, 3), new Vector3(0, 1.5f, 0), true)
				.gameObject.AddComponent<DestroyTrigger>();
			return Kit.Go(spot, null, new Vector3(x, 0, z)).transform;
		}
		// Customers spawn at either end of the street, x = -15 and x = 15; criminals start farther
		// out at z = -18.
		var spawnA = Street("SpawnA", "DestroyTriggerA", -15, -10);
		var spawnB = Street("SpawnB", "DestroyTriggerB", 15, -10);
		var criminalSpot = Street("CriminalSpot", "DestroyTriggerC", 0, -18);
		var lootSpot = Kit.Go("LootSpot", null, new Vector3(1.5f, 0, 1)).transform;

		// The managers. Game wakes first, so that the others read its saved values.
		var managers = Kit.Go("Managers");
		var game = managers.AddComponent<Game>();
		// A new game starts with 300 cash, 50 weed and no XP.
		game.cash = 300;
		game.weed = 50;
		game.xp = 0;
		var inventory = managers.AddComponent<Inventory>();
		// The three lists sit on the same Managers object, and Inventory reaches them through
		// seedI, supplyI and merchI.
		inventory.seedI = managers.AddComponent<SeedList>();
		inventory.seedI.seeds = seeds;
		inventory.seedI.weedPrefab = weed;
		inventory.supplyI = managers.AddComponent<SupplyList>();
		inventory.supplyI.supplies = supplies;
		inventory.merchI = managers.AddComponent<MerchList>();
		inventory.merchI.merchs = merchs;
		var brain = managers.AddComponent<Brain>();
		brain.baseSpawnFrequency = 15;
		brain.baseWaitTime = 1;
		brain.basePositiveSatisfaction = 10;
		brain.baseNegativeSatisfaction = -10;
		managers.AddComponent<Manager>();
		managers.AddComponent<TouchManager>();
		managers.AddComponent<AutoSaveLoad>();
		// The SpawnManager lives on its own "Customers" object, not on Managers.
		var spawn = Kit.Add<SpawnManager>("Customers");
		spawn.baseCustomers = 1;
		spawn.customers = customers;
		spawn.spawnSpots = new[] { spawnA, spawnB };
		var moneyMaker = managers.AddComponent<MoneyMaker>();
		moneyMaker.money = money;
		moneyMaker.tableSpot = Kit.Go("Table", null, new Vector3(1.2f, 1, 1)).transform;
		managers.AddComponent<MissionControl>().missions = missions;
		var robbers = managers.AddComponent<ThievesAndRobbers>();
		robbers.thieves = new[] { thief };
		robbers.robbers = new[] { robber };
		robbers.origin = criminalSpot;
		robbers.destination = lootSpot;
		robbers.startLevel = 3;
		robbers.quietTime = 120;
		var social = Kit.Add<SocialManager>("Social");
		social.maxInvites = 5;
		social.pricePerInvite = 25;
		var pool = Kit.Add<SpawnPool>("Main");
		// The pool's prefab list receives the four effects in their array order.
		pool.prefabs.AddRange(effects);

		// The shop: door, walls, line, wait areas, triggers
		var door = Kit.Add<DoorScript>("Door", null, new Vector3(-0.8f, 0, -6));
		// OldWall marks the front wall at z = -6; the sliding doors get it below.
		var oldWall = Kit.Go("OldWall", null, new Vector3(0, 0, -6));
		var walls = Kit.Add<MeshRenderer>("Walls");
		walls.materials = new[] { new Material((Shader)null) { name = "Plaster" } };
		var line = Kit.Add<LineManager>("FrontOfLine");
		// The front of the line is a flat 1 x 0.2 x 1 trigger at the origin, at the counter.
		Kit.Box(line.gameObject, new Vector3(1, 0.2f, 1), new Vector3(0, 0.1f, 0), true);
		line.baseCapacity = 3;
		line.door = door;
		// Four wait areas inside the front wall at x 4 and 5.5 and z -2 and -4, named WaitArea1 to
		// WaitArea4 from the Select index plus one.
		line.waitAreas = new[] { new Vector3(4, 0, -2), new Vector3(5.5f, 0, -2), new Vector3(4, 0, -4), new Vector3(5.5f, 0, -4) }
			.Select((p, i) => Kit.Add<WaitArea>("WaitArea" + (i + 1), null, p)).ToArray();
		var guard = Kit.Add<SecurityGuard>("SecurityGuard", null, new Vector3(-2, 0, -5));
		// The guard starts inactive; it is the Security Guard's live merch below, and the enter
		// trigger keeps a reference to it.
		guard.gameObject.SetActive(false);
		guard.gameObject.AddComponent<Animator>();
		var enter = Kit.Add<EnterTrigger>("EnterTrigger", null, new Vector3(0, 0, -9));
		// The 3 x 2 x 4 box centred at z = -9 spans z -11 to -7, across the street line at z = -10
		// and short of the wall.
		Kit.Box(enter.gameObject, new Vector3(3, 2, 4), Vector3.up, true);
		enter.security = guard;

		// The grow area with the poster above it, the stats board on the counter, the jars on the shelf
		for (int i = 0; i < 4; i++)
		{
			// Place1 to Place4 stand at x -7 to -4 and z 4, each with a hud point 1.5 above it.
			var place = Kit.Add<PlaceHolder>("Place" + (i + 1), null, new Vector3(-7 + i, 0, 4));
			Kit.Box(place.gameObject, new Vector3(0.8f, 0.6f, 0.8f), new Vector3(0, 0.3f, 0));
			place.hudSpot = Kit.Go("Hud", place.transform, new Vector3(0, 1.5f, 0));
		}
		Kit.Box(Kit.Add<StatsClick>("Stats", null, new Vector3(-1.8f, 1.3f, 0.6f)).gameObject, new Vector3(0.6f, 0.5f, 0.3f), Vector3.zero);
		var poster = Kit.Add<WeedPoster>("Poster", null, new Vector3(-5.5f, 2, 5.9f)).gameObject;
		Kit.Box(poster, new Vector3(0.8f, 1.2f, 0.1f), Vector3.zero);
		var shelf = Kit.Add<JarController>("Shelf", null, new Vector3(0, 1.8f, 5.6f));
		shelf.jars = new JarScript[6];
		for (int i = 0; i < 6; i++)
		{
			// Six jars sit 0.5 apart from local x -1.25 to 1.25, centred on the shelf; each has a
			// "Fill" child as its weedThing.
			shelf.jars[i] = Kit.Add<JarScript>("Jar" + (i + 1), shelf.transform, new Vector3(-1.25f + 0.5f * i, 0, 0));
			shelf.jars[i].weedThing = Kit.Go("Fill", shelf.jars[i].transform);
		}

		// Live merch, built inactive: MerchActivator shows what is owned.
		Merch M(string name) => System.Array.Find(merchs, m => m.mName == name);
		LiveMerch Live(GameObject go, string merch)
		{
			// The object is deactivated before the LiveMerch goes on, so it stays hidden from the
			// start.
			go.SetActive(false);
			var live = go.AddComponent<LiveMerch>();
			live.merch = M(merch);
			return live;
		}
		var safe = Kit.Go("Safe", null, new Vector3(3, 0, 5));
		// The safe spot is a child of the safe, so it is inactive whenever the safe is.
		moneyMaker.safeSpot = Kit.Go("SafeSpot", safe.transform, new Vector3(0, 1, 0)).transform;
		var buddy = Kit.Go("JointBuddy", null, new Vector3(-1.5f, 0, 1.8f));
		buddy.tag = "JointBuddy";
		buddy.AddComponent<Animator>();
		buddy.AddComponent<JointBuddy>();
		// Its target is set to the player near the end of BuildGame.
		var camera = Kit.Add<SmoothLook>("SecurityCamera", null, new Vector3(-3, 2.8f, -5.6f));
		var sliding = Kit.Add<SlidingDoors>("SlidingDoors", null, new Vector3(-1.7f, 0, -6));
		// Turned 90 degrees about y, the doors' local z runs along world x: the left door lands at
		// x = -1.7 + 2.37 = 0.67 and the right at -1.7 + 1.03 = -0.67, on either side of x = 0.
		sliding.transform.rotation = Quaternion.Euler(0, 90, 0);
		sliding.oldWall = oldWall;
		sliding.lDoor = Kit.Go("LeftDoor", sliding.transform, new Vector3(0, 0, 2.37f));
		sliding.rDoor = Kit.Go("RightDoor", sliding.transform, new Vector3(0, 0, 1.03f));
		// The line keeps both the plain door and the sliding doors.
		line.door2 = sliding;
		var wallpaper = Kit.Add<ChangeWallpaper>("Wallpaper");
		wallpaper.mat = new Material((Shader)null) { name = "Wallpaper" };
		// ChangeWallpaper gets the walls' renderer, which starts with the Plaster material.
		wallpaper.mr = new[] { walls };
		// One live object per merch, in the merchs order, each found by its exact mName.
		var merchandise = new[]
		{
			Live(Kit.Go("SampleJar", null, new Vector3(0.8f, 1, 1.2f)), "Free Samples"),
			Live(Kit.Go("Flyers", null, new Vector3(-0.8f, 1, 1.2f)), "Flyers"),
			Live(wallpaper.gameObject, "Wallpaper"), Live(camera.gameObject, "Security Camera"),
			Live(sliding.gameObject, "Sliding Doors"), Live(safe, "Safe"), Live(buddy, "Joint Buddy"),
			Live(guard.gameObject, "Security Guard"),
		};
		managers.AddComponent<MerchActivator>().merchandise = merchandise;

		// Scenery: the buildings across the street, the HD and SD sets, the skater
		var buildings = Kit.Go("Buildings", null, new Vector3(0, 0, -14));
		var quality = managers.AddComponent<QualityManager>();
		// Two empty roots for the scenery sets, held by QualityManager.
		quality.HD = Kit.Go("SceneryHD");
		quality.SD = Kit.Go("ScenerySD");
		var board = Kit.Add<Longboard>("Longboard", null, new Vector3(-15, 0, -11.2f));
		// The board is turned 90 degrees so its length runs along the street, and it starts at x =
		// -15, the same end as SpawnA.
		board.transform.rotation = Quaternion.Euler(0, 90, 0);
		board.tag = "Prop";
		board.gameObject.AddComponent<DestroyScript>();
		board.gameObject.AddComponent<Rigidbody>();
		Kit.Box(board.gameObject, new Vector3(0.3f, 0.2f, 1), new Vector3(0, 0.1f, 0));
		board.skate = true;
		board.speed = 3;
		board.pushTime = 4;
		board.skater = Kit.Add<Animator>("Skater", board.transform, new Vector3(0, 0.2f, 0));
		// Wheel positions come from the index: even indexes sit at x -0.1, odd at 0.1, and z comes
		// from the array, so Wheel1 is at (-0.1, 0.05, 0.4) and Wheel4 at (0.1, 0.05, -0.4).
		board.wheels = new[] { 0.4f, 0.4f, -0.4f, -0.4f }.Select((z, i) => Kit.Go("Wheel" + (i + 1), board.transform, new Vector3(i % 2 == 0 ? -0.1f : 0.1f, 0.05f, z)).transform).ToArray();

		// The player's rig with the main camera, at the door until StartManager places it
		var player = Kit.Go("Player", null, indoor.position);
		player.tag = "Player";
		player.transform.rotation = indoor.rotation;
		var cam = Kit.Go("Main Camera", player.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		player.AddComponent<CamNav>();
		camera.target = player.transform;

		// The UI layer (play/GameUi.cs): the UIManager with its DF-GUI children, the StatManager, the NPC
		// camera, and the TutorialUI that the tutorial shows.
		BuildGameUi(pcPosition, weedCam, customerCam, out var tutorialUi);

		// Added after BuildGameUi because Tutorial needs the TutorialUI it returns.
		var start = managers.AddComponent<StartManager>();
		start.outdoorPosition = outdoor;
		start.indoorPosition = indoor;
		start.buildings = buildings;
		var tutorial = managers.AddComponent<Tutorial>();
		tutorial.tut = tutorialUi;
		// The tutorial's camera stops, in order: weed, PC, register, indoor.
		tutorial.cp = new[] { weedCam, pcPosition, customerCam, indoor };
	}
}
