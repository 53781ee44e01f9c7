// The avatar library's jobs (22-30), played through its example scene "UMA".
using System.Linq;
using UMA;
using UMA.PowerTools;
using UMA.UMAWizard;
using UMA.UMAWizard.Actions;
using UMA.UMAWizard.Items;
using UMA.UMAWizard.Races;
using UMA.UMAWizard.Scene;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads the example scene "UMA" and checks one job of the library through its
/// components, mostly on the object named "Avatar". Dispose quits the game after each test.
/// </summary>
public class UmaTests : GameTest
{
	/// <summary>
	/// The avatar is looked up by name on every use, so after a reload it finds the new object, and
	/// null when no scene is loaded.
	/// </summary>
	static GameObject Avatar => GameObject.Find("Avatar");
	static Transform Bone(string name) => AvatarTools.GetBoneTransform(Avatar, name);
	static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
	/// <summary>
	/// The 1e-3 tolerance absorbs float error in positions computed through transform chains.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 1e-3f;
	/// <summary>
	/// The action runs on a pool thread, and the result is true only if it finishes within 5000 ms.
	/// A hung Flush therefore fails the assert instead of blocking the test run.
	/// </summary>
	static bool ReturnsSoon(System.Action act) => System.Threading.Tasks.Task.Run(act).Wait(5000);

	/// <summary>A wizard panel: shows a tool in its OnGUI and keeps what the player picked.</summary>
	class Panel : MonoBehaviour
	{
		internal System.Func<string> tool;
		internal string picked;
		/// <summary>
		/// The ?? keeps the first non-null result. The tool runs on every GUI pass until it returns
		/// a value, and after that picked no longer changes.
		/// </summary>
		void OnGUI() => picked = picked ?? tool();
	}

	public override void Dispose()
	{
		Do("quit");
		base.Dispose();
	}

	[Fact]
	public void AvatarIsBuiltFromAnEmptyRecipeAndItsShapeReadsBack()
	{
		// The 0.2 s wait lets the avatar be built from its recipe before its renderer and slots
		// are checked.
		Do("load UMA", "wait 0.2");
		var data = Avatar.GetComponent<UMAData>();
		Assert.True(data.myRenderer.enabled);
		Assert.Equal("FemaleEyes FemaleFace FemaleTorso FemaleHands FemaleInnerMouth FemaleLegs FemaleFeet",
			string.Join(" ", data.umaRecipe.slotDataList.Select(s => s.slotName)));
		// In the slot list above, index 2 is FemaleTorso and index 6 is FemaleFeet. They share one
		// overlay list object, not two equal lists.
		Assert.Same(data.umaRecipe.slotDataList[2].GetOverlayList(), data.umaRecipe.slotDataList[6].GetOverlayList());
		var gui = Find<UMAWGUIBase>();
		Assert.True(gui.SelectAvatar(Avatar) && gui.IsFemale());
		// Long hair added with a null overlay argument becomes an eighth slot, index 7, whose
		// first overlay is "Hair".
		Assert.True(gui.AddSlotAndOverlayToAvatar("FemaleLongHair", null));
		Assert.Equal("Hair", data.umaRecipe.slotDataList[7].GetOverlayList()[0].overlayName);
		var shapes = gui.GetAvatarShapeValues();
		Assert.Equal(0.55f, shapes[36]);
		// The 46 values run from 0/50 to 45/50 = 0.9 and must read back exactly, in the same
		// order.
		gui.SetAvatarShapeValues(Enumerable.Range(0, 46).Select(i => i / 50f).ToArray());
		Assert.Equal(Enumerable.Range(0, 46).Select(i => i / 50f), gui.GetAvatarShapeValues());
		Do("wait 0.1");
		// "Crowd" is not a selectable avatar, so selection returns false.
		Assert.False(gui.SelectAvatar(GameObject.Find("Crowd")));
	}

