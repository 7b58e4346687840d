// The scene data that the tests need: the launch scene from the start, every menu's prefab built with
// the objects and components that its scripts use, and the host's input (clicks, drags, triggers).
using System;
using System.IO;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Static helpers shared by every test class. Launch rebuilds the scene and its menu prefabs, and
/// the other public methods find live objects or stand in for input and physics by sending
/// messages. Tests run one at a time, because they all share PlayerLoop's static scene, time and
/// log.
/// </summary>
static class Scene
{
	/// <summary>
	/// Components carried by each draggable ingredient in the dry and eggs-butter steps. Make
	/// disables any of them that is a UITweener.
	/// </summary>
	static readonly Type[] Ingredient = { typeof(BoxCollider), typeof(TweenScale), typeof(TweenPosition), typeof(TweenRotation), typeof(UIDragObject), typeof(ToolController), typeof(UITexture), typeof(TweenAlpha) };
	/// <summary>
	/// Components for each visible layer in a pan or tray: a texture plus alpha and rotation
	/// tweens.
	/// </summary>
	static readonly Type[] Layer = { typeof(UITexture), typeof(TweenAlpha), typeof(TweenRotation) };

	/// <summary>A launch; a fresh PlayerPrefs file unless the last one is kept, as on the next launch.</summary>
	public static MenuManager Launch(bool keepPrefs = false)
	{
		// Without keepPrefs, a new file name in the temp folder is set before Reset reloads
		// PlayerPrefs, so no earlier launch's values carry over. With keepPrefs the variable is
		// left alone, as on a relaunch.
		if (!keepPrefs) Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		// Reset has to come first, because it destroys the previous scene's roots and clears the
		// loop's timers, keys and log.
		PlayerLoop.Reset();
		// Build returns the menu manager. Its prefab slots, indexed by GameState, are filled in
		// next.
		MenuManager menus = LaunchScene.Build();
		GameObject[] prefabs = menus.menuPrefabs;
		// Each builder ends in PlayerLoop.Prefab, so these objects never start or update
		// themselves. The tests expect the game to run copies of them.
		prefabs[(int)State.StorePopUp] = PopUp<StorePopUp>();
		prefabs[(int)State.ExitPopUp] = PopUp<ExitPopUp>();
		prefabs[(int)State.DryIngredientsScene] = DryIngredients();
		prefabs[(int)State.EggsButterScene] = EggsButter();
		prefabs[(int)State.FlavourScene] = Flavour();
		prefabs[(int)State.MixtureScene] = Mixture();
		prefabs[(int)State.BakeCookiesScene] = BakeCookies();
		prefabs[(int)State.DecorationScene] = Decoration();
		// The ads manager is created after the prefabs and is not made a prefab. It runs in the
		// live scene with one default network, replaced in tests that need more.
		AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
		ads.adNetworksList = new System.Collections.Generic.List<AdNetworkInfo> { new AdNetworkInfo() };
		return menus;
	}

	public static void Run(float seconds) { PlayerLoop.Run(seconds); }

	/// <summary>
	/// Per the loop's contract, prefabs are not found. The cast of no match gives null, which
	/// several tests assert.
	/// </summary>
	public static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	/// <summary>
	/// Number of matching live objects. The store test uses it to prove a double click opens only
	/// one popup.
	/// </summary>
	public static int Count<T>() { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length; }

	/// <summary>
	/// Looks up a child of the menu's transform by name and returns that child's object.
	/// </summary>
	public static GameObject Child(Component menu, string name) { return menu.transform.Find(name).gameObject; }

	/// <summary>Physics: each of the two objects hears of the other's collider.</summary>
	public static void Touch(string message, GameObject a, GameObject b)
	{
		// Each side is told only if the other side has a Collider. With a collider on one object
		// only, just the other object hears about it.
		if (b.GetComponent<Collider>() != null) a.SendMessage(message, b.GetComponent<Collider>());
		if (a.GetComponent<Collider>() != null) b.SendMessage(message, a.GetComponent<Collider>());
	}

	/// <summary>A drag onto the target, then the trigger that it enters.</summary>
	public static void Drag(GameObject item, GameObject target)
	{
		// The delta is the target's position minus the item's, both local. A handler that adds the
		// delta to the item's local position therefore lands it on the target when the two share a
		// parent.
		item.SendMessage("OnDrag", target.transform.localPosition - item.transform.localPosition);
		Touch("OnTriggerEnter", item, target);
	}

