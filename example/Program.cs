// The Unity host's part: builds UI_Scene and its prefabs, then clicks what each input line names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using AdsSDK;

/// <summary>
/// Builds a scene graph that stands in for the game's menu scene, then drives it by button label.
/// Build must run before Click or Shown, because it fills Roots. It activates the roots only at its
/// end, so the scripts get Awake, OnEnable and Start after every field has been wired.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Lets Set reach private [SerializeField] fields and lets Click reach UIManager methods that
	/// are not public.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Holds the three activated roots, in the order Click searches them and Shown prints them. The
	/// Popup and Level prefabs are left out: as inactive roots they are never shown, only copied.
	/// </summary>
	public static GameObject[] Roots;

	public static void Build ()
	{
		// Every manager script sits on this one object. Its fields are set while the object is
		// still inactive, so Awake already sees them filled.
		var managers = new GameObject ("Managers");
		// A single AudioSource serves as both the music source and the sound source.
		AudioSource source = managers.AddComponent<AudioSource> ();
		Set (managers.AddComponent<AudioManager> (), "musicSource", source, "soundSource", source, "menuBGClip", Clip ("menu music"),
			"buttonClickedClip", Clip ("click"), "gameOverClip", Clip ("game over"), "gameCompleteClip", Clip ("level complete"));
		Set (managers.AddComponent<AdsManager> (), "bannerProvider", AdsProvider.Admob, "interstitialProvider", AdsProvider.Chartboost,
			"rewardedVideoProvider", AdsProvider.UnityAds, "moreGamesProvider", AdsProvider.AppLovin, "rewardedVideoCash", 500);
		Set (managers.AddComponent<IAPController> (), "nonConsumableProductIds", new[] { "no_ads" });
		Set (managers.AddComponent<RateUs> (), "storeURL", "market://details?id=com.examplestudio.cars");
		// These three arrays are read by the same index, which also matches the order of the
		// UserHeroes children below. Vehicle 1 costs 1000, vehicle 2 unlocks at level 5, and
		// vehicle 0 gets no price.
		Set (managers.AddComponent<UserHeroController> (), "userHeroStats", new[] {
			new UserHeroStats { top_speed = 0.5f, Engine = 0.4f, steer = 0.6f, priceString = "Free" },
			new UserHeroStats { top_speed = 0.6f, Engine = 0.9f, steer = 0.3f, price = 1000, priceString = "$1,000" },
			new UserHeroStats { top_speed = 0.9f, Engine = 0.7f, steer = 0.8f, priceString = "Level 5" } },
			"unlockCriteria", new[] { HeroUnlockCriteria.PriceBased, HeroUnlockCriteria.PriceBased, HeroUnlockCriteria.LevelBased },
			"unlockLevels", new[] { 0, 0, 5 });
		var heroes = new GameObject ("UserHeroes");
		foreach (string hero in new[] { "Jeep", "Truck", "Racer" })
			Child (heroes, hero);

		// GenericPopup.Create reads these children by index: title, message, then left and right.
		// Each side carries its Text and its Button on one object, so Click can find it by its
		// label text.
		var popup = new GameObject ("Popup");
		Child<Text> (popup, "Title");
		Child<Text> (popup, "Message");
		foreach (string side in new[] { "Left", "Right" })
			Child<Text> (popup, side).gameObject.AddComponent<Button> ();
		var level = new GameObject ("Level");
		level.AddComponent<Button> ();

		// The managers root is activated before this canvas, so the manager singletons already
		// exist when the canvas scripts wake.
		var canvas = new GameObject ("Canvas");
		canvas.AddComponent<Canvas> ();
		Set (canvas.AddComponent<GenericPopup> (), "popupPrefab", popup);
		UIManager ui = canvas.AddComponent<UIManager> ();
		// Each Menu button is a child named after its label and has no Text, so Click finds it by
		// name. The first label listed becomes child 0.
		GameObject main = Menu (Child (canvas, "MainMenu"), ("Play", ui.OnMainMenuPlayNextClicked), ("More Games", ui.OnMainMenuMoreGamesClicked), ("Earn Cash", ui.OnMainMenuEarnCashClicked),
			("Rate Us", ui.OnMainMenuRateUsClicked), ("Like Us", ui.OnMainMenuLikeUsClicked), ("No Ads", ui.OnNoAdsClicked), ("Restore", ui.OnRestoreClicked));
		GameObject choice = Child (canvas, "UserHeroSelectionMenu");
		UserHeroSelection selection = choice.AddComponent<UserHeroSelection> ();
		Menu (choice, ("Previous", selection.OnPreviousHeroClicked), ("Next", selection.OnNextHeroClicked),
			("Select", ui.OnUserHeroSelectionNextClicked), ("Unlock", selection.OnHeroUnlockClicked), ("Back", ui.OnUserHeroSelectionBackClicked));
		// GetChild (2) and GetChild (3) are Select and Unlock only because of the label order in
		// the Menu call above. The stat and price children are added after the buttons.
		Set (selection, "selectButton", choice.transform.GetChild (2).GetComponent<Button> (), "unlockButton", choice.transform.GetChild (3).gameObject, "speed", Child<Image> (choice, "Speed"),
			"engine", Child<Image> (choice, "Engine"), "steer", Child<Image> (choice, "Steer"), "price", Child<Text> (choice, "Price"));
		GameObject levels = Menu (Child (canvas, "LevelsMenu"), ("Play", ui.OnLevelsMenuNextClicked), ("Back", ui.OnLevelsMenuBackClicked));
		GameObject play = Menu (Child (canvas, "GamePlayMenu"), ("Pause", ui.OnPauseGameClicked));
		GameObject paused = Menu (Child (canvas, "GamePausedMenu"), ("Resume", ui.OnPauseMenuResumeClicked), ("Restart", ui.OnLevelRestartClicked), ("Main Menu", ui.OnMainMenuClicked));
		GameObject clear = Menu (Child (canvas, "LevelClearMenu"), ("Next Level", ui.OnLevelClearPlayNextClicked), ("Main Menu", ui.OnMainMenuClicked));
		GameObject failed = Menu (Child (canvas, "LevelFailedMenu"), ("Restart", ui.OnLevelRestartClicked), ("Main Menu", ui.OnMainMenuClicked));
		// Cash is added to the main menu after its buttons, so Shown prints it last there.
		Set (ui, "mainMenu", main, "userHeroSelectionMenu", choice, "levelsMenu", levels, "gamePausedMenu", paused, "levelClearMenu", clear,
			"levelFailedMenu", failed, "gamePlayMenu", play, "loadingPanel", Child (canvas, "LoadingPanel"), "playerCashText", Child<Text> (main, "Cash"),
			"numberOfLevels", 10, "levelPrefab", level, "levelsParent", Child (levels, "Levels").transform);

		// The roots are activated in this order. Each root's scripts wake, enable and start before
		// the next root is touched.
		Roots = new[] { managers, heroes, canvas };
		foreach (GameObject root in Roots)
			root.SetActive (true);
	}

	// A shown, clickable button by name or label, else a call that game play or the editor makes.
	public static bool Click (string label)
	{
		// Searches the shown objects depth first, root by root, and takes the first interactable
		// button whose name or own Text equals the label. A label used in several menus, such as
		// Main Menu, reaches whichever of them is shown first. A disabled button counts as absent.
		Button button = Roots.SelectMany (root => Shown (root.transform)).Select (t => t.GetComponent<Button> ())
			.FirstOrDefault (b => b != null && b.interactable && (b.gameObject.name == label || b.GetComponent<Text> ()?.text == label));
		// Only these three UIManager methods can be called by name, and they run whatever is
		// shown. Any other unmatched label returns false.
		if (button != null)
			button.onClick.Invoke ();
		else if (new[] { "ShowLevelClear", "ShowLevelFailed", "InitLevels" }.Contains (label))
			typeof (UIManager).GetMethod (label, Members).Invoke (UIManager.SharedInstance, null);
		else
			return false;
		return true;
	}

	/// <summary>
	/// Prints one line per shown object, indented two spaces per level, with its Text, its Image
	/// fill and a disabled mark. For example, Price under UserHeroSelectionMenu under Canvas has
	/// depth 2, so it prints as four spaces and then "Price: $1,000". Fill numbers follow the
	/// current culture.
	/// </summary>
	public static string Shown () => string.Concat (Roots.SelectMany (root => Shown (root.transform)).Select (t => new string (' ', 2 * Depth (t)) + t.gameObject.name
		+ (t.GetComponent<Text> () is Text text ? ": " + text.text : "") + (t.GetComponent<Image> () is Image image ? ": " + image.fillAmount : "")
		+ (t.GetComponent<Button> () is { interactable: false } ? " (disabled)" : "") + "\n"));

	/// <summary>
	/// A pre-order walk that stops at any inactive object, so a hidden menu hides all of its
	/// buttons. Checking activeSelf is enough because the walk never descends past an inactive
	/// parent.
	/// </summary>
	static IEnumerable<Transform> Shown (Transform t) =>
		t.gameObject.activeSelf ? Enumerable.Range (0, t.childCount).SelectMany (i => Shown (t.GetChild (i))).Prepend (t) : new Transform[0];

	static int Depth (Transform t) => t.parent == null ? 0 : Depth (t.parent) + 1;

	/// <summary>
	/// Fields come as name, value pairs. A name not found on the component's type makes GetField
	/// return null and SetValue throw, and an odd count runs past the end of the array.
	/// </summary>
	static void Set (object component, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2)
			component.GetType ().GetField ((string)fields [i], Members).SetValue (component, fields [i + 1]);
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };

	/// <summary>
	/// A child is created active, unlike a root.
	/// </summary>
	static GameObject Child (GameObject parent, string name) => new GameObject (name, parent.transform);

	static T Child<T> (GameObject parent, string name) where T : Component, new() => Child (parent, name).AddComponent<T> ();

	/// <summary>
	/// Returns the menu so it can be handed straight to Set.
	/// </summary>
	static GameObject Menu (GameObject menu, params (string label, UnityAction onClick)[] buttons)
	{
		foreach (var b in buttons)
			Child<Button> (menu, b.label).onClick.AddListener (b.onClick);
		return menu;
	}

	static void Main ()
	{
		Build ();
		Console.Write (Shown ());
		// Reads until the end of input, echoing each line after a "> " prompt and then printing
		// either the tree or a not-found message.
		for (string line; (line = Console.ReadLine ()) != null;) {
			Console.WriteLine ("> " + line);
			Console.Write (Click (line) ? Shown () : "No button \"" + line + "\" is shown.\n");
		}
	}
}