	[Fact]
	public void ItemTouchedIsPickedWithEAndCarriedWithKey1()
	{
		// Walking forward for 1 s reaches the first knife, which raises the pick prompt.
		Assert.Contains("Pick knife?", Do("load UMA", "wait 0.2", "key w 1", "look"));
		Do("key e", "wait 0.1");
		// After E, the knife sits in the "melee" slot and hangs on the Spine bone.
		var slot = Avatar.GetComponent<InventoryManager>().FindItemSlot("melee");
		var knife = slot.addItem.itemInstance;
		Assert.Equal("Spine", knife.transform.parent.name);
		var animator = Avatar.GetComponentInChildren<Animator>();
		// Key 1 toggles the knife. The first press moves it to RightHand and sets Melee; the
		// second moves it back to Spine and sets Away.
		Do("key 1");
		Assert.Equal("RightHand", knife.transform.parent.name);
		Assert.True(animator.GetBool("Melee") && !animator.GetBool("Away"));
		Do("key 1");
		Assert.Equal("Spine", knife.transform.parent.name);
		Assert.True(animator.GetBool("Away") && !animator.GetBool("Melee"));
		// A second knife is offered, but picking it leaves a single inventory entry.
		Assert.Contains("Pick knife?", Do("key w 2", "look"));
		Do("key e", "wait 0.1");
		Assert.Single(Avatar.GetComponent<InventoryManager>().entries);
		// Even with repeated items allowed, picking spawned item 1 keeps a single AddItem
		// component.
		Avatar.GetComponent<InventoryManager>().allowRepeatedItems = true;
		Avatar.GetComponent<ItemManager>().PickItem(Find<SpawnItems>().spawnedItems[1]);
		Do("wait 0.1");
		Assert.Single(Avatar.GetComponents<AddItem>());
	}

	[Fact]
	public void PoolFillsAndSpawnerPlacesItsItemsTurning()
	{
		Do("load UMA", "wait 0.1");
		var pool = Find<ItemPool>();
		var items = Find<SpawnItems>().spawnedItems;
		// The spawner made four items: two knives and a gun taken from the pool, plus one gun
		// cloned outside it. The pools hold 2 knives and 1 gun.
		Assert.Equal("knife knife gun gun(Clone)_not_in_pool", string.Join(" ", items.Select(i => i.name)));
		Assert.Equal(new[] { 2, 1 }, pool.itemsInPool.Select(p => p.pool.Length));
		Assert.True(Near(new Vector3(0, 1, 2.5f), items[1].transform.position) && items[1].GetComponent<PickItem>());
		var turn = items[0].transform.rotation;
		Do("wait 0.5");
		// Over 0.5 s the spinning item turns about 60 degrees, compared to one decimal place.
		Assert.Equal(60, Quaternion.Angle(turn, items[0].transform.rotation), 1);
		// A pooled knife goes back into the pool and is deactivated. The clone has no pool, so it
		// is refused.
		Assert.True(pool.PlaceInPool(items[0]) && !pool.PlaceInPool(items[3]));
		Assert.False(items[0].activeSelf);
		// The returned knife comes out again as the same object. The other knife is still out in
		// the scene, so the next request gets null.
		Assert.Same(items[0], pool.GetFromPool("knife", true));
		Assert.Null(pool.GetFromPool("knife", true));
	}

	[Fact]
	public void SkeletalAdjustTurnsBonesOnTheirConditions()
	{
		Do("load UMA", "wait 0.1");
		// Both shoulder rotations are captured before the adjustments have run for long.
		Quaternion right = Bone("RightShoulder").localRotation, left = Bone("LeftShoulder").localRotation;
		Do("wait 0.2");
		// With nothing held, only the left shoulder is turned. Walking, picking up and drawing the
		// knife makes the right shoulder turn too.
		Assert.Equal(right, Bone("RightShoulder").localRotation);
		Assert.NotEqual(left, Bone("LeftShoulder").localRotation);
		Do("key w 1", "key e", "key 1");
		Assert.NotEqual(right, Bone("RightShoulder").localRotation);
	}