	/// <summary>Holds the first object on the second until the flag is set, a physics step a call.</summary>
	public static void Stay(GameObject a, GameObject b, Func<bool> done)
	{
		// At most 400 trigger steps are sent. The assertion after the loop fails the test if the
		// flag never turned true.
		for (int i = 0; i < 400 && !done(); i++) Touch("OnTriggerStay", a, b);
		Assert.True(done());
	}

	/// <summary>A new object, a child where a parent is given; its tweens wait to be played.</summary>
	public static GameObject Make(GameObject parent, string name, params Type[] components)
	{
		// When building a prefab, the caller pulls the finished root out with PlayerLoop.Prefab
		// afterwards, and children stay under it.
		GameObject made = new GameObject(name);
		if (parent != null) made.transform.parent = parent.transform;
		foreach (Type type in components)
			if (made.AddComponent(type) is UITweener tween) tween.enabled = false;
		return made;
	}

	static GameObject[] Many(GameObject parent, Type[] components, params string[] names)
	{
		// One object per name, all with the same component list, returned in the order of the
		// names so callers can index them.
		return Array.ConvertAll(names, name => Make(parent, name, components));
	}

	static GameObject Hidden(GameObject gameObject)
	{
		// Starts the object inactive and returns it, so the call can wrap a Make inside an
		// assignment.
		gameObject.SetActive(false);
		return gameObject;
	}

	static GameObject PopUp<T>() where T : BaseMenu
	{
		// A popup prefab is a root with the menu script and a disabled TweenPosition. The store
		// test expects that tween to be enabled when the popup closes.
		GameObject root = Make(null, typeof(T).Name, typeof(T), typeof(TweenPosition));
		// Marks the menu as a popup. The store test expects it to open over the main menu rather
		// than replace it.
		root.GetComponent<T>().isPopUp = true;
		return PlayerLoop.Prefab(root);
	}

	static T Menu<T>(string name) where T : BaseMenu
	{
		// Every step menu gets an AudioSource and a BaseButtons child with five buttons that each
		// carry a collider. Only Next starts hidden.
		T menu = Make(null, name, typeof(T), typeof(AudioSource)).GetComponent<T>();
		BaseButtonsMenu buttons = Make(menu.gameObject, "BaseButtons", typeof(BaseButtonsMenu)).GetComponent<BaseButtonsMenu>();
		GameObject[] list = Many(buttons.gameObject, new[] { typeof(BoxCollider) }, "NextButton", "MenuButton", "HomeButton", "SoundButton", "ReplayButton");
		buttons.nextButton = Hidden(list[0]);
		buttons.MenuButton = list[1];
		buttons.HomeButton = list[2];
		buttons.SoundButton = list[3];
		buttons.ReplayButton = list[4];
		menu.baseButtonsMenu = buttons;
		return menu;
	}

	static GameObject Bar(Component menu)
	{
		// A progress bar root with a Slider child that carries its own TweenPosition.
		GameObject bar = Make(menu.gameObject, "ProgressBar", typeof(UIProgressBar));
		Make(bar, "Slider", typeof(TweenPosition));
		return bar;
	}

	static GameObject Spoon(Component menu)
	{
		// A draggable, fading spoon with a collider, added as a child of the given menu.
		return Make(menu.gameObject, "Spoon", typeof(BoxCollider), typeof(UIDragObject), typeof(TweenAlpha));
	}

	static GameObject DryIngredients()
	{
		DryIngredientSceneScript scene = Menu<DryIngredientSceneScript>("DryIngredients");
		// Four draggable dry ingredients. The pan gets the same array, so both scripts act on the
		// same objects.
		scene.inGameIngredients = Many(scene.gameObject, Ingredient, "InGameSalt", "InGameFlour", "InGameSugar", "InGameBakingSoda");
		PanColliderScript pan = Make(scene.gameObject, "Pan", typeof(PanColliderScript), typeof(AudioSource), typeof(BoxCollider)).GetComponent<PanColliderScript>();
		pan.inGameIngredients = scene.inGameIngredients;
		pan.progressBar = Hidden(Bar(scene));
		pan.spoon = Spoon(scene);
		// The fifth layer, the mixture, starts hidden and fully transparent, while the four
		// ingredient layers stay visible.
		pan.inPanIngredients = Many(scene.gameObject, Layer, "InPanSalt", "InPanFlour", "InPanSugar", "InPanBakingSoda", "InPanMixture");
		pan.inPanIngredients[4].GetComponent<UITexture>().alpha = 0;
		Hidden(pan.inPanIngredients[4]);
		pan.particles = Many(scene.gameObject, new[] { typeof(ParticleEmitter) }, "Flour", "Salt", "Sugar", "BakingSoda");
		return PlayerLoop.Prefab(scene.gameObject);
	}

