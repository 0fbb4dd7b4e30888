// The game scene: the camera carrying the car, the music and its equalizer, obstacles, the endless
// road, score, bars, fog, background, and the HUD and pop-up screens.
using UnityEngine;
using static Build;

public static class GameScene
{
	public static void Build()
	{
		// The road material is shared by the curve control, the path manager and the fog script.
		// The things material is shared by the obstacle manager and every equalizer unit. The font
		// material goes to the FadeText and score-indicator prefabs and to SharedTextMaterial.
		Material road = new Material("Road"), things = new Material("Things"), font = new Material("Font");
		// This first-screen name matches the HUD screen added near the end of Build.
		ScreenManager screens = Screens("HudItemManager");
		// Shield and FadeText are single prefabs handed to more than one script: Shield to
		// PlayerPower and ObstacleManager, FadeText to ObstacleManager and the Equalizer.
		GameObject shield = Prefab("Shield");
		Rend(shield, new Material("Shield"));
		GameObject fadeText = Prefab("FadeText");
		Rend(fadeText, font);
		fadeText.AddComponent<TextMesh>();
		fadeText.AddComponent<FadeOutCs>();

		// The camera moves along +z; the car rides 8 ahead of it at the obstacles' height. Its box meets
		// an obstacle only in its own lane (3.5 apart) and is longer than a frame's step (at most 2).
		Camera cam = Camera("Main Camera", 0);
		GameObject camera = cam.gameObject;
		CameraScr cameraScr = camera.AddComponent<CameraScr>();
		PlayerPower power = camera.AddComponent<PlayerPower>();
		camera.AddComponent<SoundEffects>()._AudioClipArray = new AudioClip[] { Clip("Crash", 1), Clip("Bonus", 1) };
		camera.AddComponent<MotionBlur>();
		Sound(camera);
		GameObject car = Obj("Car", camera.transform, 0, 0.6f, 8);
		Rend(car, new Material("CarBody"));
		car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 5);
		CarScript carScript = car.AddComponent<CarScript>();
		car.AddComponent<PlayerJump>()._TargetObjectTransform = car.transform;
		cameraScr._CarScript = carScript;
		power.PlayerObjects = new GameObject[] { car };
		power.invisibleMaterial = new Material("Invisible");
		// Read back from the renderer that Rend gave the car above, so this line must come after
		// that call.
		power.originalMaterial = car.renderer.sharedMaterial;
		power._CarScript = carScript;
		power._ShieldPrefab = shield;

		// The health bar at height 2 goes to the car script, and the track bar at height 1 goes to
		// the equalizer.
		AudioBar health = Bar("HealthBar", 2), track = Bar("TrackBar", 1);
		GameObject hud = Obj("HUD");
		// Only the score starts with text, "0". The title and time are handed to the equalizer as
		// its two text objects.
		TextMesh title = Mesh("Title", hud.transform), time = Mesh("Time", hud.transform), score = Mesh("Score", hud.transform, "0");
		SharedTextMaterial shared = hud.AddComponent<SharedTextMaterial>();
		shared._FontMaterial = font;
		shared._textArray = new TextMesh[] { title, time, score };

		// ScoreManager and Equalizer point at each other, so the score manager's link to the
		// equalizer is set only once the equalizer exists.
		ScoreManager scores = Obj("ScoreManager").AddComponent<ScoreManager>();
		scores._TextObject = score.gameObject;
		scores._MainCamera = cam;
		scores._ScoreIndicatorPrefab = Prefab("ScoreIndicator");
		Rend(scores._ScoreIndicatorPrefab, font);
		scores._ScoreIndicatorPrefab.AddComponent<TextMesh>();
		scores._ScoreIndicatorPrefab.AddComponent<ScoreIndicator>();

		carScript._AudioBar = health;
		carScript.mgameobjAudiobar = health.gameObject;
		carScript._ShakeCamera = cam;
		carScript._ScoreManager = scores;
		carScript._ScreenManager = screens;
		carScript._CarPrefabs = new GameObject[] { CarModel("Car1"), CarModel("Car2") };

		ObstacleManager obstacles = Obj("ObstacleManager").AddComponent<ObstacleManager>();
		obstacles._TargetGameObject = camera;
		obstacles._ObstaclePrefab = Thing("Obstacle", "obstacle");
		obstacles._ObstaclePrefab.AddComponent<Obstacle>();
		obstacles._BousPrefab = Thing("Bonus", "bonus");
		obstacles._BousPrefab.AddComponent<Collectables>();
		obstacles._ShieldPrefab = shield;
		obstacles._car = car;
		obstacles._txtPrefab = fadeText;
		obstacles._SharedMaterial = things;
		obstacles._CameraScr = cameraScr;