	[Fact]
	public void BreastBonesSwingAndStretch()
	{
		Do("load UMA", "wait 0.1");
		var breast = Bone("RightInnerBreast");
		var rotation = breast.rotation;
		Do("wait 0.5");
		Assert.NotEqual(rotation, breast.rotation);
		var scale = breast.localScale;
		// At rest the bone is stretched more on x than on y, with y above 1 and z below 1.
		Assert.True(scale.x > scale.y && scale.y > 1 && scale.z < 1);
		var breasts = Avatar.GetComponent<MovingBreasts>();
		breasts.sideStretch = 0.4f;
		// The dirty flag makes the next update copy the new sideStretch into the jiggle bones of
		// both breasts.
		breasts.dirty = true;
		Do("wait 0.1");
		Assert.Equal(0.4f, breast.GetComponent<JiggleBone>().sideStretch);
		Assert.Equal(0.4f, Bone("LeftInnerBreast").GetComponent<JiggleBone>().sideStretch);
		// The copy ends with exactly one JiggleBone on its breast bone, not a second one added on
		// top of the copied component.
		var copy = Object.Instantiate(Avatar);
		Do("wait 0.1");
		Assert.Single(AvatarTools.GetBoneTransform(copy, "RightInnerBreast").GetComponents<JiggleBone>());
	}

	[Fact]
	public void KeysMoveTheAvatarAndTheCameraFollowsTheHead()
	{
		// The avatar walks for 1 s, runs with shift for 1 s, then crouches, and ends at z = 3.15.
		Do("load UMA", "wait 0.1", "key w 1", "key leftshift+w 1", "key c");
		var animator = Avatar.GetComponentInChildren<Animator>();
		Assert.Equal(3.15f, animator.transform.position.z, 2);
		Assert.True(animator.GetBool("Crouch") && !animator.applyRootMotion && !Avatar.GetComponentInChildren<Locomotion>().enabled);
		// The camera sits one unit behind the head along -z.
		Assert.True(Near(Bone("Head").position + new Vector3(0, 0, -1), GameObject.Find("Avatar/PlayerCamera").transform.position));
		var camera = Avatar.GetComponent<ThirdPersonCamera1>();
		// Setting both limits to 30 fixes the pitch at 30 degrees. After the avatar moves to (2,
		// 0, 0), the camera offset is the -z unit vector turned 30 degrees about x.
		camera.yMinLimit = camera.yMaxLimit = 30;
		Avatar.transform.position = new Vector3(2, 0, 0);
		Do("wait 0.1");
		Assert.True(Near(Bone("Head").position + Quaternion.Euler(30, 0, 0) * new Vector3(0, 0, -1), camera.thirdPersonCamera.transform.position));
	}

	[Fact]
	public void AvatarDebugShowsTheClips()
	{
		Do("load UMA", "wait 0.1");
		var debug = Avatar.GetComponent<AvatarDebug>();
		debug.configure = true;
		Do("wait 0.1");
		Assert.Equal("Idle", debug.currentMecanimState);
		Assert.Equal(new[] { "Idle", "Run" }, debug.clipname);
		// With an empty controller, clipname empties but currentMecanimState stays "Idle".
		debug.animator.runtimeAnimatorController = new RuntimeAnimatorController { name = "Empty" };
		Do("wait 0.1");
		Assert.Equal("Idle", debug.currentMecanimState);
		Assert.Empty(debug.clipname);
	}

