// The game's scene as the engine would load it: the managers, the main camera and its points, the
// menu prefabs under "uGUIMenus/" + state name and the buy popup. Materials, sprites, clips and the
// effect are blank placeholders named after what they stand for.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Objects made with new GameObject join the scene, so each AddComponent here runs Awake at
	/// once. GameManager's Awake, if it has one, therefore runs before the sound, menu and camera
	/// objects exist.
	/// </summary>
	public static void Load()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
		sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
		// Clip i is named after the i-th SoundState name, which matches SoundManager's lookup by
		// (int)state.
		sound.clips = Enum.GetNames(typeof(GameManager.SoundState)).Select(n => new AudioClip { name = n }).ToArray();
		new GameObject("SubMenuManager").AddComponent<SubMenuManager>();
		new GameObject("MenuManager").AddComponent<MenuManager>();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		// Start points lie 12 units behind the players' row and end points 6 behind it: point 2 of
		// each sits at (6, 2, −12) and (6, 2, −6).
		CameraPoints("CameraStartPoints", -12);
		CameraPoints("CameraEndPoints", -6);
		// The effect stays outside the scene; ReferenceScript.InstantiateEffect puts a copy of it
		// at the Referrer's position.
		new GameObject("Referrer") { tag = "Referrer" }.AddComponent<ReferenceScript>().effect = EngineHost.Prefab("UnlockEffect");
		// A prefab's components get no Awake, Start or Update until SubMenuManager copies the
		// prefab into the scene.
		Menu("BuyConfirmationPopup").AddComponent<BuyConfirmationPopupListener>();
		Shop();
		PlayerChoice();
		Hud();
		// These two menus carry no components, so Describe shows only their names, and Scene.Menu
		// throws while either is up.
		Menu("OUTOFCOINS");
		Menu("RATEUS");
	}

	// The component T of the menu that is up.
	public static T Menu<T>() where T : Component
	{
		GameObject menu = SingeltonBase<SubMenuManager>.Instance.currentMenu;
		// Throws when no menu is up or the menu lacks T. The ?? works because GetComponent gives a
		// real null when nothing matches.
		return (menu ? menu.GetComponent<T>() : null) ?? throw new InvalidOperationException("no " + typeof(T).Name + " on screen");
	}

	// Player i stands at x = 3i; its camera points and showcase pose face it from behind.
	static void CameraPoints(string name, float z)
	{
		GameObject parent = new GameObject(name);
		for (int i = 0; i < 4; i++)
			Child(parent, name + i).transform.position = new Vector3(3 * i, 2, z);
	}

	static void Shop()
	{
		GameObject menu = Menu("PLAYERSELECTIONMENU");
		menu.tag = "PlayerSelectionMenu";
		PlayerCustomization shop = menu.AddComponent<PlayerCustomization>();
		// The item counts match the unlock arrays in UserPrefs: 4 manes, 3 saddles, 3 bodies, and
		// 6 riders below.
		shop.hairs = Assets<Material>("Mane", 4);
		shop.saddle = Assets<Material>("Saddle", 3);
		shop.body = Assets<Material>("Body", 3);
		// SetField throws ArgumentException unless the field is public or marked [SerializeField],
		// so the private renderer fields of PlayerCustomization must keep both that mark and these
		// names.
		EngineHost.SetField(shop, "hairRenderer", Child<SkinnedMeshRenderer>(menu, "ManeRenderer"));
		EngineHost.SetField(shop, "saddleRenderer", Child<SkinnedMeshRenderer>(menu, "SaddleRenderer"));
		EngineHost.SetField(shop, "bodyRenderer", Child<SkinnedMeshRenderer>(menu, "BodyRenderer"));
		shop.riderSelectionSprite = Children(menu, "RiderSelected", 6);
		shop.saddleSelectionSprite = Children(menu, "SaddleSelected", 3);
		shop.hairSelectionSprite = Children(menu, "ManeSelected", 4);
		shop.bodySelectionSprite = Children(menu, "BodySelected", 3);
		shop.customizationButtons = new[] { "Rider", "Saddle", "Mane", "Body" }.Select(n => Child<Button>(menu, n + "Button")).ToArray();
		shop.unlockButtonPriceText = Child<Text>(menu, "PriceText");
		shop.cashText = Child<Text>(menu, "CashText");
		shop.unlockAllButton = Child(menu, "UnlockAllButton");
		shop.playButton = Child(menu, "PlayButton");
		shop.buyButton = Child(menu, "BuyButton");
	}

	static void PlayerChoice()
	{
		GameObject menu = Menu("VEHICLESELECTIONMENU");
		PlayerBuyController buy = menu.AddComponent<PlayerBuyController>();
		buy.playerButtons = Children(menu, "PlayerButton", 4);
		foreach (GameObject button in buy.playerButtons)
			Child(button, "Lock");
		buy.buyPanel = Child(menu, "BuyPanel");
		buy.upgradePanel = Child(menu, "UpgradePanel");
		buy.playerPrice = Child<Text>(buy.buyPanel, "PlayerPrice");
		buy.playerUnlockText = Child<Text>(buy.buyPanel, "UnlockText");
		buy.coinsSprite = Child<Image>(buy.buyPanel, "CoinsSprite");
		buy.totalCoins = Child<Text>(menu, "TotalCoins");
		buy.Coin = Child<Image>(menu, "Coin");
		// playBtn holds the object, not the Button; Describe gets the Button back through
		// GetComponent.
		buy.playBtn = Child<Button>(menu, "PlayButton").gameObject;
		buy.unlockAllBtn = Child(menu, "UnlockAllButton");
		// Skills0 to Skills3 give one object per player ID, so that PlayerSkills.Evolve can show
		// only the chosen one.
		menu.AddComponent<PlayerSkills>().skills = Children(menu, "Skills", 4);
		PlayerChoiceHandler choice = menu.AddComponent<PlayerChoiceHandler>();
		choice.buyController = buy;
		choice.PlayerNameImage = Child<Image>(menu, "PlayerName");
		choice.PlayerNamesTexture = Assets<Sprite>("PlayerName", 4);
		choice.nextArrow = Child(menu, "NextArrow");
		choice.preArrow = Child(menu, "PreviousArrow");
		// These must match the parent names that Load passes to CameraPoints.
		choice.CameraStartPointParentName = "CameraStartPoints";
		choice.CameraEndPointParentName = "CameraEndPoints";
		// Ordered in reverse of player IDs, as PlayerChoiceHandler expects.
		choice.MenuPlayerParentPrefab = EngineHost.Prefab("MenuPlayers");
		for (int i = 0; i < 4; i++) {
			// Child i is Player(3 − i) at x = 3i, so Player3 stands at x = 0 and Player0 at x = 9,
			// and camera point i lines up with Player(3 − i).
			GameObject player = Child(choice.MenuPlayerParentPrefab, "Player" + (3 - i));
			player.transform.position = new Vector3(3 * i, 0, 0);
			player.AddComponent<Animator>();
			AINPC_MenuDolphin dolphin = player.AddComponent<AINPC_MenuDolphin>();
			dolphin.showCasePosition = Child(player, "ShowCase").transform;
			// Each showcase pose sits 3 units from its player toward the cameras, at height 1;
			// AINPC_MenuDolphin.Selected turns the player toward it.
			dolphin.showCasePosition.position = new Vector3(3 * i, 1, -3);
		}
	}

	static void Hud()
	{
		GameObject menu = Menu("GAMEPLAY");
		PauseResume hud = menu.AddComponent<PauseResume>();
		// HudButton puts an Image and a Button on one object, which lets Describe read the pause
		// button's alpha.
		hud.btn_Pause = HudButton(menu, "PauseButton");
		hud.btn_Camera = HudButton(menu, "CameraButton");
		hud.btn_Attack = HudButton(menu, "AttackButton");
		EngineHost.SetField(hud, "btn_Joystick_Transparent", HudButton(menu, "JoystickTransparent"));
		EngineHost.SetField(hud, "img_SniffBG", Child<Image>(menu, "SniffBG").gameObject);
		EngineHost.SetField(hud, "img_SniffFill", Child<Image>(menu, "SniffFill").gameObject);
		// Both the timer label and Thumb carry a Text and a TimerSystem, under the tags TimerText
		// and Thumb.
		hud.lbl_TimerSystem = Timer(menu, "TimerLabel", "TimerText");
		hud.lbl_DistanceSystem = Child<Text>(menu, "DistanceLabel").gameObject;
		hud.joyStick = Child<EasyMobileJoystick>(menu, "Joystick");
		Timer(menu, "Thumb", "Thumb");
	}

	static GameObject Menu(string name)
	{
		// The prefab is registered under uGUIMenus/ plus its name, the path
		// SubMenuManager.SwitchMenu loads for a state of that name.
		GameObject menu = EngineHost.Prefab(name);
		EngineHost.Register("uGUIMenus/" + name, menu);
		return menu;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// Setting the parent takes the child out of the scene roots, so the children of a prefab
		// stay outside the scene as well.
		child.transform.parent = parent.transform;
		return child;
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static GameObject[] Children(GameObject parent, string name, int count)
	{
		// Names run from name0 to name(count − 1), such as Skills0 to Skills3; Assets names its
		// objects the same way.
		return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
	}

	static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
	}

	static Button HudButton(GameObject menu, string name)
	{
		return Child<Image>(menu, name).gameObject.AddComponent<Button>();
	}

	static GameObject Timer(GameObject menu, string name, string tag)
	{
		GameObject timer = Child(menu, name);
		timer.tag = tag;
		timer.AddComponent<Text>();
		timer.AddComponent<TimerSystem>();
		return timer;
	}
}
