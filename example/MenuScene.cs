// The menu: main, help, difficulty, loading (with the file chooser) and invalid-track screens, the
// menu tray with the chosen car, the Hider, the media library's listener and a wobbling logo.
using UnityEngine;
using static Build;

public static class MenuScene
{
	public static void Build()
	{
		Camera camera = global::Build.Camera("Main Camera", -6);
		ScreenManager manager = Screens("MainMenuItemManager");
		MainMenuItemManager main = Screen<MainMenuItemManager>(manager, "MainMenuItemManager");
		Button(main, "Help", 0.1f, 0.8f);
		Button(main, "RemoveAds", 0.9f, 0.8f);
		Button(main, "BackButton", 0.1f, 0.1f);
		Button(main, "BackToHomeButton", 0.9f, 0.1f);

		HelpMenuItemManager help = Screen<HelpMenuItemManager>(manager, "HelpMenuItemManager");
		Button(help, "BackToHomeButton", 0.1f, 0.1f);
		Text(help, "HelpText", 0.5f, 0.9f, "Tilt to steer\nCollect yellow, avoid red");

		// Difficulties down the left, song choices and Cancel down the right; the tip in the middle.
		DifficultyMenuItemManager difficulty = Screen<DifficultyMenuItemManager>(manager, "DifficultyMenuItemManager");
		difficulty._TextObject = Text(difficulty, "Tip", 0.5f, 0.5f).guiText;
		string[] names = { "Easy", "Medium", "Hard", "Extreme", "SelectOwnSong", "FullSong", "90SecSong", "Cancel" };
		GUIItemButton[] buttons = new GUIItemButton[names.Length];
		for (int i = 0; i < names.Length; i++) {
			buttons[i] = Button(difficulty, names[i], i < 4 ? 0.1f : 0.9f, 0.8f - 0.15f * (i % 4));
		}
		difficulty._SelectSongs = buttons[4];
		difficulty._FullSong = buttons[5];
		difficulty._90Sec = buttons[6];

		LoadingItemManager loading = Screen<LoadingItemManager>(manager, "LoadingItemManager");
		loading.gameObject.AddComponent<FileOpener>();
		Text(loading, "LoadingText", 0.5f, 0.1f, "Loading...");

		InvalidPopUpItemManager invalid = Screen<InvalidPopUpItemManager>(manager, "InvalidPopUpItemManager");
		invalid._Text = Text(invalid, "Message", 0.5f, 0.5f);
		Button(invalid, "HomeButton", 0.1f, 0.1f);

		// The tray round the origin: its front item 3 in front of the camera, the car below its middle.
		GameObject trayObject = Obj("MenuTray");
		Sound(trayObject);
		TrayMenu tray = trayObject.AddComponent<TrayMenu>();
		tray._ReleativeCam = camera;
		tray._TrayItemArray = new GameObject[0];
		Material material = new Material("MenuItem");
		string[] items = { "PlayButton", "SelectTrack", "Store", "HighScore", "Credits" };
		for (int i = 0; i < items.Length; i++) Selectable(TrayItem(tray, items[i], i, 3, material));
		MenuTrayDelegate trayDelegate = trayObject.AddComponent<MenuTrayDelegate>();
		trayDelegate._ScreenManager = manager;
		trayDelegate._CarArray = new GameObject[] { Car("Car0"), Car("Car1") };

		Hider hider = Obj("Hider").AddComponent<Hider>();
		hider._ObjectsToHide = new GameObject[] { trayObject };
		hider._ObjectsToPartiallyHide = tray._TrayItemArray;
		Obj("MediaPlayerCommunicator").AddComponent<MediaPlayerCommunicator>()._ScreenManager = manager;

		// A logo near the top left edge kept there on wider screens, with a sparkle on it.
		GameObject logo = Obj("Logo", null, -3, 4);
		Rend(logo, new Material("Logo"));
		logo.AddComponent<WobbleEffect>();
		GameObject sparkle = Obj("Sparkle", logo.transform);
		sparkle.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Rend(sparkle, new Material("Sparkle"));
		sparkle.AddComponent<Sparkle>();
		AspectCorrector corrector = camera.gameObject.AddComponent<AspectCorrector>();
		corrector.baseAspectRatio = new Vector2(4, 3);
		corrector.objectToBeCorrectedArray = new GameObject[] { logo };
		corrector._RefCamera = camera;
	}

	static GameObject Car(string name)
	{
		GameObject car = Prefab(name);
		Rend(car, new Material(name));
		return car;
	}
}