	static GameObject EggsButter()
	{
		EggsButterSceneScript scene = Menu<EggsButterSceneScript>("EggsButter");
		// The hand hint starts hidden and is shared with the pan. Of the in-game ingredients, the
		// eggs at index 1 also start hidden.
		scene.handIndicator = Hidden(Make(scene.gameObject, "HandIndicator"));
		scene.inGameIngredients = Many(scene.gameObject, Ingredient, "InGameButter", "InGameEggs", "InGameVanilla");
		Hidden(scene.inGameIngredients[1]);
		scene.ingredientsButtons = Many(scene.gameObject, new[] { typeof(TweenScale) }, "EggButton", "ButterButton", "VanillaButton");
		PanCollider_EggsButterScript pan = Make(scene.gameObject, "Pan", typeof(PanCollider_EggsButterScript), typeof(AudioSource), typeof(BoxCollider)).GetComponent<PanCollider_EggsButterScript>();
		pan.inGameIngredients = scene.inGameIngredients;
		pan.handIndicator = scene.handIndicator;
		pan.progressBar = Hidden(Bar(scene));
		pan.spoon = Spoon(scene);
		pan.inPanIngredients = Many(scene.gameObject, Layer, "InPanButter", "InPanEggs", "InPanVanilla", "InPanMixing", "InPanBatter");
		pan.particles = Many(scene.gameObject, new[] { typeof(ParticleEmitter) }, "EggDrip", "Vanilla");
		// An object with a sprite animation, handed to the pan as its mixture animation.
		pan.mixtureAnimation = Make(scene.gameObject, "MixtureAnimation", typeof(UISpriteAnimation));
		return PlayerLoop.Prefab(scene.gameObject);
	}

	static GameObject Flavour()
	{
		FlavourSceneScript scene = Menu<FlavourSceneScript>("Flavour");
		scene.inPanIngredients = Many(scene.gameObject, Layer, "IngredientsInBowl", "FinalMixture", "Mixing");
		// Of the three bowl layers, only the third (Mixing) starts fully transparent.
		scene.inPanIngredients[2].GetComponent<UITexture>().alpha = 0;
		scene.spoon = Spoon(scene);
		scene.progressBar = Bar(scene);
		// Lock overlays with no components. DailyBonusTests checks indexes 0 and 2 against the
		// saved unlocks.
		scene.lockObjects = Many(scene.gameObject, new Type[0], "AlmondLock", "CherryLock", "WalnutLock");
		scene.buttonsList = Many(scene.gameObject, new[] { typeof(BoxCollider) }, "StoreButton");
		// Six flavour buttons, each with a Decoration, a scale tween and a collider.
		scene.ingredientsButtons = Many(scene.gameObject, new[] { typeof(TweenScale), typeof(Decoration), typeof(BoxCollider) },
			"AlmondButton", "CherryButton", "ChocolateChipButton", "PeanutButton", "WalnutButton", "WhiteChocolateChipButton");
		PanCollider_FlavourScript pan = Make(scene.gameObject, "Pan", typeof(PanCollider_FlavourScript), typeof(AudioSource), typeof(BoxCollider)).GetComponent<PanCollider_FlavourScript>();
		// The pan shares the scene's bar, spoon and layers instead of getting its own, so both
		// scripts change the same objects.
		pan.progressBar = scene.progressBar;
		pan.spoon = scene.spoon;
		pan.inPanIngredients = scene.inPanIngredients;
		return PlayerLoop.Prefab(scene.gameObject);
	}

	static GameObject Mixture()
	{
		MixtureSceneScript scene = Menu<MixtureSceneScript>("Mixture");
		// In this step the collider script sits on a draggable spoon with its own child mixture,
		// not on a pan.
		PanCollider_MixtureSceeneScript spoon = Make(scene.gameObject, "Spoon", typeof(PanCollider_MixtureSceeneScript), typeof(AudioSource), typeof(BoxCollider), typeof(UIDragObject)).GetComponent<PanCollider_MixtureSceeneScript>();
		spoon.inSpoonMixture = Make(spoon.gameObject, "InSpoonMixture", typeof(UITexture), typeof(TweenAlpha));
		spoon.inPanMixture = Make(scene.gameObject, "InPanFinalMixture", typeof(UITexture), typeof(BoxCollider));
		// The four tray cookies start hidden. The plain Cookie1 to Cookie4 colliders below are
		// assigned to no field.
		spoon.inTrayCookies = Array.ConvertAll(Many(scene.gameObject, Layer, "TrayCookie1", "TrayCookie2", "TrayCookie3", "TrayCookie4"), Hidden);
		Many(scene.gameObject, new[] { typeof(BoxCollider) }, "Cookie1", "Cookie2", "Cookie3", "Cookie4");
		return PlayerLoop.Prefab(scene.gameObject);
	}

