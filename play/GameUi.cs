// The Game scene's UI layer: the DF-GUI controls the game's scripts use, as Unity's editor would link them.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the UI under "UI" (dfGUIManager, ReloadUI, UIManager, EasyTouch) and the NPC camera.
	/// pcPosition is the PC's camera stop (UIManager.pcPosition, the "pc" nav button turns the PC on);
	/// weedCam and customerCam are the "weed" and "register" nav buttons' camera targets. Returns the
	/// UIManager, and in tutorial the TutorialUI for Tutorial.tut (built inactive, intro text set).
	/// </summary>
	internal static UIManager BuildGameUi(Transform pcPosition, Transform weedCam, Transform customerCam, out TutorialUI tutorial)
	{
		// Every control below hangs from this root, which holds the dfGUIManager, ReloadUI,
		// UIManager and EasyTouch on one object.
		var root = new GameObject("UI", typeof(dfGUIManager), typeof(ReloadUI));
		var r = root.transform;
		var ui = root.AddComponent<UIManager>();
		ui.easyTouch = root.AddComponent<EasyTouch>();
		ui.pcPosition = pcPosition;

		// Side bar: stock, cash, level, cup, navigation, settings and links; slides in with the controls.
		var sn = Ctl<dfPanel>("SideNav", r);
		// Hidden at start; the slide-in tween makes it visible only when it completes.
		sn.IsVisible = false;
		var side = ui.sideNav = On<SideNav>(sn);
		var t = sn.transform;
		side.weedText = Label("Stock", t);
		side.cashText = Label("Money", t);
		side.xpLevel = Label("Level", t);
		side.xpText = Label("XP", t);
		side.cup = Sprite("Cup", t, "cup");
		// Slide-in moves the panel from 300 to the left to its place and ends visible; slide-out
		// does the reverse and ends hidden.
		side.slideIn = Slide(sn, new Vector3(-300, 0, 0), Vector3.zero, true);
		side.slideOut = Slide(sn, Vector3.zero, new Vector3(-300, 0, 0), false);
		// Each nav button takes the sprite "nav_" plus its id, so "pc" gives "nav_pc", along with
		// its camera target.
		side.buttons = new[] { Nav("NavWeed", "weed", weedCam, t), Nav("NavPc", "pc", pcPosition, t), Nav("NavRegister", "register", customerCam, t) };
		// A fade of the cash label from 0 to 1 opacity over half a second.
		ui.showCashText = Fade(side.cashText, 0, 1);
		foreach (var id in new[] { "sound", "music", "video" })
		{
			// Each toggle is a sprite named from its id with the first letter raised, so "sound"
			// gives "Sound"; its button field is that same sprite.
			var toggle = On<ToggleScript>(Ctl<dfSprite>(char.ToUpper(id[0]) + id.Substring(1), t));
			toggle.id = id;
			toggle.button = toggle.GetComponent<dfSprite>();
		}
		On<RateButton>(Button("Rate", t, "Rate us"));
		// More Games and Ad hand their clicks to PlatformSpecific, while Rate carries a RateButton
		// instead.
		Button("MoreGames", t, "More Games").Click += (c, e) => PlatformSpecific.GamesAction();
		var ad = Button("Ad", t);
		ad.BackgroundSprite = "ad";
		ad.Click += (c, e) => PlatformSpecific.AdvertisementAction();
		On<AppleDisable>(ad);
		// The logo starts as "logo_leaf", with "logo" as its SwapImage alternative.
		On<SwapImage>(Sprite("Logo", t, "logo_leaf")).alternativeImage = "logo";
		var invite = Button("Invite", t);
		On<InviteFriends>(invite).button = invite;

		// The power button sits under the root rather than in the side bar, and starts inactive.
		var power = Button("Power", r, "Power");
		ui.powerButton = On<PowerButton>(power);
		power.gameObject.SetActive(false);

		// The PC: tabs and pages 0 mail, 1-3 shops (each with its preview), 4 cash.
		var pc = Ctl<dfPanel>("PC", r);
		var pcNav = ui.pcNav = On<PcNav>(pc);
		// Five tabs, each button named and labelled with the same word; tab i goes with pages[i]
		// below.
		pcNav.tabs = new[] { "Mail", "Seeds", "Supplies", "Merch", "Cash" }.Select(n => (dfControl)Button(n, pc.transform, n)).ToArray();
		var mail = Ctl<dfPanel>("MailPage", pc.transform);
		pcNav.mail = Label("MailText", mail.transform);
		// One Pack prefab, built with no parent, serves all three shops as their itemPack.
		var pack = Button("Pack", null);
		On<Pack>(pack).button = pack;
		Engine.Prefab(pack.gameObject);
		var cash = Ctl<dfPanel>("CashPage", pc.transform);
		var amounts = new[] { "1,500", "5,000", "30,000", "200,000" };
		// Four cash packs, Cash1 to Cash4, each with an amount label such as "Cash1Amount" reading
		// "1,500 Cash Money".
		pcNav.cashPacks = amounts.Select((a, i) => Button("Cash" + (i + 1), cash.transform)).ToArray();
		for (int i = 0; i < 4; i++) Label("Cash" + (i + 1) + "Amount", pcNav.cashPacks[i].transform, amounts[i] + " Cash Money");
		pcNav.offerWall = Button("OfferWall", cash.transform, "Free Cash Money");
		// Pages in tab order; ShopPage returns each shop page's GameObject.
		pcNav.pages = new[] { mail.gameObject, ShopPage("SeedShop", pc, Shop.Type.Seed, pack), ShopPage("SupplyShop", pc, Shop.Type.Supply, pack),
			ShopPage("MerchShop", pc, Shop.Type.Merch, pack), cash.gameObject };
		pc.gameObject.SetActive(false);

		// Inventory with its item prefabs, and the block layer behind it and the level-up screen.
		var inv = Ctl<dfPanel>("Inventory", r);
		var inventory = ui.inventoryUI = On<InventoryUI>(inv);
		// Item builds each inventory entry as a prefab button with name and count labels, and the
		// seed and supply items wire the same three fields.
		var supplyItem = Item("SupplyItem", out var title, out var count);
		var si = On<SupplyItem>(supplyItem);
		si.button = supplyItem; si.title = title; si.quantity = count;
		inventory.supplyItem = supplyItem.gameObject;
		var seedItem = Item("SeedItem", out title, out count);
		var se = On<SeedItem>(seedItem);
		se.button = seedItem; se.title = title; se.quantity = count;
		inventory.seedItem = seedItem.gameObject;
		var toShop = Button("ToShop", null, "Shop");
		On<ShopButton>(toShop).button = toShop;
		// The shop button becomes a prefab, and the inventory holds what Engine.Prefab returns.
		inventory.shopButton = Engine.Prefab(toShop.gameObject);
		inv.gameObject.SetActive(false);
		// The block panel carries TouchBlockEvents and starts inactive.
		var block = Ctl<dfPanel>("Block", r);
		On<TouchBlockEvents>(block);
		ui.block = block.gameObject;
		block.gameObject.SetActive(false);

		var pm = Ctl<dfPanel>("PlantMenu", r);
		var plant = ui.plantMenu = On<PlantMenu>(pm);
		plant.info = Label("PlantInfo", pm.transform);
		var potMenu = Ctl<dfPanel>("PotMenu", pm.transform);
		plant.potMenu = potMenu.gameObject;
		plant.plant = Button("Plant", potMenu.transform, "Plant");
		// The Remove Pot button carries its own RemovePotButton, while the other menu buttons are
		// stored on PlantMenu.
		On<RemovePotButton>(Button("RemovePot", potMenu.transform, "Remove Pot"));
		var weedMenu = Ctl<dfPanel>("WeedMenu", pm.transform);
		plant.weedMenu = weedMenu.gameObject;
		plant.water = Button("Water", weedMenu.transform, "Water");
		plant.supplies = Button("AddSupply", weedMenu.transform, "Supplies");
		plant.harvest = Button("Harvest", weedMenu.transform, "Harvest");
		pm.gameObject.SetActive(false);

		var lv = Ctl<dfPanel>("LevelUp", r);
		ui.levelUp = On<LevelUpUI>(lv);
		Label("LevelUpTitle", lv.transform, "Level Up!");
		ui.levelUp.level = Label("NewLevel", lv.transform);
		lv.gameObject.SetActive(false);

		// The customer screen, looking at the customer through the NPC camera.
		var npc = new GameObject("NPCCam", typeof(Camera));
		// The NPC camera starts disabled and outside the UI root; NPCCam gets an offset of 0.7 on
		// z and a 180-degree turn about y.
		npc.GetComponent<Camera>().enabled = false;
		var npcCam = npc.AddComponent<NPCCam>();
		npcCam.position = new Vector3(0, 0, 0.7f);
		npcCam.rotation = new Vector3(0, 180, 0);
		var cu = Ctl<dfPanel>("Customer", r);
		var customer = ui.customerUI = On<CustomerUI>(cu);
		t = cu.transform;
		customer.customerName = Label("CustomerName", t);
		customer.dialogue = Label("Dialogue", t);
		customer.loyalty = Label("Loyalty", t);
		customer.satisfaction = Label("Satisfaction", t);
		customer.time = Label("TimeLeft", t);
		var sell = Button("Sell", t, "Sell");
		// Sell uses the "btn_sell" sprite; Sell and Reject each carry their script with the button
		// linked back.
		sell.BackgroundSprite = "btn_sell";
		customer.sell = On<SellButton>(sell);
		customer.sell.button = sell;
		var reject = Button("Reject", t, "Reject");
		customer.reject = On<RejectButton>(reject);
		customer.reject.button = reject;
		customer.npcCam = npcCam;
		cu.gameObject.SetActive(false);

		var message = Label("Message", r);
		// The message label starts hidden and becomes InfoUI's label.
		message.IsVisible = false;
		ui.infoUI = On<InfoUI>(message);
		ui.infoUI.label = message;

		var dl = Ctl<dfPanel>("Dialog", r);
		var dialog = ui.dialog = On<Dialog>(dl);
		dialog.title = Label("DialogTitle", dl.transform);
		dialog.text = Label("DialogText", dl.transform);
		// Both OK and No carry a DialogButton.
		dialog.yes = On<DialogButton>(Button("DialogYes", dl.transform, "OK"));
		dialog.no = On<DialogButton>(Button("DialogNo", dl.transform, "No"));
		dl.gameObject.SetActive(false);

		var events = ui.eventUI = new GameObject("Events").AddComponent<EventNotificationUI>();
		// SetParent with false keeps the events object's local transform under the root.
		events.transform.SetParent(r, false);
		events.thieves = Sprite("ThiefAlert", events.transform, "thief");
		events.mites = Sprite("MiteAlert", events.transform, "mites");
		events.mold = Sprite("MoldAlert", events.transform, "mold");
		// All three alerts start hidden.
		events.thieves.IsVisible = events.mites.IsVisible = events.mold.IsVisible = false;

		// Plant statuses live under liveUI, copies of the weedStatus prefab.
		ui.liveUI = new GameObject("LiveUI");
		ui.liveUI.transform.SetParent(r, false);
		// The status panel is built with no parent, since Engine.Prefab keeps it outside the scene
		// as weedStatus.
		var st = Ctl<dfPanel>("Status", null);
		var status = On<WeedStatus>(st);
		status.water = Sprite("WaterLevel", st.transform, "bar_water");
		status.growth = Sprite("Growth", st.transform, "bar_growth");
		status.time = Label("GrowTime", st.transform);
		status.infection = Sprite("Infection", st.transform, "");
		status.infection.IsVisible = false;
		ui.weedStatus = Engine.Prefab(st.gameObject);

		// Stats: shown for a while by a tap on the world's stats object; hide's end is linked to OnHide.
		var stats = new GameObject("StatManager").AddComponent<StatManager>();
		stats.transform.SetParent(r, false);
		var main = stats.main = Ctl<dfPanel>("StatsPanel", stats.transform);
		// The panel starts disabled; show and hide are half-second opacity fades.
		main.enabled = false;
		stats.show = Fade(main, 0, 1);
		stats.hide = Fade(main, 1, 0);
		stats.hide.TweenCompleted += tween => stats.OnHide();
		t = main.transform;
		stats.profitLabel = Label("Profit", t);
		stats.harvestLabel = Label("Harvested", t);
		stats.servedLabel = Label("Served", t);
		stats.rejectedLabel = Label("Rejected", t);
		stats.satisfactionLabel = Label("OverallSatisfaction", t);
		// The labels with a trailing T hold today's figures, matching their "Today" names.
		stats.profitLabelT = Label("TodayProfit", t);
		stats.harvestLabelT = Label("TodayHarvested", t);
		stats.servedLabelT = Label("TodayServed", t);
		stats.rejectedLabelT = Label("TodayRejected", t);
		stats.reputationLabelT = Label("TodayReputation", t);

		var tp = Ctl<dfPanel>("TutorialPanel", r);
		tutorial = On<TutorialUI>(tp);
		// The tutorial panel opens with welcome text, fades in and out over half a second, and
		// starts inactive.
		tutorial.title = Label("TutorialTitle", tp.transform, "Welcome!");
		tutorial.description = Label("TutorialText", tp.transform, "This is your very own weed shop. Let's take a quick look around.");
		tutorial.fadeIn = Fade(tp, 0, 1);
		tutorial.fadeOut = Fade(tp, 1, 0);
		tp.gameObject.SetActive(false);
		return ui;
	}

	/// <summary>
	/// Builds one shop page under the PC: a Shop of the given type with the shared pack, and a
	/// preview named after the page, such as "SeedShopPreview".
	/// </summary>
	static GameObject ShopPage(string name, dfControl pc, Shop.Type type, dfButton pack)
	{
		var page = Ctl<dfPanel>(name, pc.transform);
		var shop = On<Shop>(page);
		shop.type = type;
		shop.itemPack = pack.gameObject;
		var preview = shop.preview = On<Preview>(Ctl<dfPanel>(name + "Preview", page.transform));
		var info = preview.infoPanel = Ctl<dfPanel>("ItemInfo", preview.transform);
		var t = info.transform;
		preview.title = Label("Title", t);
		preview.desc = Label("Description", t);
		preview.cash = Label("Price", t);
		preview.weed = Label("Yield", t);
		preview.time = Label("Minutes", t);
		preview.bgr1 = Sprite("Bgr1", t, "bgr1");
		preview.bgr2 = Sprite("Bgr2", t, "bgr2");
		var badge = Sprite("Badge", t, "circle");
		preview.circle = badge.gameObject;
		preview.quantity = Label("Owned", badge.transform);
		// The owned-count badge starts inactive.
		preview.circle.SetActive(false);
		preview.buyButton = Button("Buy", preview.transform);
		preview.buyButton.BackgroundSprite = "btn_buy";
		On<BuyButton>(preview.buyButton);
		return page.gameObject;
	}

	/// <summary>
	/// Creates a GameObject of that name holding control T. A null parent leaves it at the root, as
	/// a prefab needs, and SetParent with false keeps its local transform.
	/// </summary>
	static T Ctl<T>(string name, Transform parent) where T : dfControl
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Adds the component to the GameObject of an existing control.
	/// </summary>
	static T On<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();

	/// <summary>
	/// Label, Button and Sprite each create a control through Ctl and set its text or sprite; text
	/// defaults to empty.
	/// </summary>
	static dfLabel Label(string name, Transform parent, string text = "")
	{
		var label = Ctl<dfLabel>(name, parent);
		label.Text = text;
		return label;
	}

	static dfButton Button(string name, Transform parent, string text = "")
	{
		var button = Ctl<dfButton>(name, parent);
		button.Text = text;
		return button;
	}

	static dfSprite Sprite(string name, Transform parent, string sprite)
	{
		var s = Ctl<dfSprite>(name, parent);
		s.SpriteName = sprite;
		return s;
	}

	/// <summary>A prefab item: a button with its name and count labels.</summary>
	static dfButton Item(string name, out dfLabel title, out dfLabel count)
	{
		// Built with no parent because Engine.Prefab turns it into a prefab.
		var button = Button(name, null);
		title = Label("ItemName", button.transform);
		count = Label("ItemCount", button.transform);
		Engine.Prefab(button.gameObject);
		return button;
	}

	/// <summary>
	/// Makes a nav button with the sprite "nav_" plus the id, and its NavButton linked to the id,
	/// the target and the button itself.
	/// </summary>
	static NavButton Nav(string name, string id, Transform target, Transform parent)
	{
		var button = Button(name, parent);
		button.BackgroundSprite = "nav_" + id;
		var nav = On<NavButton>(button);
		nav.id = id;
		nav.target = target;
		nav.button = button;
		return nav;
	}

	static dfTweenFloat Fade(dfControl c, float from, float to)
	{
		// Tweens the control's Opacity between the two values over 0.5 seconds; the tween sits on
		// the control's own object.
		var tween = On<dfTweenFloat>(c);
		tween.Target = c;
		tween.MemberName = "Opacity";
		tween.StartValue = from;
		tween.EndValue = to;
		tween.Length = 0.5f;
		return tween;
	}

	/// <summary>Moves the control in one frame; then it is seen (slid in) or not (slid out).</summary>
	static dfTweenVector3 Slide(dfControl c, Vector3 from, Vector3 to, bool shown)
	{
		var tween = On<dfTweenVector3>(c);
		tween.Target = c.transform;
		tween.MemberName = "localPosition";
		tween.StartValue = from;
		tween.EndValue = to;
		// One engine step long, so the move finishes in a single frame, after which the completion
		// handler sets visibility.
		tween.Length = Engine.Step;
		tween.TweenCompleted += t => c.IsVisible = shown;
		return tween;
	}
}