		GameObject equalizer = Obj("Equalizer");
		Equalizer eq = equalizer.AddComponent<Equalizer>();
		equalizer.AddComponent<SpectrumAnalyzer>();
		equalizer.AddComponent<AudioSource>();
		eq._EqualizerBars = new EqualizerBar[6];
		// The numbers are read in pairs, one pair per bar: bar i gets (cutoffs[2i],
		// cutoffs[2i+1]). So Bar1 gets (0.4, 1) and Bar4 gets (-1, 0.2).
		float[] cutoffs = { 0.4f, 1, 0.2f, 0.6f, 0.2f, 0.6f, -1, 0.2f, 0, 0.6f, 0, 0.6f };
		for (int i = 0; i < 6; i++) {
			// Bars stand one apart at x = i - 2.5, from -2.5 to 2.5, centred on the equalizer.
			EqualizerBar bar = eq._EqualizerBars[i] = Obj("Bar" + (i + 1), equalizer.transform, i - 2.5f).AddComponent<EqualizerBar>();
			bar._Equalizer = eq;
			bar._VolumeCutoffs = new Vector2(cutoffs[2 * i], cutoffs[2 * i + 1]);
			bar._EqualizerUnits = new GameObject[4];
			// Each bar gets four units stacked at heights 0 to 3, all on the shared things
			// material.
			for (int j = 0; j < 4; j++) Rend(bar._EqualizerUnits[j] = Obj("Unit" + (j + 1), bar.transform, 0, j), things);
		}
		eq._CurveControl = Obj("CurveControl").AddComponent<CurvedControls>();
		// The curve control gets only the road material and empty object lists.
		eq._CurveControl.Mats = new Material[] { road };
		eq._CurveControl.Objs = new GameObject[0];
		eq._CurveControl.MatObj = new GameObject[0];
		eq._ObstacleManager = obstacles;
		eq._CameraScr = cameraScr;
		eq._AudioBar = track;
		eq._TextObject = title.gameObject;
		eq._TextObject2 = time.gameObject;
		eq._SharedMaterial = new Material("EqualizerUnit");
		eq._fadeTxtPrefab = fadeText;
		eq._ScoreManager = scores;
		eq._ScreenManager = screens;
		// A silent 120-second clip: Clip makes 120 × 8000 = 960,000 mono samples at 8000 Hz.
		eq._DefaultAudioClip = Clip("DefaultTrack", 120);
		scores._Equalizer = eq;

		PathManager paths = Obj("PathManager").AddComponent<PathManager>();
		// Three road section prefabs, all following the camera's transform.
		paths._PathPrefabArray = new GameObject[] { Section("Road1"), Section("Road2"), Section("Road3") };
		paths._SharedMaterial = road;
		paths._TargetGameObject = camera.transform;

		GameObject light = Obj("Light");
		ChangeFogColor fog = light.AddComponent<ChangeFogColor>();
		fog._Light = light.AddComponent<Light>();
		fog._RoadMaterial = road;
		// The background stands 600 ahead of the camera's starting point along z.
		GameObject background = Obj("Background", null, 0, 0, 600);
		Rend(background, new Material("Background"));
		background.AddComponent<SelectedBG>()._AvailableTextures = new Texture[] { Tex("Theme1"), Tex("Theme2"), Tex("Theme3"), Tex("Theme4"), Tex("Theme5") };

		// The HUD screen holds only the pause button, near the top right at (0.9, 0.9).
		Button(Screen<HudMenuItemManager>(screens, "HudItemManager"), "PauseButton", 0.9f, 0.9f);
		PausePopUpItemManager pause = Screen<PausePopUpItemManager>(screens, "PausePopUpItemManager");
		Button(pause, "PlayButton", 0.5f, 0.65f);
		Button(pause, "HomeButton", 0.3f, 0.45f);
		Button(pause, "RetryButton", 0.7f, 0.45f);
		// A button named Shield on the pause pop-up, a different object from the Shield prefab.
		Button(pause, "Shield", 0.5f, 0.25f);
		CompletePopUpItemManager complete = Screen<CompletePopUpItemManager>(screens, "CompletePopUpItemManager");
		// The pop-up keeps the GUIText that each Text call adds, not the GUIItemText it returns.
		complete._ReviewText = Text(complete, "ReviewText", 0.3f, 0.8f).guiText;
		complete._ScoreValue = Text(complete, "ScoreValue", 0.45f, 0.7f).guiText;
		complete._SongName = Text(complete, "SongName", 0.3f, 0.6f).guiText;
		Button(complete, "HomeButton", 0.25f, 0.3f);
		Button(complete, "RetryButton", 0.5f, 0.3f);
		Button(complete, "StoreButton", 0.75f, 0.3f);
		Text(Screen<LoadingItemManager>(screens, "LoadingItemManager"), "LoadingText", 0.45f, 0.5f, "Loading");
		InvalidPopUpItemManager invalid = Screen<InvalidPopUpItemManager>(screens, "InvalidPopUpItemManager");
		// Unlike the complete pop-up's fields, this one keeps the GUIItemText itself.
		invalid._Text = Text(invalid, "Text", 0.3f, 0.7f);
		Button(invalid, "HomeButton", 0.5f, 0.3f);
	}

	static AudioBar Bar(string name, float y)
	{
		// A bar at x 0 and the given height, with its own material named after it.
		GameObject go = Obj(name, null, 0, y);
		Rend(go, new Material(name));
		return go.AddComponent<AudioBar>();
	}

	// A car model: opens, then hovers.
	static GameObject CarModel(string name)
	{
		GameObject go = Prefab(name);
		Rend(go, new Material(name));
		Animation animation = go.AddComponent<Animation>();
		animation.AddState("Open", 2);
		animation.AddState("Hover", 1);
		return go;
	}

	// An obstacle or bonus: a 1.5 box, so it meets the car only in the car's lane (3.5 apart).
	static GameObject Thing(string name, string tag)
	{
		GameObject go = Prefab(name);
		// The tag is set on the prefab, so every copy made from it carries the tag.
		go.tag = tag;
		Box(go, 1.5f);
		Rend(go, new Material(name));
		return go;
	}

	static GameObject Section(string name)
	{
		GameObject go = Prefab(name);
		Rend(go, new Material(name));
		// A road piece with its own material, a MaterialBatching and a PathComponent.
		go.AddComponent<MaterialBatching>();
		go.AddComponent<PathComponent>();
		return go;
	}
}
