/*
 * Drives timed action components and the menu, game and store scenes through a host engine that is
 * stepped frame by frame, then checks positions, colours, textures and printed screen state at set
 * times. Action tests build a fresh actor, queue actions with Run and step frames directly. Scene
 * tests go through Play, which loads a scene, waits half a second and runs typed commands. Every
 * test starts with EngineHost.Reset, through Fresh or Play.Start. The engine host, Time,
 * PlayerPrefs, Screen and Random are static, which is why parallel test runs are disabled.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PartsTests
{
	/// <summary>
	/// Each EngineHost.Frame advances one frame. The delay theory below implies 0.02 s of unscaled
	/// time per frame, and the frame counts in these tests are built on that figure.
	/// </summary>
	static void Frames(int n) { for (int i = 0; i < n; i++) EngineHost.Frame(); }

	static GameObject Fresh()
	{
		EngineHost.Reset();
		return new GameObject("Actor");
	}

	static CDelayTime Delay(GameObject go, float seconds)
	{
		CDelayTime delay = go.AddComponent<CDelayTime>();
		delay.actionWithDuration(seconds);
		return delay;
	}

	/// <summary>
	/// T must be CSequence or CSpawnAction, because any other type falls to the CSpawnAction cast
	/// and becomes null there. Arguments are evaluated first, so in nested calls the inner action
	/// is built and started before the outer one receives it.
	/// </summary>
	static T Run<T>(GameObject go, params CAction[] actions) where T : CAction, new()
	{
		T action = go.AddComponent<T>();
		if (action is CSequence) (action as CSequence).actionWithActions(actions);
		else (action as CSpawnAction).actionWithActions(actions);
		action.runAction();
		return action;
	}

	static string Look() { return Play.Do("look"); }

	[Fact]
	public void SequenceMovesThenCallsBackEvenWithTimeStopped()
	{
		GameObject go = Fresh();
		// With a time scale of zero, scaled time stops, yet the move still finishes, so these
		// actions count frames by default.
		Time.timeScale = 0;
		CMoveTo move = go.AddComponent<CMoveTo>();
		move.actionWith(go, new Vector3(0, 2, 0), 0.5f);
		bool called = false;
		CCallFunc call = go.AddComponent<CCallFunc>();
		call.actionWithCallBack(() => called = true);
		Run<CSequence>(go, move, call);
		// At 0.02 s per frame, 0.5 s is 25 frames. The callback runs only after the move, so it is
		// still unset at 24 frames and set by 27.
		Frames(24);
		Assert.False(called);
		Frames(3);
		Assert.True(called);
		Assert.Equal(2, go.transform.position.y, 3);
	}

	[Fact]
	public void SpawnEndsWhenAllHaveAndCallFuncWithObjHandsItsObject()
	{
		GameObject go = Fresh();
		GameObject handed = null;
		CCallFuncWithObj call = go.AddComponent<CCallFuncWithObj>();
		call.actionWithCallBack(o => handed = o, go);
		// The spawn holds delays of 0.1 s and 0.3 s and ends only with the longer one, 15 frames
		// in. The sequence then calls call, so handed is still null at 12 frames and is go by 18.
		Run<CSequence>(go, Run<CSpawnAction>(go, Delay(go, 0.1f), Delay(go, 0.3f)), call);
		Frames(12);
		Assert.Null(handed);
		Frames(6);
		Assert.Same(go, handed);
	}

	[Theory]
	[InlineData(true, 10)]
	[InlineData(false, 20)]
	public void DelayCountsFramesOrDeltaTime(bool perFrame, int frames)
	{
		GameObject go = Fresh();
		// Half time scale splits the two cases. Counting frames, 0.2 s is 0.2 / 0.02 = 10 frames.
		// Counting scaled deltaTime, each frame adds only 0.01 s, so it takes 20 frames.
		Time.timeScale = 0.5f;
		CDelayTime delay = Delay(go, 0.2f);
		delay._frameRateDependant = perFrame;
		bool done = false;
		delay.internalAnimationCallBack = a => done = true;
		delay.runAction();
		// Checking at frames-2 and again at frames+1 leaves a frame of slack on either side of the
		// exact end.
		Frames(frames - 2);
		Assert.False(done);
		Frames(3);
		Assert.True(done);
	}

	[Fact]
	public void ScaleRotateAndColourReachTheirEnds()
	{
		GameObject go = Fresh();
		// The z value of 5 must survive, because the scale action takes a Vector2 and sets only x
		// and y.
		go.transform.localScale = new Vector3(1, 1, 5);
		Material material = new Material("M");
		CScaleTo scale = go.AddComponent<CScaleTo>();
		scale.actionWith(go, new Vector2(2, 3), 0.2f);
		CRotateFromTo rotate = go.AddComponent<CRotateFromTo>();
		rotate.actionWith(go, Vector3.zero, new Vector3(0, 0, 90), 0.2f);
		CChangeColorMat colour = go.AddComponent<CChangeColorMat>();
		colour.actionWith(material, Color.red, 0.2f);
		Run<CSpawnAction>(go, scale, rotate, colour);
		// At 5 of the 10 frames the rotation is midway, near 45 degrees, which is inside the loose
		// 10 to 80 range.
		Frames(5);
		Assert.InRange(go.transform.localEulerAngles.z, 10, 80);
		// At 15 frames all three 0.2 s actions are done, so the checks expect their exact end
		// values.
		Frames(10);
		Assert.Equal(new Vector3(2, 3, 5), go.transform.localScale);
		Assert.Equal(90, go.transform.localEulerAngles.z, 3);
		Assert.Equal(Color.red, material.color);
	}

	[Fact]
	public void SequenceAndSpawnPassPauseAndResumeOn()
	{
		GameObject go = Fresh();
		CMoveTo move = go.AddComponent<CMoveTo>();
		move.actionWith(go, new Vector3(4, 0, 0), 0.2f);
		// The move sits inside a spawn inside a sequence, so pausing the outer sequence must reach
		// the move two levels down.
		CSequence sequence = Run<CSequence>(go, Run<CSpawnAction>(go, move));
		Frames(5);
		sequence.pauseAction();
		float x = go.transform.position.x;
		Frames(20);
		Assert.Equal(x, go.transform.position.x);
		sequence.resumeAction();
		// Paused at 5 of 10 frames, the move needs 5 more after resuming; 10 frames leaves room
		// for it to land on x = 4.
		Frames(10);
		Assert.Equal(4, go.transform.position.x, 3);
	}

	[Fact]
	public void ScreenFadesInSettlesAndATapShowsTheNextScreen()
	{
		Play.Start("MenuScene");
		Assert.Contains("MainMenuItemManager (Settled)", Look());
		// Click and look run in one Do, so the look sees the main menu in its Exiting phase right
		// after the tap.
		Assert.Contains("MainMenuItemManager (Exiting)", Play.Do("click Help", "look"));
		Play.Do("wait 0.4");
		GUITexture button = GameObject.Find("BackToHomeButton").guiTexture;
		Assert.Null(GameObject.Find("MainMenuItemManager"));
		Assert.Contains("HelpMenuItemManager (Enter)", Look());
		// Partway through Enter the back button is still fading in; it settles at alpha 0.5, not
		// 1.
		Assert.InRange(button.color.a, 0.01f, 0.49f);
		Play.Do("wait 0.3");
		Assert.Contains("HelpMenuItemManager (Settled)", Look());
		Assert.Equal(0.5f, button.color.a, 3);
	}

	[Fact]
	public void LatestScreenRequestWins()
	{
		Play.Start("MenuScene");
		ScreenManager screens = Play.Find<ScreenManager>("ScreenManager");
		// Two requests arrive with no frame between them. The second replaces the first, so
		// Difficulty enters, not Help.
		screens.LoadScreen("HelpMenuItemManager");
		screens.LoadScreen("DifficultyMenuItemManager");
		Play.Do("wait 0.4");
		Assert.Contains("DifficultyMenuItemManager (Enter)", Look());
		screens.LoadScreen("MainMenuItemManager");
		Play.Do("wait 1");
		Assert.NotNull(GameObject.Find("MainMenuItemManager"));
		Assert.Null(GameObject.Find("DifficultyMenuItemManager"));
		Assert.Null(GameObject.Find("HelpMenuItemManager"));
	}

	[Fact]
	public void DisabledButtonIgnoresATap()
	{
		Play.Start("MenuScene");
		// The flag is set before the Difficulty screen loads, and that screen then shows
		// SelectOwnSong as disabled.
		PlayerPrefs.SetInt("PlayFromLibrary", 1);
		Play.Find<ScreenManager>("ScreenManager").LoadScreen("DifficultyMenuItemManager");
		Play.Do("wait 1");
		Assert.Contains("button SelectOwnSong [disabled]", Look());
		Play.Do("click SelectOwnSong", "wait 1");
		// The screen still exists a second after the tap, so the tap started no transition.
		Assert.NotNull(GameObject.Find("DifficultyMenuItemManager"));
	}

	[Fact]
	public void FogLightAndRoadChangeColourTogether()
	{
		// A fixed seed makes the random colour changes repeatable.
		Random.seed = 3;
		Play.Start("GameScene");
		ChangeFogColor fog = Play.Find<ChangeFogColor>("Light");
		Color before = RenderSettings.fogColor;
		Play.Do("wait 0.2");
		Assert.NotEqual(before, RenderSettings.fogColor);
		Assert.Equal(RenderSettings.fogColor, fog._Light.color);
		Assert.Equal(RenderSettings.fogColor, fog._RoadMaterial.color);
	}

	[Fact]
	public void WobbleTurnsTheLogoALittle()
	{
		Random.seed = 3;
		Play.Start("MenuScene");
		Transform logo = GameObject.Find("Logo").transform;
		Vector3 before = logo.localEulerAngles;
		Play.Do("wait 0.1");
		Assert.NotEqual(before, logo.localEulerAngles);
		// Adding 5 and wrapping at 360 maps any angle within 5 degrees of zero into 0 to 10. For
		// example, 357 becomes 2 and 3 becomes 8.
		Assert.InRange((logo.localEulerAngles.x + 5) % 360, 0, 10);
		Assert.InRange((logo.localEulerAngles.y + 5) % 360, 0, 10);
		// A second object starting at 90 degrees checks that the wobble stays near its own
		// starting angle, not near zero.
		Transform turned = new GameObject("Turned").transform;
		turned.localEulerAngles = new Vector3(0, 90, 0);
		turned.gameObject.AddComponent<WobbleEffect>();
		Play.Do("wait 0.1");
		Assert.InRange(turned.localEulerAngles.y, 85, 95);
	}

	[Fact]
	public void SpaceLiftsTheCarAndBringsItBack()
	{
		Play.Start("GameScene");
		Transform car = GameObject.Find("Car").transform;
		float y = car.localPosition.y;
		// After Space and 1.5 s the car must be more than 0.1 higher. After 5 s more it is back at
		// its starting height, to one decimal place.
		Play.Do("key space", "wait 1.5");
		Assert.True(car.localPosition.y > y + 0.1f);
		Play.Do("wait 5");
		Assert.Equal(y, car.localPosition.y, 1);
	}

	[Fact]
	public void FadeTextFadesRisesAndGoes()
	{
		Play.Start("GameScene");
		GameObject text = (GameObject)Object.Instantiate(Play.Find<ObstacleManager>("ObstacleManager")._txtPrefab);
		Play.Do("wait 1.5");
		// At 1.5 s the text is about half faded and has risen above 4.
		Assert.InRange(text.renderer.material.color.a, 0.4f, 0.6f);
		Assert.True(text.transform.position.y > 4);
		Play.Do("wait 1.6");
		// A destroyed object is not a null reference, so the check uses Unity's overloaded ==
		// instead of Assert.Null.
		Assert.True(text == null);
	}

	[Fact]
	public void SparkleGrowsThenDestroysItself()
	{
		Play.Start("MenuScene");
		Transform sparkle = GameObject.Find("Sparkle").transform;
		// Play.Start already waited 0.5 s, so the sparkle is partly grown. After 0.7 s more it is
		// at full size, and a second later it has removed itself.
		Assert.InRange(sparkle.localScale.x, 0.2f, 0.9f);
		Play.Do("wait 0.7");
		Assert.Equal(1, sparkle.localScale.y, 3);
		Play.Do("wait 1");
		Assert.Null(GameObject.Find("Sparkle"));
	}

	[Fact]
	public void AspectCorrectorKeepsTheLogoByTheEdgeOfAWideScreen()
	{
		// On a 2:1 screen the logo must sit at x -6.333 to two decimals. The finally block puts
		// 800 by 480 back, because the resolution is static and shared with the tests that follow.
		Screen.SetResolution(1000, 500, false);
		try {
			Play.Start("MenuScene");
			Assert.Equal(-6.333f, GameObject.Find("Logo").transform.position.x, 2);
		}
		finally {
			Screen.SetResolution(800, 480, false);
		}
	}

	[Fact]
	public void TextsShareTheFontMaterial()
	{
		Play.Start("GameScene");
		SharedTextMaterial shared = Play.Find<SharedTextMaterial>("HUD");
		// Assert.Same requires the very same material object, not an equal copy.
		Assert.All(shared._textArray, t => Assert.Same(shared._FontMaterial, t.renderer.sharedMaterial));
	}

	[Fact]
	public void PressedDisabledCarShowsDisabledSelectedTexture()
	{
		Play.Start("MenuScene");
		Application.LoadLevel("StoreScene");
		Play.Do("wait 1");
		GameObject car = GameObject.Find("car2");
		Vector3 at = Camera.main.WorldToScreenPoint(car.transform.position);
		// The press is aimed at the car's projected screen point. While it is held, the disabled
		// car shows its selected variant; on release it goes back to plain disabled.
		Input.MouseButton(true, at);
		Play.Do("wait 0.02");
		Assert.Equal("car2DisabledSelected", car.renderer.material.mainTexture.name);
		Input.MouseButton(false, at);
		Play.Do("wait 0.02");
		Assert.Equal("car2Disabled", car.renderer.material.mainTexture.name);
	}

	[Fact]
	public void HiderHidesAllOrOnlyTheItems()
	{
		Play.Start("MenuScene");
		Hider hider = Play.Find<Hider>("Hider");
		// GameObject.Find returns only active objects, so null here means the object is hidden.
		hider.HidePartialObjects(true);
		Assert.Null(GameObject.Find("PlayButton"));
		Assert.NotNull(GameObject.Find("MenuTray"));
		hider.HideObjects(true);
		Assert.Null(GameObject.Find("MenuTray"));
		hider.HideObjects(false);
		hider.HidePartialObjects(false);
		Assert.NotNull(GameObject.Find("PlayButton"));
	}

	[Fact]
	public void BarFollowsItsCompletionClamped()
	{
		Play.Start("GameScene");
		AudioBar bar = Play.Find<AudioBar>("HealthBar");
		// Each completion is clamped to 0..1 and placed at x = -20 + 20 * c. So 0.25 gives -15, 2
		// clamps to 1 and gives 0, and -1 clamps to 0 and gives -20. The texture offset follows as
		// x / 20.
		float[] completions = { 0.25f, 2, -1 }, xs = { -15, 0, -20 };
		for (int i = 0; i < 3; i++) {
			bar._Completion = completions[i];
			Play.Do("wait 0.02");
			Assert.Equal(xs[i], bar.transform.position.x, 3);
			Assert.Equal(xs[i] / 20, bar.renderer.material.mainTextureOffset.x, 3);
		}
	}
}