	static GameObject BakeCookies()
	{
		BakeCookiesSceneScript scene = Menu<BakeCookiesSceneScript>("BakeCookies");
		// The bar starts hidden. The bake test expects it shown once the tray reaches the oven.
		scene.prorgressBar = Hidden(Bar(scene)).GetComponent<UIProgressBar>();
		GameObject oven = Make(scene.gameObject, "Oven", typeof(BoxCollider));
		// Tray and BakeTool are built alike: both point back at the scene and at the oven as the
		// object they must meet.
		GameObject[] tools = Many(scene.gameObject, new[] { typeof(ToolScript), typeof(ToolController), typeof(UITexture), typeof(BoxCollider), typeof(UIDragObject) }, "Tray", "BakeTool");
		foreach (GameObject tool in tools)
		{
			tool.GetComponent<ToolScript>().scene = scene;
			tool.GetComponent<ToolScript>().intersectionItem = oven;
			// The base and in-use textures are named after the tool, such as Tray and TrayInUse,
			// which the tool test compares.
			tool.GetComponent<UITexture>().mainTexture = new Texture { name = tool.name };
			ToolController controller = tool.GetComponent<ToolController>();
			controller.initial_pos_flag = true;
			controller.useSprite = Make(tool, "InUse", typeof(UITexture)).GetComponent<UITexture>();
			controller.useSprite.mainTexture = new Texture { name = tool.name + "InUse" };
		}
		scene.trayTool = tools[0].GetComponent<ToolScript>();
		// The tray is not an alpha tool. The bake tool gets the raw-cookie sprite to fade out and
		// the baked sprite to fade in, the latter starting at alpha 0.
		scene.trayTool.isAlphaTool = false;
		scene.bakeTool = tools[1].GetComponent<ToolScript>();
		scene.bakeTool.FadeOutItemsList = Many(scene.gameObject, new[] { typeof(UISprite) }, "RawCookies");
		scene.bakeTool.FadeInItemsList = Many(scene.gameObject, new[] { typeof(UISprite) }, "BakedCookies");
		scene.bakeTool.FadeInItemsList[0].GetComponent<UISprite>().alpha = 0;
		return PlayerLoop.Prefab(scene.gameObject);
	}

	static GameObject Decoration()
	{
		DecorationSceneScript scene = Menu<DecorationSceneScript>("Decoration");
		scene.Cookies = Make(scene.gameObject, "Cookies", typeof(UITexture));
		scene.buttonsList = Many(scene.gameObject, new[] { typeof(BoxCollider) }, "StoreButton", "ShareButton");
		scene.PopUp = Make(scene.gameObject, "PopUp", typeof(TweenPosition));
		// The four grid items and their locks are children of the PopUp panel rather than of the
		// scene root.
		scene.gridItems = Many(scene.PopUp, new[] { typeof(UITexture), typeof(Decoration), typeof(BoxCollider) }, "Item1", "Item2", "Item3", "Item4");
		scene.gridItemsLocks = Many(scene.PopUp, new Type[0], "Lock1", "Lock2", "Lock3", "Lock4");
		// The four in-game decorations start hidden.
		scene.InGameObjects = Array.ConvertAll(Many(scene.gameObject, new[] { typeof(UITexture) }, "Fruit", "Nut", "Icing", "Sprinkle"), Hidden);
		scene.ingredientsButtons = Many(scene.gameObject, new[] { typeof(TweenPosition), typeof(TweenScale) }, "IcingButton", "NutButton", "SprinkleButton", "FruitButton");
		scene.endSceneButtons = Many(scene.gameObject, new[] { typeof(TweenPosition) }, "ShareEnd", "HomeEnd");
		// The frame and the rate-us panel also start hidden.
		scene.frame = Hidden(Make(scene.gameObject, "Frame", typeof(TweenScale), typeof(TweenRotation)));
		scene.rateUsPanel = Hidden(Make(scene.gameObject, "RateUs"));
		return PlayerLoop.Prefab(scene.gameObject);
	}
}