	[Fact]
	public void AutoLoaderShowsNearAvatarsAndHidesThoseThatGoAway()
	{
		Do("load UMA");
		var loader = Find<AutoLoaderController>();
		var heard = new System.Collections.Generic.List<string>();
		// Each event is recorded as name and message, so their order can be checked.
		loader.onAvatarChanged += (avatar, message) => heard.Add(avatar.name + " " + message);
		Do("wait 1");
		Assert.Equal(new[] { "Near1 Showing", "Near1 Show" }, heard.Where(h => h.StartsWith("Near1")));
		AutoLoaderAvatar near = GameObject.Find("Crowd/Near1").GetComponent<AutoLoaderAvatar>(), far = GameObject.Find("Crowd/Far").GetComponent<AutoLoaderAvatar>();
		// Near1 and one other avatar are visible. "Far" has no UMA data until it comes close.
		Assert.Equal(2, loader.visibleCount);
		Assert.True(near.umaData.myRenderer.enabled && near.umaData.umaRoot.GetComponent<RootMotionHandler>());
		Assert.Null(near.umaData.umaRoot.GetComponent<Locomotion>());
		Assert.False(AvatarTools.IsFemale(near.gameObject));
		Assert.Null(far.umaData);
		// The two distances are swapped. Near1's root is destroyed and Far is shown, so the count
		// stays at 2.
		near.transform.position = new Vector3(0, 0, 30);
		far.transform.position = new Vector3(0, 0, -3);
		Do("wait 1");
		Assert.True(near.umaData.umaRoot == null && far.umaData.myRenderer.enabled);
		Assert.Equal(2, loader.visibleCount);
		var generator = Find<UMAGeneratorThreaded>();
		// With the generator disabled, Near1 comes back into range but is not built: firstBake is
		// still set and there is no animator.
		generator.enabled = false;
		heard.Clear();
		near.transform.position = new Vector3(3, 0, -5);
		Do("wait 1");
		Assert.True(near.umaData.firstBake && !near.umaData._hasUpdatedBefore && !near.umaData.animator);
		// Unregistering Near1 while it is pending, then re-enabling the generator, destroys it.
		// Only "Showing" was heard for it, never "Show".
		loader.UnRegisterAutoLoaderAvatar(near);
		generator.enabled = true;
		Do("wait 0.1");
		Assert.True(near == null);
		Assert.Equal(new[] { "Near1 Showing" }, heard);
	}

	[Fact]
	public void GeneratorBuildsSingleThreadedAndItsAbortLetsTheWorkerGoOn()
	{
		Do("load UMA");
		var generator = Find<UMAGeneratorThreaded>();
		// In single-threaded mode, the two near avatars are built within 1 s.
		generator.runSingleThreaded = true;
		Do("wait 1");
		Assert.Equal(2, Find<AutoLoaderController>().visibleCount);
		generator.runSingleThreaded = false;
		generator.Flush();
		GameObject.Find("Crowd/Far").transform.position = Vector3.zero;
		Do("wait 1");
		Assert.Equal(3, Find<AutoLoaderController>().visibleCount);
		generator.runSingleThreaded = true;
		// Flush must return within 5 s on a copied generator, on a disabled generator and after
		// re-enabling.
		Assert.True(ReturnsSoon(Object.Instantiate(generator).Flush));
		generator.enabled = false;
		Assert.True(ReturnsSoon(generator.Flush));
		generator.enabled = true;
		Assert.True(ReturnsSoon(generator.Flush));
		generator.enabled = false;
		generator.runSingleThreaded = false;
		generator.enabled = true;
		// After those flushes, in threaded mode, moving Far away and back still ends with 3
		// avatars visible.
		GameObject.Find("Crowd/Far").transform.position = new Vector3(0, 0, -40);
		Do("wait 1");
		GameObject.Find("Crowd/Far").transform.position = Vector3.zero;
		Do("wait 1");
		Assert.Equal(3, Find<AutoLoaderController>().visibleCount);
	}

