/*
 * Builds every scene in code, registering each scene name with EngineHost together with a builder
 * method. The builders create GameObjects through the small helpers and fill the scripts' public
 * fields. Reflection sets private serialized fields and the settings toggles. Each pressable
 * object gets a ButtonClick that Program.Tap finds by handler type and argument. Pages that start
 * hidden are filled in first and deactivated last, so their fields still reach the children. Every
 * gameplay scene shares one HUD builder and derives its levels, zombie generators and paths from
 * the level numbers it is given.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files hold: for each scene the scripts load, the objects their fields need
/// and the values set on them. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		EngineHost.RegisterScene ("TitleScene", TitleScene);
		EngineHost.RegisterScene ("MenuScene", MenuScene);
		EngineHost.RegisterScene ("LoadingPage", LoadingScene);
		EngineHost.RegisterScene ("LevelSelectionScene", LevelSelectionScene);
		EngineHost.RegisterScene ("GunSelection", GunSelectionScene);
		EngineHost.RegisterScene ("Tutorial", TutorialScene);
		// The first number is the save-people level, the rest are the levels the scene holds:
		// Theme1 holds 3, 9, 11 and 15 with people in 9, and Theme2 holds 2, 5, 7, 8 and 14 with
		// people in 14.
		EngineHost.RegisterScene ("Theme1", () => GamePlayScene (9, 3, 9, 11, 15));
		EngineHost.RegisterScene ("Theme2", () => GamePlayScene (14, 2, 5, 7, 8, 14));
		EngineHost.RegisterScene ("Theme3", () => GamePlayScene (12, 1, 4, 6, 10, 12, 13));
		// "Scene 3" holds level 1500 alone.
		EngineHost.RegisterScene ("Scene 3", SniperScene);
	}

	#region Helpers

	/// <summary>
	/// The parent is set before SetActive, so a child asked to be active under an inactive parent
	/// is active itself but inactive in the hierarchy.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	static Text Txt (string name, GameObject parent, string text = "")
	{
		Text label = Add<Text> (name, parent);
		label.text = text;
		return label;
	}

	static Image Img (string name, GameObject parent)
	{
		return Add<Image> (name, parent);
	}

	static GameObject[] Objs (GameObject parent, params string[] names)
	{
		GameObject[] objects = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			objects [i] = Obj (names [i], parent);
		return objects;
	}

	/// <summary>
	/// Makes count fresh assets named name1 to nameN: Assets&lt;AudioClip&gt; ("BGTrack", 4) gives
	/// BGTrack1 to BGTrack4.
	/// </summary>
	static T[] Assets<T> (string name, int count) where T : Object, new()
	{
		T[] assets = new T[count];
		for (int i = 0; i < count; i++)
			assets [i] = new T { name = name + (i + 1) };
		return assets;
	}

	/// <summary>A private [SerializeField], as the inspector sets it.</summary>
	static void SetField (object target, string field, object value)
	{
		// The lookup uses the target's runtime type with Instance | NonPublic, as Zombie does for
		// ZombieController's _hitAnimations.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
	}

	/// <summary>
	/// The settings' buttons with their on and off labels (obj_SoundOn to obj_ControlsOff), as the
	/// menu and the pause page both have them.
	/// </summary>
	static void Toggles (MonoBehaviour handler, GameObject parent)
	{
		// Each toggle button is named after, and sends, its own name to handler, so "tap
		// MenuPageHandler Music" presses the music toggle.
		foreach (string name in new[] { "Sound", "Music", "AutoBuy", "Controls" }) {
			GameObject button = Click (Obj (name, parent), handler, name);
			foreach (string state in new[] { "On", "Off" }) {
				// Sound, Music and AutoBuy get "Sound: on" and "Sound: off" style labels, while
				// Controls gets "Controls: right hand" for On and "Controls: left hand" for Off.
				string label = name == "Controls" ? (state == "On" ? "right hand" : "left hand") : state.ToLower ();
				// GetField with only a name finds public fields, so the handler's type must
				// declare all eight, obj_SoundOn through obj_ControlsOff, publicly.
				handler.GetType ().GetField ("obj_" + name + state).SetValue (handler, Txt (name + state, button, name + ": " + label).gameObject);
			}
		}
	}

	/// <summary>Makes an object a button whose OnClick sends arg to handler.</summary>
	static GameObject Click (GameObject button, MonoBehaviour handler, string arg)
	{
		// Any Text on the object stays as the button's label; Tap presses it by the handler's type
		// name and this exact argument.
		ButtonClick click = button.AddComponent<ButtonClick> ();
		click.handler = handler;
		click.arg = arg;
		return button;
	}

	static GameObject Button (string name, GameObject parent, string label, MonoBehaviour handler, string arg)
	{
		return Click (Txt (name, parent, label).gameObject, handler, arg);
	}

	/// <summary>Buttons named and labelled after what they send.</summary>
	static GameObject[] Buttons (GameObject parent, MonoBehaviour handler, params string[] args)
	{
		GameObject[] buttons = new GameObject[args.Length];
		for (int i = 0; i < args.Length; i++)
			buttons [i] = Button (args [i] + "Button", parent, args [i], handler, args [i]);
		return buttons;
	}

	#endregion

	#region Menus

	static void TitleScene ()
	{
		Add<ExternalInterfaceHandler> ("ExternalInterfaceHandler");
		BGSoundManager music = Add<BGSoundManager> ("BGSoundManager");
		// The source lives on the manager's own object; its clip and loop are set here as the
		// scene's source would carry them.
		music._Source = music.gameObject.AddComponent<AudioSource> ();
		music.arr_BGClips = Assets<AudioClip> ("BGTrack", 4);
		// The menu's track, playing on awake as the scene's source does.
		music._Source.clip = music.arr_BGClips [0];
		music._Source.loop = true;
		EffectsSoundManager effects = Add<EffectsSoundManager> ("EffectsSoundManager");
		effects._Source = effects.gameObject.AddComponent<AudioSource> ();
		// Five effect clips, Effect1 to Effect5, go in order to the button, gun-selected,
		// level-failed, zombie-hit-player and zombie-hit-people fields.
		AudioClip[] clips = Assets<AudioClip> ("Effect", 5);
		effects.clip_Button = clips [0];
		effects.clip_GunSelected = clips [1];
		effects.clip_LevelFailed = clips [2];
		effects.clip_ZombieHitPlayer = clips [3];
		effects.clip_ZombieHitPeople = clips [4];
		Add<ZombieAchievementHandler> ("ZombieAchievementHandler");

		TitlePage title = Add<TitlePage> ("TitlePage");
		title.obj_LetterB = Img ("LetterB", title.gameObject);
		title.obj_Title = Img ("Title", title.gameObject);
		title.obj_TapToPlay = Txt ("TapToPlay", title.gameObject, "Tap To Play");
		// TapToPlay sends the empty argument to the title page.
		Click (title.obj_TapToPlay.gameObject, title, string.Empty);
	}

	static void MenuScene ()
	{
		GameObject canvas = Obj ("MenuCanvas");
		MenuPageHandler menu = Add<MenuPageHandler> ("MenuPage", canvas);
		menu.txt_StoreCoinValuesMenu = Txt ("Coins", menu.gameObject);
		menu.txt_SignIn = Txt ("SignIn", menu.gameObject, "Sign In");
		// The sign-in text is itself the button, sending SignIn to the menu.
		Click (menu.txt_SignIn.gameObject, menu, "SignIn");
		Buttons (menu.gameObject, menu, "CoinAds", "LB", "AH");

		MenuTitleAnimation title = Add<MenuTitleAnimation> ("MenuTitle", canvas);
		title.obj_Title = Img ("Title", title.gameObject);
		title.obj_Star = Img ("Star", title.gameObject);
		title.Obj_Skull = Img ("Skull", title.gameObject);
		// Play, Store, Settings and MoreGames sit under the title animation as its scaling objects
		// but send to the menu handler.
		title.arr_ScalingObjects = Buttons (title.gameObject, menu, "Play", "Store", "Settings", "MoreGames");

		SettingsPageScript settings = Add<SettingsPageScript> ("SettingsPage", canvas);
		GameObject page = settings.gameObject;
		settings.txt_Title = Txt ("SettingsTitle", page);
		settings.obj_Settings = Obj ("SettingsList", page);
		settings.obj_Credits = Txt ("Credits", page, "A zombie shooter. Code: the game's team.").gameObject;
		// Back and Credits send to the settings page itself.
		settings.arr_ScalingObjects = Buttons (page, settings, "Back", "Credits");
		menu.txt_SettingsCoinStore = Txt ("Coins", page);
		// The toggles send to the menu handler, which holds the obj_ fields for their labels;
		// Promo also goes to the menu.
		Toggles (menu, settings.obj_Settings);
		Buttons (settings.obj_Settings, menu, "Promo");
		menu.obj_Settings = page;
		// The page is hidden only after everything under it is built and assigned.
		page.SetActive (false);

		StorePageHandler store = Store (canvas);
		menu.obj_Store = store.gameObject;
		// The menu's store-coin field points at the store's own Coins text rather than a separate
		// label.
		menu.txt_StoreCoinValuesStore = store.txt_Coin;
		menu._fadeImg = Img ("Fade", canvas);

		ZombieControllerMenu walker = MenuZombie ("MenuZombie1", new Vector3 (-3, 0, 8), ZombieFunctioningType.Walk);
		ZombieControllerMenu pathWalker = MenuZombie ("MenuZombie2", new Vector3 (3, 0, 8), ZombieFunctioningType.Walk_FollowPath);
		// The three path points run from (3,0,4) to (-3,0,4) to (0,0,10), near the path walker's
		// start at (3,0,8).
		pathWalker._zombieCharacteristics.mPathFollowArray = Objs (null, "MenuPath1", "MenuPath2", "MenuPath3");
		pathWalker._zombieCharacteristics.mPathFollowArray [0].transform.position = new Vector3 (3, 0, 4);
		pathWalker._zombieCharacteristics.mPathFollowArray [1].transform.position = new Vector3 (-3, 0, 4);
		pathWalker._zombieCharacteristics.mPathFollowArray [2].transform.position = new Vector3 (0, 0, 10);
	}

	static ZombieControllerMenu MenuZombie (string name, Vector3 position, ZombieFunctioningType type)
	{
		ZombieControllerMenu zombie = Add<ZombieControllerMenu> (name);
		zombie.transform.position = position;
		zombie._Animator = zombie.gameObject.AddComponent<Animator> ();
		// Both menu zombies idle 2 and walk 3; the plain walker keeps an empty path array rather
		// than null.
		zombie._zombieCharacteristics = new ZombieCharacteristics { mZombieFunctioningType = type, _fIdleTime = 2, _fWalkTime = 3, mPathFollowArray = new GameObject[0] };
		return zombie;
	}

	/// <summary>The store overlay, inactive until a screen opens it; its shop page holds ShopHandler.</summary>
	static StorePageHandler Store (GameObject canvas)
	{
		StorePageHandler store = Add<StorePageHandler> ("Store", canvas);
		GameObject root = store.gameObject;
		// Consumables, Upgrades, Shop and Back send to the store and are its scaling objects.
		store.arr_ScalingObjects = Buttons (root, store, "Consumables", "Upgrades", "Shop", "Back");
		store.btn_Consumables = Obj ("ConsumablesTab", root);
		store.btn_Upgrades = Obj ("UpgradesTab", root);
		store.bnt_Store = Obj ("ShopTab", root);
		store.txt_Coin = Txt ("Coins", root);

		GameObject consumables = store.obj_ConsumablesParent = Obj ("ConsumablesPage", root);
		ScrollRect scroll = consumables.AddComponent<ScrollRect> ();
		GameObject list = Obj ("ConsumablesList", consumables);
		// The list becomes the scroll view's content; the cast throws if the list's transform is
		// not a RectTransform.
		scroll.content = (RectTransform)list.transform;
		store.txt_GrenadeAvaliable = Txt ("GrenadeCount", list);
		// Each cost text is the buy button and sends grenade, freeze or health; the count text
		// beside it is not pressable.
		store.txt_GrenadeCost = Click (Txt ("GrenadeCost", list).gameObject, store, "grenade").GetComponent<Text> ();
		store.txt_FreezeAvaliable = Txt ("FreezeCount", list);
		store.txt_FreezeCost = Click (Txt ("FreezeCost", list).gameObject, store, "freeze").GetComponent<Text> ();
		store.txt_HealthAvaliable = Txt ("HealthCount", list);
		store.txt_HealthCost = Click (Txt ("HealthCost", list).gameObject, store, "health").GetComponent<Text> ();

		GameObject upgrades = store.obj_UpgradesParent = Obj ("UpgradesPage", root);
		store.txt_SelectedArmorValue = Txt ("SelectedArmor", upgrades, "0%");
		store.txt_SelectedGlovesValue = Txt ("SelectedGloves", upgrades, "0%");
		store.spr_SelectedArmor = Img ("SelectedArmorIcon", upgrades);
		store.spr_SelectedGloves = Img ("SelectedGlovesIcon", upgrades);
		store.spr_Armor = Assets<Sprite> ("Armor", 4);
		store.spr_Gloves = Assets<Sprite> ("Gloves", 4);
		// ArmorUpgrade and GlovesUpgrade send to the store from the upgrades page.
		Buttons (upgrades, store, "ArmorUpgrade", "GlovesUpgrade");
		store.btn_SelectedArmorHighlight = Obj ("ArmorTab", upgrades);
		store.btn_SelectedGlovesHighlight = Obj ("GlovesTab", upgrades);
		store.obj_ArmorParent = Obj ("ArmorList", upgrades);
		store.obj_GlovesParent = Obj ("GlovesList", upgrades);
		store.txt_ArmorDescription = Txt ("ArmorDescription", store.obj_ArmorParent);
		store.txt_GlovesDescription = Txt ("GlovesDescription", store.obj_GlovesParent);
		store.obj_GlowArmor = new Image[4];
		store.obj_GlowGloves = new Image[4];
		for (int i = 0; i < 4; i++) {
			// Armor and glove items both send "1" to "4" to the store, so with both lists shown a
			// tap of "2" goes to whichever item Tap meets first.
			store.obj_GlowArmor [i] = Click (Obj ("Armor" + (i + 1), store.obj_ArmorParent), store, string.Empty + (i + 1)).AddComponent<Image> ();
			store.obj_GlowGloves [i] = Click (Obj ("Gloves" + (i + 1), store.obj_GlovesParent), store, string.Empty + (i + 1)).AddComponent<Image> ();
		}
		// The buy button sends BuyUpgrades and holds a cost text as its child; Equip is a labelled
		// button sending EquipUpgrades.
		store.btn_UpgradesBuy = Click (Obj ("BuyUpgrade", upgrades), store, "BuyUpgrades");
		Txt ("BuyUpgradeCost", store.btn_UpgradesBuy);
		store.btn_UpgradesEquip = Button ("EquipUpgrade", upgrades, "Equip", store, "EquipUpgrades");

		store.obj_StoreParent = ShopPage (root);
		// Hidden last, after the shop page is built under it.
		root.SetActive (false);
		return store;
	}

	static GameObject ShopPage (GameObject store)
	{
		ShopHandler shop = Add<ShopHandler> ("ShopPage", store);
		GameObject page = shop.gameObject;
		shop.StoreParent = Obj ("ShopPanels", page);
		shop.obj_Consumables = Obj ("CoinPacks", shop.StoreParent);
		shop.obj_NonConsumables = Obj ("Unlocks", shop.StoreParent);
		// Next and Prev send "next" and "prev" in lower case.
		shop.obj_Next = Button ("NextButton", page, "Next", shop, "next");
		shop.obj_Prev = Button ("PrevButton", page, "Prev", shop, "prev");
		Text[] packs = new Text[5];
		for (int i = 0; i < 5; i++)
			packs [i] = Click (Txt ("Pack" + (i + 1) + "Price", shop.obj_Consumables).gameObject, shop, "Buy" + (i + 1)).GetComponent<Text> ();
		shop.txt_Pack1Cost = packs [0];
		shop.txt_Pack2Cost = packs [1];
		shop.txt_Pack3Cost = packs [2];
		shop.txt_Pack4Cost = packs [3];
		shop.txt_Pack5Cost = packs [4];
		// The three unlock buttons send levels, guns and all, each with a price text as child.
		shop.btn_UnlockLevels = Click (Obj ("UnlockLevels", shop.obj_NonConsumables), shop, "levels");
		shop.txt_Levels = Txt ("UnlockLevelsPrice", shop.btn_UnlockLevels);
		shop.btn_UnlockGuns = Click (Obj ("UnlockGuns", shop.obj_NonConsumables), shop, "guns");
		shop.txt_Guns = Txt ("UnlockGunsPrice", shop.btn_UnlockGuns);
		shop.btn_UnlockAll = Click (Obj ("UnlockAll", shop.obj_NonConsumables), shop, "all");
		shop.txt_LevelsGuns = Txt ("UnlockAllPrice", shop.btn_UnlockAll);
		return page;
	}

	static void LoadingScene ()
	{
		LoadingPage loading = Add<LoadingPage> ("LoadingPage");
		// The progress image and loading text sit under the loading page.
		loading._progressBar = Img ("ProgressBar", loading.gameObject);
		loading._LoadingText = Txt ("LoadingText", loading.gameObject);
	}

	static void LevelSelectionScene ()
	{
		GameObject canvas = Obj ("LevelMapCanvas");
		LevelSelectionHandler map = Add<LevelSelectionHandler> ("LevelMap", canvas);
		GameObject root = map.gameObject;
		map.txt_CoinLevelSelect = Txt ("Coins", root);
		map.btn_UnlockAllLevelsButton = Button ("UnlockAllLevels", root, "Unlock All Levels", map, "UnlockLevels");
		// Button "1500" sends the sniper level's number, as the 15 level buttons send "1" to "15".
		map.arr_ScalingObjects = Buttons (root, map, "Back", "Store", "1500");
		Buttons (root, map, "CoinAds", "MoreGames");
		GameObject content = Obj ("MapContent", root);
		map._content = (RectTransform)content.transform;
		map.arr_LevelsObjects = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			GameObject level = map.arr_LevelsObjects [i] = Button ("Level" + (i + 1), content, "Level " + (i + 1), map, string.Empty + (i + 1));
			level.AddComponent<LevelBaseHighLightScript> ();
			((RectTransform)level.transform).anchoredPosition = new Vector2 (-450 + 64 * i, i % 2 == 0 ? -100 : 100);
			Add<LevelSkullHighLightScript> ("Skull", level);
		}
		map._fadeImg = Img ("Fade", canvas);
		// Each scene that needs a store builds its own, hidden, from the same Store builder.
		StorePageHandler store = Store (canvas);
		map.obj_Store = store.gameObject;
		map.txt_CoinStore = store.txt_Coin;
	}

	static void GunSelectionScene ()
	{
		GameObject canvas = Obj ("GunCanvas");
		GunSelectionHandler guns = Add<GunSelectionHandler> ("GunSelection", canvas);
		GameObject root = guns.gameObject;
		guns.txt_StoreGunCoin = Txt ("Coins", root);
		guns.txt_GunName = Txt ("GunName", root);
		// Play comes first, so arr_ScalingObjects [0] is the Play button moved under Unlocked
		// below.
		guns.arr_ScalingObjects = Buttons (root, guns, "Play", "Back", "Store");
		Buttons (root, guns, "CoinAds", "MoreGames");
		// The store arrow starts hidden.
		guns.obj_ArrowIndication = Obj ("StoreArrow", root, false);
		guns.obj_ArrowIndication.AddComponent<StoreIndicatorEffect> ();

		guns.obj_Locked = Obj ("Locked", root);
		// Connect, Buy and WatchVideo sit under Locked; Upgrade, AmmoBuy and later Play sit under
		// Unlocked.
		guns.btn_FB = Button ("FBButton", guns.obj_Locked, "Connect", guns, "FBConnect");
		guns.Btn_Buy = Click (Obj ("BuyButton", guns.obj_Locked), guns, "Buy");
		Buttons (guns.obj_Locked, guns, "WatchVideo");
		guns.txt_BuyCost = Txt ("GunPrice", guns.Btn_Buy);
		guns.txt_VideoAdsCount = Txt ("VideosToUnlock", guns.obj_Locked);

		guns.obj_Unlocked = Obj ("Unlocked", root);
		guns.btn_UpgradeGun = Click (Obj ("UpgradeButton", guns.obj_Unlocked), guns, "Upgrade");
		Buttons (guns.obj_Unlocked, guns, "AmmoBuy");
		// Play sits beside AmmoBuy and Upgrade: only an owned gun can be played.
		guns.arr_ScalingObjects [0].transform.parent = guns.obj_Unlocked.transform;
		guns.txt_UpgradeCost = Txt ("UpgradePrice", guns.btn_UpgradeGun);
		guns.txt_MaxiReloadCount = Txt ("ReloadAmmo", guns.obj_Unlocked);
		guns.txt_AvaliableBullet = Txt ("AvailableAmmo", guns.obj_Unlocked);
		guns.img_ArmorUpgrade = Img ("AmmoBar", guns.obj_Unlocked);
		guns.img_ArmorNextUpgrade = Img ("NextAmmoBar", guns.obj_Unlocked);
		guns.img_DamageUpgrade = Img ("DamageBar", guns.obj_Unlocked);
		guns.img_DamageNextUpgrade = Img ("NextDamageBar", guns.obj_Unlocked);
		guns.img_RangeUpgrade = Img ("RangeBar", guns.obj_Unlocked);
		guns.img_RangeNextUpgrade = Img ("NextRangeBar", guns.obj_Unlocked);

		// Ammo per reload, damage and range at the start and after each of the three upgrades.
		guns.Gun1UpgradeValue = Upgrades (12, 25, 100, 15, 30, 120, 18, 35, 140, 20, 40, 160);
		guns.Gun2UpgradeValue = Upgrades (8, 60, 60, 10, 70, 70, 12, 80, 80, 14, 90, 90);
		guns.Gun3UpgradeValue = Upgrades (30, 30, 150, 35, 35, 170, 40, 40, 190, 45, 45, 210);
		guns.Gun4UpgradeValue = Upgrades (30, 45, 250, 35, 55, 270, 40, 65, 290, 45, 75, 310);
		guns.Gun5UpgradeValue = Upgrades (40, 50, 300, 45, 60, 320, 50, 70, 340, 60, 80, 360);

		// Buttons returns an array; [0] takes its single button.
		guns.btn_Next = Buttons (root, guns, "Next") [0];
		guns.btn_Prev = Buttons (root, guns, "Prev") [0];
		guns.obj_GunsParent = Obj ("Guns", root);
		// Five gun objects, Pistol to M4, under one parent.
		guns.obj_Guns = Objs (guns.obj_GunsParent, "Pistol", "ShotGun", "MP5", "AK47", "M4");
		guns.btn_UnlockAllGuns = Button ("UnlockAllGuns", root, "Unlock All Guns", guns, "UnlockGuns");
		guns._fadeImg = Img ("Fade", canvas);
		StorePageHandler store = Store (canvas);
		guns.obj_Store = store.gameObject;
		guns.txt_StoreCoin = store.txt_Coin;
	}

	/// <summary>
	/// Twelve values are read as four triples of ammo, damage and range. For Gun1, 12, 25, 100 is
	/// the start and 15, 30, 120 the first upgrade. Fewer than twelve values throw
	/// IndexOutOfRangeException.
	/// </summary>
	static UpgradeGunClass Upgrades (params int[] v)
	{
		UpgradeDetails[] levels = new UpgradeDetails[4];
		for (int i = 0; i < 4; i++)
			levels [i] = new UpgradeDetails { i_Ammo = v [3 * i], i_Damage = v [3 * i + 1], i_Range = v [3 * i + 2] };
		return new UpgradeGunClass { scr_Start = levels [0], scr_Upgrade1 = levels [1], scr_Upgrade2 = levels [2], scr_Upgrade3 = levels [3] };
	}

	#endregion

	#region Levels

	static void TutorialScene ()
	{
		GameObject canvas = Obj ("HUDCanvas");
		UIManager ui = Hud (canvas);
		TutorialHandler tutorial = Add<TutorialHandler> ("Tutorial", canvas);
		GameObject root = tutorial.gameObject;
		// The tutorial text is a button sending the empty argument, so "tap TutorialHandler"
		// presses it.
		tutorial.tutorailTxt = Txt ("TutorialText", root);
		Click (tutorial.tutorailTxt.gameObject, tutorial, string.Empty);
		// The tutorial takes the HUD's own controls, so Hud must be built first.
		tutorial.btn_Shoot = ui.btn_Shoot;
		tutorial.btn_Aim = ui.btn_Aim;
		tutorial.btn_Reload = ui.btn_Reload;
		tutorial.btn_BulletCount = Obj ("BulletCount", ui.gameObject);
		tutorial.btn_Grenade = ui.btn_grenadePack;
		tutorial.btn_HealthPack = ui.btn_HealthPack;
		tutorial.btn_Freeze = ui.btn_SlMoPack;
		tutorial.btn_ZombieIndication = ui.img_TargetZombieBar.gameObject;
		// GameObject.Find only finds active objects by name, so the PauseButton that Hud just
		// built must be active and the only object of that name.
		tutorial.btn_Pause = GameObject.Find ("PauseButton");
		// Every tutorial arrow starts hidden.
		tutorial.arr_Shoot = Obj ("ShootArrow", root, false);
		tutorial.arr_Aim = Obj ("AimArrow", root, false);
		tutorial.arr_Reload = Obj ("ReloadArrow", root, false);
		tutorial.arr_BulletCount = Obj ("BulletCountArrow", root, false);
		tutorial.arr_Grenade = Obj ("GrenadeArrow", root, false);
		tutorial.arr_HealthPack = Obj ("HealthPackArrow", root, false);
		tutorial.arr_Freeze = Obj ("FreezeArrow", root, false);
		tutorial.arr_ZombieIndication = Obj ("ZombieIndicationArrow", root, false);
		tutorial.arr_Pause = Obj ("PauseArrow", root, false);
	}

	/// <summary>The level HUD with its pop-ups, as the tutorial and every gameplay scene have it.</summary>
	static UIManager Hud (GameObject canvas)
	{
		UIManager ui = Add<UIManager> ("HUD", canvas);
		GameObject hud = ui.gameObject;
		ui.obj_Map = Obj ("EnemyMap", hud);
		ui.img_TargetZombieBar = Img ("ZombieTargetBar", hud);
		ui.obj_FillBarStart = Obj ("FillBarStart", hud);
		ui.Obj_FillbarEnd = Obj ("FillBarEnd", hud);
		// The fill bar's end lies 200 to the right of its start.
		ui.Obj_FillbarEnd.transform.localPosition = new Vector3 (200, 0, 0);
		ui.obj_ZombieTargetIndicator = Obj ("ZombieTargetIndicator", hud);
		ui.Obj_Target = Obj ("Target", hud);
		ui.Obj_Timer = Obj ("Timer", hud, false);
		ui.spr_HealthProgressBar = Img ("HealthBar", hud);
		ui.obj_Armor = Obj ("Armor", hud);
		ui.spr_HealthArmorProgressBar = Img ("ArmorBar", ui.obj_Armor);
		ui._handMat = new Material { name = "Hands" };
		// Four glove textures go with the hands' material, as many as the store's glove items.
		ui._HandTexture = Assets<Texture> ("Gloves", 4);

		// The packs send HealthIncrease, Freeze, Distraction and Grenade; each count text comes
		// back through out into the HUD's own field.
		ui.btn_HealthPack = Pack (ui, "HealthPack", "HealthIncrease", out ui.txt_HealthPackCount);
		ui.btn_SlMoPack = Pack (ui, "FreezePack", "Freeze", out ui.txt_SlMoPackCount);
		ui.btn_DistractionPack = Pack (ui, "DistractionPack", "Distraction", out ui.txt_DistractionPackCount);
		ui.btn_grenadePack = Pack (ui, "GrenadePack", "Grenade", out ui.txt_grenadePackCount);
		// Pause is a labelled button sending Pause; AmmoBuy sends AmmoBuy.
		Button ("PauseButton", hud, "Pause", ui, "Pause");
		Buttons (hud, ui, "AmmoBuy");
		ui.btn_DirectionSwipe = Obj ("DirectionSwipe", hud);
		ui.btn_Shoot = Obj ("Shoot", hud);
		ui.btn_Aim = Obj ("Aim", hud);
		ui.btn_Reload = Obj ("Reload", hud);
		// The generic Grenade, Health and Freeze fields point at the same pack buttons.
		ui.btn_Grenade = ui.btn_grenadePack;
		ui.btn_Health = ui.btn_HealthPack;
		ui.btn_Freeze = ui.btn_SlMoPack;
		// The layouts hold only anchor templates and stay inactive.
		GameObject layouts = Obj ("Layouts", hud, false);
		// Side 1 is the right hand, side 0 the left; each returns seven controls in the order the
		// Rft_ and Lft_ fields take them.
		GameObject[] right = Layout (layouts, "Right", 1);
		GameObject[] left = Layout (layouts, "Left", 0);
		ui.Rft_DirectionSwipe = right [0];
		ui.Rft_Shoot = right [1];
		ui.Rft_Grenade = right [2];
		ui.Rft_Aim = right [3];
		ui.Rft_Reload = right [4];
		ui.Rft_Health = right [5];
		ui.Rft_Freeze = right [6];
		ui.Lft_DirectionSwipe = left [0];
		ui.Lft_Shoot = left [1];
		ui.Lft_Grenade = left [2];
		ui.Lft_Aim = left [3];
		ui.Lft_Reload = left [4];
		ui.Lft_Health = left [5];
		ui.Lft_Freeze = left [6];

		ui.obj_HitMoneyParent = Popup (hud, "HitMoney");
		ui.obj_AmmoBuyMoneyParent = Popup (hud, "AmmoBuyMoney");
		ui.obj_BuyBulletsParent = Popup (hud, "BuyBullets");

		ui.obj_Instruction = Txt ("Instruction", hud, "Save the people: kill the zombies before they reach them.").gameObject;
		Buttons (ui.obj_Instruction, ui, "Close");
		ui.obj_Instruction.SetActive (false);
		ui.obj_WatchAds = Obj ("WatchAds", hud, false);
		Txt ("ResumePrompt", ui.obj_WatchAds, "Watch a video to resume?");
		Buttons (ui.obj_WatchAds, ui, "WatchVideo", "No");
		ui._UnlimitedBuyCost = Txt ("UnlimitedBuyCost", ui.obj_WatchAds, "$0.99");
		// UnlimitedResume sends Yes and its Text is stored; UnlimitedBuyCost is only a label.
		ui._UnlimtedFreeResume = Button ("UnlimitedResume", ui.obj_WatchAds, "Buy Unlimited Resumes", ui, "Yes").GetComponent<Text> ();

		ui.obj_Pause = Obj ("Pause", hud);
		// Resume, Retry and Home are the pause pop-up's scaling objects.
		ui.obj_Pause.AddComponent<PopUpAnimations> ().arr_ScalingObjects = Buttons (ui.obj_Pause, ui, "Resume", "Retry", "Home");
		ui.txt_CoinsPause = Txt ("Coins", ui.obj_Pause);
		// The same four toggles as the menu, here sending to the UIManager.
		Toggles (ui, ui.obj_Pause);
		Buttons (ui.obj_Pause, ui, "MoreGames");
		ui.obj_Pause.SetActive (false);

		// Result returns the pop-up and hands back its coin text through out.
		ui.obj_LevelFailed = Result (ui, "LevelFailed", out ui.txt_CoinsLevelFailed, "Level Failed", "MoreGames", "CoinAds", "Home", "Retry");
		// RewardVideo third from last: the pop-up hides that one once the video is watched.
		ui.obj_LevelCompleted = Result (ui, "LevelCompleted", out ui.txt_Coins_LevelWin, "Level Complete", "Share", "Like", "MoreGames", "CoinAds", "Retry", "RewardVideo", "Home", "Next");
		ui._fadeImg = Img ("Fade", hud);
		return ui;
	}

	static GameObject Pack (UIManager ui, string name, string arg, out Text count)
	{
		// Each pack gets an Image and a Unity Button, so Tap's enabled and interactable check
		// applies to it.
		GameObject button = Click (Obj (name, ui.gameObject), ui, arg);
		button.AddComponent<Image> ();
		button.AddComponent<Button> ();
		count = Txt (name + "Count", button);
		return button;
	}

	/// <summary>Templates for one hand's layout: each control's anchors and position.</summary>
	static GameObject[] Layout (GameObject parent, string hand, float side)
	{
		GameObject[] controls = Objs (parent, hand + "DirectionSwipe", hand + "Shoot", hand + "Grenade", hand + "Aim", hand + "Reload", hand + "Health", hand + "Freeze");
		for (int i = 0; i < controls.Length; i++) {
			RectTransform rect = (RectTransform)controls [i].transform;
			// The swipe control, index 0, sits on the opposite side: for the right hand (side 1)
			// it anchors at x 0 and the six others at x 1; the left hand mirrors this.
			float x = i == 0 ? 1 - side : side;
			rect.anchorMin = rect.anchorMax = new Vector2 (x, 0);
			// Controls sit 100 in from their anchored edge and rise 90 each from 80: Shoot (i 1)
			// at y 170, Freeze (i 6) at 620.
			rect.anchoredPosition3D = new Vector3 (x == 0 ? 100 : -100, 80 + 90 * i, 0);
		}
		return controls;
	}

	/// <summary>A floating label that shows once and goes (the coins of a kill, a message).</summary>
	static GameObject Popup (GameObject hud, string name)
	{
		GameObject popup = Obj (name, hud);
		// The pop-up gets a DestroyAfterDelay, an icon and a text, then starts hidden.
		popup.AddComponent<DestroyAfterDelay> ();
		Img (name + "Icon", popup);
		Txt (name + "Text", popup);
		popup.SetActive (false);
		return popup;
	}

	static GameObject Result (UIManager ui, string name, out Text coins, string title, params string[] buttons)
	{
		GameObject popup = Obj (name, ui.gameObject);
		LevelFailedAnimation results = popup.AddComponent<LevelFailedAnimation> ();
		results.obj_ZombieKilled = Obj ("ZombieKilledRow", popup);
		results.txt_ZombieKilled = Txt ("ZombieKilled", results.obj_ZombieKilled);
		results.obj_HeadShot = Obj ("HeadShotRow", popup);
		results.txt_HeadShot = Txt ("HeadShots", results.obj_HeadShot);
		results.obj_RewardsEarned = Obj ("RewardsRow", popup);
		results.txt_RewardsEarned = Txt ("Rewards", results.obj_RewardsEarned);
		coins = results.txt_totalAvaliableCoins = Txt ("Coins", popup);
		// Index 0 is the title text; the buttons fill from 1 in the order given.
		results.arr_ScalingObjects = new GameObject[buttons.Length + 1];
		results.arr_ScalingObjects [0] = Txt (name + "Title", popup, title).gameObject;
		Buttons (popup, ui, buttons).CopyTo (results.arr_ScalingObjects, 1);
		for (int i = 1; i < results.arr_ScalingObjects.Length; i++)
			results.arr_ScalingObjects [i].AddComponent<ButtonHighLightScript> ().enabled = false;
		popup.SetActive (false);
		return popup;
	}

	/// <summary>
	/// Eleven kinds, which Level walks through by level, point and generator.
	/// </summary>
	static readonly ZombieFunctioningType[] Kinds = {
		ZombieFunctioningType.Walk, ZombieFunctioningType.Run, ZombieFunctioningType.Walk_FollowPath, ZombieFunctioningType.Run_FollowPath,
		ZombieFunctioningType.Walk_Run, ZombieFunctioningType.Walk_Run_FollowPath, ZombieFunctioningType.CrawlWalk_StandUp_Walk,
		ZombieFunctioningType.CrawlWalk_StandUp_Run, ZombieFunctioningType.CrawlEat_CrawlWalk, ZombieFunctioningType.IdleAttack,
		ZombieFunctioningType.CrawlIdle
	};

	/// <summary>
	/// A gameplay scene: the HUD, the player in "CharacterPoint", the zombies, and its levels, of
	/// which savePeopleLevel has people to save.
	/// </summary>
	static void GamePlayScene (int savePeopleLevel, params int[] levels)
	{
		GameObject canvas = Obj ("HUDCanvas");
		UIManager ui = Hud (canvas);

		GameObject characterPoint = Obj ("CharacterPoint");
		FPSPlayer player = Add<FPSPlayer> ("Player", characterPoint);
		// The player is tagged Player and carries the WeaponBehavior that Shoot fires.
		player.tag = "Player";
		player.WeaponBehaviorComponent = player.gameObject.AddComponent<WeaponBehavior> ();
		SphereCollider body = player.gameObject.AddComponent<SphereCollider> ();
		// The body sphere sits 1.2 below the player's origin, radius 0.6.
		body.center = new Vector3 (0, -1.2f, 0);
		body.radius = 0.6f;
		GameObject decoy = Obj ("DistractionObject", player.gameObject);
		decoy.tag = "PlayerObject";
		// The decoy sits 3 in front of and 1 below the player, tagged PlayerObject, hidden, and
		// handed to the distraction pack.
		decoy.transform.localPosition = new Vector3 (0, -1, 3);
		decoy.AddComponent<SphereCollider> ();
		decoy.SetActive (false);
		ui.btn_DistractionPack.AddComponent<DistractionScript> ().obj_Distraction = decoy;

		// The prefabs' parent is inactive, so the zombie and blip templates are inactive in the
		// hierarchy.
		GameObject prefabs = Obj ("Prefabs", null, false);
		ZombieManager zombies = Add<ZombieManager> ("ZombieManager");
		zombies._ZombiesPrefab = new GameObject[] { Zombie (prefabs, "ZombieA"), Zombie (prefabs, "ZombieB") };
		EnemyMapHandler map = ui.obj_Map.AddComponent<EnemyMapHandler> ();
		map._parentTransform = ui.obj_Map.transform;
		// The blip template is a text "zombie" with a Blip component, placed under the inactive
		// prefabs.
		map._EnemyIndicatorPreFab = Txt ("Blip", prefabs, "zombie").gameObject;
		map._EnemyIndicatorPreFab.AddComponent<Blip> ();
		Add<FreezePowerUpScript> ("FreezePowerUp");

		LevelData data = Add<LevelData> ("LevelData");
		data.arr_Levels = new LevelPoints[levels.Length];
		for (int i = 0; i < levels.Length; i++)
			data.arr_Levels [i] = Level (data.gameObject, levels [i], levels [i] == savePeopleLevel);
	}

	/// <summary>The sniper level 1500: the rifle the player holds becomes the selected gun, with its own rounds and damage.</summary>
	static void SniperScene ()
	{
		GamePlayScene (0, 1500);
		// These StaticVariables values are set after the scene is built, over whatever they held.
		StaticVariables.i_SelectedGun = 6;
		StaticVariables.i_SelectedGun_avaAmmo = 20;
		StaticVariables.i_SelectedGun_Damage = 100;
	}

	static GameObject Zombie (GameObject prefabs, string name)
	{
		GameObject zombie = Obj (name, prefabs);
		ZombieController controller = zombie.AddComponent<ZombieController> ();
		controller._zombieCharacteristics = new ZombieCharacteristics { mPathFollowArray = new GameObject[0] };
		Animator animator = controller._Animator = zombie.AddComponent<Animator> ();
		// The attack clip lasts 1.5, with HitPlayerThroughAnimation fired halfway at 0.75; it
		// plays on AttackTrigger.
		AnimationClip attack = new AnimationClip { name = "Attack", length = 1.5f };
		attack.AddEvent (new AnimationEvent { functionName = "HitPlayerThroughAnimation", time = 0.75f });
		animator.SetTriggerClip ("AttackTrigger", attack);
		// Three one-second hit clips, Hit1 to Hit3, go into the controller's private
		// _hitAnimations.
		AnimationClip[] hits = Assets<AnimationClip> ("Hit", 3);
		foreach (AnimationClip hit in hits)
			hit.length = 1f;
		SetField (controller, "_hitAnimations", hits);
		SphereCollider body = zombie.AddComponent<SphereCollider> ();
		body.center = new Vector3 (0, 0.9f, 0);
		// The child is named "Head", the name Program.Head looks for; it sits 1.6 up with a 0.2
		// sphere.
		GameObject head = Obj ("Head", zombie);
		head.transform.localPosition = new Vector3 (0, 1.6f, 0);
		head.AddComponent<SphereCollider> ().radius = 0.2f;
		return zombie;
	}

	/// <summary>
	/// Two or three points 12 apart, each with two generators of two zombies, of kinds that go round
	/// the list from level to level.
	/// </summary>
	static LevelPoints Level (GameObject parent, int number, bool savePeople)
	{
		// Odd levels get three points and even ones two: level 9 gives 2 + 1 = 3, level 1500 gives
		// 2.
		int points = 2 + number % 2;
		LevelPoints level = new LevelPoints { i_LevelNumber = number, isSavePeople = savePeople, arr_PlayerPoints = new Transform[points], arr_ZombiePoints = new GameObject[points] };
		for (int p = 0; p < points; p++) {
			level.arr_PlayerPoints [p] = Obj ("Level" + number + "PlayerPoint" + p, parent).transform;
			// Player points stand 12 apart along z at height 1.5: z 0, 12 and 24.
			level.arr_PlayerPoints [p].position = new Vector3 (0, 1.5f, 12 * p);
			GameObject holder = level.arr_ZombiePoints [p] = Obj ("Level" + number + "ZombiePoint" + p, parent);
			// In a save-people level each point has one person at z 12p + 3, shared by both
			// generators.
			Transform person = savePeople ? Person (holder, new Vector3 (0, 0, 12 * p + 3)) : null;
			for (int g = 0; g < 2; g++) {
				ZombieGenerationPointController generator = Add<ZombieGenerationPointController> ("Generator" + g, holder);
				// Generators stand at x -3 and 3, 8 past their point, and start after 1 and 2
				// seconds.
				generator.transform.position = new Vector3 (g == 0 ? -3 : 3, 0, 12 * p + 8);
				generator.i_TotalZombiesToCreate = 2;
				generator.f_InitialDelaytime = 1 + g;
				generator.f_DelayBetweenZombies = 4;
				generator.f_RandomDelayForWalkTime = 2;
				generator.f_StartHealthVal = 50;
				generator.f_EndHealthVal = 100;
				generator.mZombieCharacteristics = new ZombieCharacteristics {
					mZombieFunctioningType = Kinds [(number - 1 + 2 * p + g) % Kinds.Length], _fIdleTime = 1.5f, _fWalkTime = 3, _fAttackVal = 10,
					mPathFollowArray = Objs (holder, "Path" + g + "a", "Path" + g + "b"),
					mZombieGamePlayMode = savePeople ? ZombieGamePlayMode.SavePeople : ZombieGamePlayMode.KillPlayer, obj_Civilians = person
				};
				// Each path runs from x ±5 at z 12p + 5 to x ±2 at z 12p + 3, ending beside the
				// person's spot.
				generator.mZombieCharacteristics.mPathFollowArray [0].transform.position = new Vector3 (g == 0 ? -5 : 5, 0, 12 * p + 5);
				generator.mZombieCharacteristics.mPathFollowArray [1].transform.position = new Vector3 (g == 0 ? -2 : 2, 0, 12 * p + 3);
			}
			// Each point is hidden only after its generators and paths are built.
			holder.SetActive (false);
		}
		return level;
	}

	static Transform Person (GameObject parent, Vector3 position)
	{
		HumanAnimationController person = Add<HumanAnimationController> ("Person", parent);
		// Tagged People, with a health bar image inside a frame under the person.
		person.tag = "People";
		person.transform.position = position;
		person.gameObject.AddComponent<Animator> ();
		SphereCollider body = person.gameObject.AddComponent<SphereCollider> ();
		body.center = new Vector3 (0, 0.3f, 0);
		person.obj_HealthBar = Img ("PersonHealth", Obj ("PersonHealthFrame", person.gameObject)).gameObject;
		return person.transform;
	}

	#endregion
}
