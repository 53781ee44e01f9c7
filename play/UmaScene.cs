// The scene "UMA": the avatar library's one short example, built with its own tools. A female
// avatar with items to pick (E) and carry (1, 2), skeletal adjustments, moving breasts, keys to walk
// (WASD) and a third-person camera; a crowd of male avatars that an auto loader shows when near.
using System.Linq;
using UnityEngine;
using UMA;
using UMA.PowerTools;
using UMA.UMAWizard;
using UMA.UMAWizard.Actions;
using UMA.UMAWizard.Items;
using UMA.UMAWizard.Scene;

public static partial class Scenes
{
	/// <summary>
	/// Makes an empty object under parent at the given local offset; worldPositionStays is false,
	/// so offsets add up along a chain, and with a null parent the offset is the world position, as
	/// for the spawn points.
	/// </summary>
	static Transform Bone(string name, Transform parent, float x, float y, float z)
	{
		var bone = new GameObject(name).transform;
		bone.SetParent(parent, false);
		bone.localPosition = new Vector3(x, y, z);
		return bone;
	}

	/// <summary>A race: its prefab root holds the skeleton, animator, body, collider and UMAData.</summary>
	static RaceData Race(string name, RuntimeAnimatorController controller)
	{
		// Every race root gets the same skeleton. Spine sits at height 1.3 (Hips 1 plus 0.3) and
		// Head at 1.7. The shoulders are at 1.55 and x ±0.2, and the hands sit 0.5 further out at
		// x ±0.7. Spine, RightHand, RightShoulder and LeftShoulder are the names the item types
		// and skeletal adjustments below look up.
		var root = Engine.Prefab(new GameObject(name, typeof(UMAData), typeof(Rigidbody), typeof(Locomotion)));
		root.AddComponent<Animator>().runtimeAnimatorController = controller;
		var body = root.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0, 1, 0);
		body.radius = 0.3f;
		var spine = Bone("Spine", Bone("Hips", Bone("Global", root.transform, 0, 0, 0), 0, 1, 0), 0, 0.3f, 0);
		Bone("Head", spine, 0, 0.4f, 0);
		Bone("LeftHand", Bone("LeftShoulder", spine, -0.2f, 0.25f, 0), -0.5f, 0, 0);
		Bone("RightHand", Bone("RightShoulder", spine, 0.2f, 0.25f, 0), 0.5f, 0, 0);
		Bone("LeftInnerBreast", spine, -0.1f, 0.1f, 0.1f);
		Bone("RightInnerBreast", spine, 0.1f, 0.1f, 0.1f);
		// raceName must match the race strings passed to CreateEmptyRecipe, "HumanFemale" and
		// "HumanMale".
		return new RaceData { name = name, raceName = name, racePrefab = root };
	}

	/// <summary>
	/// itemType on ItemTag is the item's name, which must match the item type names, the inventory
	/// typeName and the spawn names, "knife" and "gun".
	/// </summary>
	static GameObject Item(string name)
	{
		var item = Engine.Prefab(new GameObject(name, typeof(BoxCollider)));
		item.GetComponent<BoxCollider>().size = Vector3.one * 0.2f;
		item.AddComponent<ItemTag>().itemType = name;
		return item;
	}

	static void BuildUma()
	{
		SceneTools.CreateBasicScene();
		// The camera gets the MainCamera tag before AdjustMainCamera runs, so Camera.main finds
		// it.
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		SceneTools.AdjustMainCamera();

		// One controller serves both races and the avatar. Its "Idle" clip is the clipName the
		// left shoulder adjustment tests.
		var controller = new RuntimeAnimatorController
			{ name = "Locomotion", animationClips = new[] { new AnimationClip { name = "Idle" }, new AnimationClip { name = "Run" } } };
		// Each slot name expands to a Male and a Female slot, with FemaleLongHair appended: 7 × 2
		// + 1 = 15 slots, plus 10 overlays.
		string[] slots = { "Eyes", "Face", "Torso", "Hands", "InnerMouth", "Legs", "Feet" };
		string[] overlays = { "EyeOverlay", "EyeOverlayAdjust", "InnerMouth", "MaleHead02", "MaleEyebrow01", "MaleBody01",
			"FemaleHead01", "FemaleEyebrow01", "FemaleBody01", "Hair" };
		// These start null and are filled through ref parameters. The libraries come first, then
		// the context built from them; the avatar, the wizard GUI, the male recipe and each crowd
		// member share that context.
		RaceLibrary raceLibrary = null;
		SlotLibrary slotLibrary = null;
		OverlayLibrary overlayLibrary = null;
		UMAContext context = null;
		UMAGenerator generator = null;
		EnvironmentTools.InitializeLibraries(ref raceLibrary, ref slotLibrary, ref overlayLibrary,
			new[] { Race("HumanMale", controller), Race("HumanFemale", controller) },
			slots.SelectMany(s => new[] { "Male" + s, "Female" + s }).Append("FemaleLongHair").Select(s => new SlotData { slotName = s }).ToArray(),
			overlays.Select(o => new OverlayData { overlayName = o }).ToArray());
		EnvironmentTools.InitializeUMAContext(ref context, raceLibrary, slotLibrary, overlayLibrary);
		EnvironmentTools.InitializeUMAGenerator(Engine.Prefab(new GameObject("Generator", typeof(UMAGenerator))), ref generator);
		new GameObject("UMAWizard").AddComponent<UMAWGUIBase>().context = context;

		var avatar = AvatarTools.CreateUMA("Avatar", Vector3.zero, context, generator,
			AvatarTools.CreateEmptyRecipe("HumanFemale", new Color(0.8f, 0.6f, 0.5f), context), controller);
		var items = avatar.AddComponent<ItemManager>();
		// Each type has two states, paired by index. Away holds the item on Spine at (0, 0, -0.2),
		// behind the back. Use1 holds it in RightHand at no offset. Both states use a zero
		// rotation.
		items.itemTypes = new[] { "knife", "gun" }.Select(type => new ItemManager.ItemType
		{
			name = type, states = 2, hash = new[] { ItemManager.ITEM_STATE_AWAY, ItemManager.ITEM_STATE_USE1 },
			bone = new[] { "Spine", "RightHand" }, position = new[] { new Vector3(0, 0, -0.2f), Vector3.zero }, rotation = new Vector3[2]
		}).ToArray();
		var inventory = avatar.AddComponent<InventoryManager>();
		// The selector triggers find these slots by slotName and hash: key 1 picks "melee" and key
		// 2 picks "gun", which has hash 1.
		inventory.itemSlots.Add(new InventoryManager.ItemSlot { name = "melee", typeName = "knife", animParamAway = "Away", animParamUse1 = "Melee" });
		inventory.itemSlots.Add(new InventoryManager.ItemSlot { name = "gun", hash = 1, typeName = "gun", animParamAway = "Away", animParamUse1 = "Aim" });
		avatar.AddComponent<ItemSelector>().triggers = new[]
		{
			new SelectorTrigger { slotName = "melee", keyCode = KeyCode.Alpha1 },
			new SelectorTrigger { slotName = "gun", slotHash = 1, keyCode = KeyCode.Alpha2 }
		};
		avatar.AddComponent<ItemPickUpGUI>();
		// With a knife the right shoulder turns -2 on z; while the Idle clip plays the left
		// shoulder turns +2.
		avatar.AddComponent<SkeletalAdjust>().adjustments = new[]
		{
			new SkeletalAdjust.Adjustment { boneName = "RightShoulder", mask = SkeletalAdjust.MASK_ADJUST_IF_ITEM, itemTypeName = "knife", rotation = new Vector3(0, 0, -2) },
			new SkeletalAdjust.Adjustment { hash = 1, boneName = "LeftShoulder", mask = SkeletalAdjust.MASK_ADJUST_IF_ANIMATION, clipName = "Idle", rotation = new Vector3(0, 0, 2) }
		};
		avatar.AddComponent<MovingBreasts>();
		// Movement uses the animator variables Forward and Lateral. Both speeds are 1, LeftShift
		// is the run key with a run factor of 2, and Space and C drive the Jump and Crouch
		// variables.
		var shooter = avatar.AddComponent<ShooterController1>();
		shooter.forwardVariable = "Forward";
		shooter.lateralVariable = "Lateral";
		shooter.forwardSpeed = shooter.lateralSpeed = 1;
		shooter.runFactor = 2;
		shooter.run = KeyCode.LeftShift;
		shooter.animationsInPlace = true;
		shooter.jump = new AnimatorAction { enabled = true, keyCode = KeyCode.Space, variable = "Jump" };
		shooter.crouch = new AnimatorAction { enabled = true, keyCode = KeyCode.C, variable = "Crouch" };
		avatar.AddComponent<ThirdPersonCamera1>();
		avatar.AddComponent<AvatarDebug>();

		var spawner = new GameObject("Items");
		// The pool holds two knives and one gun; the spawner below names four items at four
		// points, in matching order.
		spawner.AddComponent<ItemPool>().itemsInPool = new[]
		{
			new ItemPool.ItemInPool { prefab = Item("knife"), capacity = 2 },
			new ItemPool.ItemInPool { prefab = Item("gun"), capacity = 1 }
		};
		var spawn = spawner.AddComponent<SpawnItems>();
		spawn.itemName = new[] { "knife", "knife", "gun", "gun" };
		// Each (x, z) pair becomes a root object at height 1: (0,1,1), (0,1,2.5), (2,1,0) and
		// (3,1,0), named SpawnPoint1 to SpawnPoint4.
		spawn.spawnPoint = new[] { (0f, 1f), (0f, 2.5f), (2f, 0f), (3f, 0f) }
			.Select((p, i) => Bone("SpawnPoint" + (i + 1), null, p.Item1, 1, p.Item2).gameObject).ToArray();
		spawn.spawnIfNotAvailable = spawn.makePickable = spawn.rotate = spawn.spawnOnStart = true;

		// The crowd uses its own threaded generator, apart from the avatar's generator.
		var threaded = new GameObject("ThreadedGenerator").AddComponent<UMAGeneratorThreaded>();
		threaded.textureMergePrefab = Engine.Prefab(new GameObject("TextureMerge", typeof(TextureMerge))).transform;
		var crowd = new GameObject("Crowd").transform;
		var loader = Bone("AutoLoader", crowd, 0, 0, 0).gameObject.AddComponent<AutoLoaderController>();
		// Near1 and Near2 are about 5.8 units from the origin, where the avatar starts, so they
		// fall inside the 10 spawn range. Far, 40 units away, lies past the 15 destroy range.
		loader.spawnRange = 10;
		loader.destroyRange = 15;
		loader.checkInterval = 0.5f;
		loader.umaGenerator = threaded;
		// All three crowd members share this one male recipe.
		var male = AvatarTools.CreateEmptyRecipe("HumanMale", new Color(0.6f, 0.45f, 0.35f), context);
		foreach (var (name, x, z) in new[] { ("Near1", 3, -5), ("Near2", -3, -5), ("Far", 0, -40) })
		{
			var member = Bone(name, crowd, x, 0, z).gameObject.AddComponent<AutoLoaderAvatar>();
			member.context = context;
			member.umaRecipe = male;
		}
	}
}