	[Fact]
	public void PresetsLoadAndTransferAndToolsGiveTheirResults()
	{
		var look = Do("load UMA", "wait 0.1", "look");
		Assert.Contains("camera at (0.0, 1.0, 10.0)", look);
		var breasts = Avatar.GetComponent<MovingBreasts>();
		var preset = new Defaults.Action_MovingBreasts();
		// The preset reads the component, only bMass is changed, and the values are written back.
		preset.LoadExisting(breasts);
		preset.bMass = 0.7f;
		preset.TransferValues(breasts);
		Assert.Equal(0.7f, breasts.bMass);
		var types = new EditorParams.ItemManagerParams();
		types.LoadExisting(Avatar.GetComponent<ItemManager>());
		types.TransferValues(Avatar.GetComponent<ItemManager>());
		// For the argument 1, the item types come out as knife and gun with states 0 and 1.
		types.GetTypesAndStates(1, out var names, out var states);
		Assert.Equal(new[] { "knife", "gun" }, names);
		Assert.Equal(new[] { 0, 1 }, states);

		var sliders = Enumerable.Repeat(1.95f, 46).ToArray();
		// Randomizing the head section from 1.95 leaves slider 45 between 1.85 and 2.
		Humanoid.RandomizeShapeControls(sliders, Humanoid.SHAPE_SECTION_HEAD, true);
		Assert.InRange(sliders[45], 1.85f, 2);
		var context = Find<UMAContext>();
		EnvironmentTools.LoadPreviewResources(out var previews, out var textures, context.slotLibrary);
		// The previews map gives each slot name's index into the textures array.
		Assert.Equal("FemaleFace", textures[previews["FemaleFace"]].name);
		// With no selection passed in, no slot is returned.
		Assert.Null(GUITools.ShowAllSlotPreviews(context.slotLibrary, null, null, textures));
		// GUI tools are called inside OnGUI, where a GUI pass is running. The panel's picked value
		// holds what "Select" returned.
		var panel = new GameObject("Panel").AddComponent<Panel>();
		panel.tool = () =>
		{
			GUITools.ShowHumanShapeControls(sliders, true, Humanoid.SHAPE_SECTION_HEAD);
			return GUITools.ProposeOverlaysInLibrary(context.overlayLibrary, "", null, new[] { 1, 3, 2, 2, 2, 2, 2, 2, 2, 2 }, 2);
		};
		// Carriage returns are stripped so that "EyeOverlay\n" marks a line holding only that
		// name. EyeOverlayAdjust is offered, but plain EyeOverlay is not.
		look = Do("wait 0.1", "look").Replace("\r", "");
		Assert.Contains("Eye rotation", look);
		Assert.DoesNotContain("EyeOverlay\n", look);
		Do("click Select");
		Assert.Equal("EyeOverlayAdjust", panel.picked);
		int axis = 4;
		float adjust = 0.5f;
		// Called with axis 4 and adjust 0.5, the control reports a change and leaves axis at 1 and
		// adjust at 0.
		Assert.True(GUITools.FriendlyTransformControls("Turn", ref axis, ref adjust, -1, 1) && axis == 1 && adjust == 0);

		Assert.True(Near(new Vector3(10, 0, 10), GameObject.Find("Basic Scene/Floor").GetComponent<MeshFilter>().sharedMesh.vertices[2]));
		SceneTools.DrawGUIRectangle(new Rect(0, 0, 10, 10), Color.green);
		// The first draw gives the box a green background texture. The red draw then reuses that
		// same texture object.
		Assert.Equal(Color.green, GUI.skin.box.normal.background.GetPixel(0, 0));
		var box = GUI.skin.box.normal.background;
		SceneTools.DrawGUIRectangle(new Rect(0, 0, 10, 10), Color.red);
		Assert.Same(box, GUI.skin.box.normal.background);
		var data = Avatar.GetComponent<UMAData>();
		// Swapping overlays 0 and 1 brings EyeOverlayAdjust to the front. Removing slot 0 then
		// makes FemaleFace the first slot.
		EnvironmentTools.SwapOverlay(data.umaRecipe.slotDataList[0].GetOverlayList(), 0, 1);
		Assert.Equal("EyeOverlayAdjust", data.umaRecipe.slotDataList[0].GetOverlayList()[0].overlayName);
		EnvironmentTools.RemoveSlot(data, 0);
		Assert.Equal("FemaleFace", data.umaRecipe.slotDataList[0].slotName);
		AvatarTools.PinToPlace(Avatar, true);
		Assert.True(AvatarTools.CheckIfPinned(Avatar));
		Assert.Contains("RightInnerBreast", AvatarTools.GetAllBoneNames(Avatar));
		Assert.Equal("Run", AvatarTools.GetAnimatorClips(Avatar.GetComponentInChildren<Animator>())[1].name);
		// With the argument 1, the threaded copy of a red 4 by 2 texture reports 2 by 1, and its
		// pixels stay red.
		var threaded = new Texture2DThreaded(GUITools.MakeTex(4, 2, Color.red), 1);
		Assert.Equal((2, 1, Color.red), (threaded.width, threaded.height, (Color)threaded.data[1]));
	}
}
