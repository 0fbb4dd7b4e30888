/*
 * Drives the game scene through the test host and checks its behaviour end to end. Game resets the
 * engine, applies the given prefs and loads GameScene, and every test starts from it or from a
 * bare engine reset. The small helpers then read texts, tagged objects and the score manager, or
 * drop obstacle and bonus prefabs onto the car, between scripted waits and single frames. Tests
 * that depend on spawning set Random.seed first so placements repeat.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class GameTests
{
	// The game scene after a reset and the given prefs (without TUTORIAL 1 it is the first game).
	static string Game(Action prefs, params string[] commands)
	{
		// Prefs are applied after the reset but before the scene loads, so the scene reads them as
		// it starts. The prepended half-second wait lets it settle before the caller's commands
		// run.
		EngineHost.Reset();
		Scenes.Register();
		prefs?.Invoke();
		Application.LoadLevel("GameScene");
		return Play.Do(new[] { "wait 0.5" }.Concat(commands).ToArray());
	}

	static void Track(string url, string title = "Song")
	{
		// All three prefs are needed for the game to use the given file instead of its default
		// track.
		PlayerPrefs.SetInt("PlayFromLibrary", 1);
		PlayerPrefs.SetString("MusicURL", url);
		PlayerPrefs.SetString("MusicTitle", title);
	}

	// 16-bit 8 kHz mono noise, loud and loud/2 by turns each half second.
	static string Wav(string name, float seconds, double loud)
	{
		string path = Path.Combine(Path.GetTempPath(), name + ".wav");
		// Worked example: 2 seconds gives n = 16000 samples, so the data chunk is 32000 bytes and
		// the RIFF size is 32036.
		int n = (int)(seconds * 8000);
		// A fixed seed makes the noise identical on every run.
		var random = new System.Random(1);
		using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
			w.Write("RIFF".ToCharArray()); w.Write(36 + 2 * n); w.Write("WAVEfmt ".ToCharArray());
			// The fmt chunk declares PCM, mono, 8000 Hz, 16000 bytes per second, 2-byte frames and
			// 16 bits per sample.
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(2 * n);
			// i / 4000 % 2 + 1 is 1 for the first half second and 2 for the next, so the amplitude
			// alternates between loud/2 and loud. NextDouble() - 0.5 keeps each sample within half
			// of that.
			for (int i = 0; i < n; i++) w.Write((short)(loud * 32767 * (i / 4000 % 2 + 1) / 2 * (random.NextDouble() - 0.5)));
		}
		return path;
	}

	static string Text(string name) { return Play.Find<TextMesh>(name).text; }
	static string[] Texts() { return EngineHost.SceneObjects().Select(g => g.GetComponent<TextMesh>()).Where(t => t != null).Select(t => t.text).ToArray(); }
	/// <summary>
	/// Compares each object's tag directly, so objects without the tag are simply skipped.
	/// </summary>
	static GameObject[] Tagged(string tag) { return EngineHost.SceneObjects().Where(g => g.tag == tag).ToArray(); }
	static ScoreManager Scores() { return Play.Find<ScoreManager>("ScoreManager"); }

	// A copy of ObstacleManager's obstacle or bonus prefab right on the car.
	static GameObject Hit(bool bonus)
	{
		ObstacleManager om = Play.Find<ObstacleManager>("ObstacleManager");
		// Spawns the prefab at the car's current position so it overlaps the car at once.
		GameObject thing = (GameObject)GameObject.Instantiate(bonus ? om._BousPrefab : om._ObstaclePrefab, GameObject.Find("Car").transform.position, Quaternion.identity);
		// The short wait lets the scene react to the overlap before the caller asserts.
		Play.Do("wait 0.02");
		return thing;
	}

	[Theory]
	[InlineData(true, "1:29", "1:22")]
	[InlineData(false, "1:59", "1:52")]
	public void PlaysTrackWithTitleAndCountdownAndStartsAtSeven(bool chosen, string first, string later)
	{
		// This title is 52 characters long, so the test expects the first 50 followed by "...".
		string title = "A title longer than fifty characters is cut off here";
		// Without a chosen track, no library prefs are set and the scene falls back to its default
		// track with FullSong set to 1.
		Game(() => { if (chosen) Track(Wav("tgame_song", 2, 0.1), title); PlayerPrefs.SetInt("FullSong", chosen ? 0 : 1); });
		Assert.Equal(chosen ? title.Substring(0, 50) + "..." : "DefaultTrack", Text("Title"));
		Assert.Equal(first, Text("Time"));
		AudioSource audio = Play.Find<AudioSource>("Equalizer");
		Assert.True(audio.isPlaying);
		Assert.Equal(chosen ? "tgame_song" : "DefaultTrack", audio.clip.name);
		Assert.DoesNotContain("tilt let and right", Texts());
		// Both expected clock values fall by exactly seven seconds over this wait. By then the
		// tutorial text has appeared, the camera has moved forward and obstacles are no longer
		// waiting.
		Play.Do("wait 7");
		Assert.Equal(later, Text("Time"));
		Assert.Contains("tilt let and right", Texts());
		Assert.True(Camera.main.transform.position.z > 0);
		Assert.False(Play.Find<ObstacleManager>("ObstacleManager").mbWaitingForStartSignal);
	}

	[Theory]
	[InlineData("missing")]
	[InlineData("garbage")]
	[InlineData("")]
	public void UnreadableOrMissingTrackShowsInvalidTrack(string kind)
	{
		// The "missing" file is never written, and the empty kind passes an empty path.
		string path = kind == "" ? "" : Path.Combine(Path.GetTempPath(), "tgame_" + kind + ".wav");
		if (kind == "garbage") File.WriteAllText(path, "RIFF....WAVE no data");
		Game(() => Track(path), "wait 1");
		Assert.Equal("INVALID TRACK", Text("Title"));
		Assert.NotNull(GameObject.Find("InvalidPopUpItemManager"));
		// The screen manager's userdata must read "InGame" so the invalid pop-up knows it was
		// opened during a game.
		Assert.Equal("InGame", Play.Find<ScreenManager>("ScreenManager").userdata);
		Assert.False(Play.Find<AudioSource>("Equalizer").isPlaying);
	}

	[Fact]
	public void TimeUpShowsResultWithScoreSongSavedAndSent()
	{
		// FullSong 1 plays the whole 1-second file, so time runs out during the first wait.
		Game(() => { Track(Wav("tgame_short", 1, 0.1), "Short Song"); PlayerPrefs.SetInt("FullSong", 1); });
		Scores()._Score = 5500;
		// After one second the game has stopped time, yet the result pop-up still appears during
		// the next wait.
		string output = Play.Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		output += Play.Do("wait 1");
		Assert.NotNull(GameObject.Find("CompletePopUpItemManager"));
		Assert.Equal("5500", Play.Find<GUIText>("ScoreValue").text);
		Assert.Equal("Short Song", Play.Find<GUIText>("SongName").text);
		// Prefs are reset with the engine, so the first high-score slot receives this score.
		Assert.Equal("Short Song", PlayerPrefs.GetString("HighScoreTrack_1"));
		Assert.Equal(5500, PlayerPrefs.GetInt("HighScoreValue_1"));
		Assert.Contains("[native] leaderboard send_Score 5500", output);
	}

	[Theory]
	[InlineData("click HomeButton", "MenuScene")]
	[InlineData("click RetryButton", "GameScene")]
	[InlineData("click StoreButton", "StoreScene")]
	[InlineData("key Escape", "MenuScene")]
	public void ResultLeavesWithTimeRunning(string command, string scene)
	{
		// The 2-second wait is past the end of the 1-second track, so the result screen is already
		// up.
		Game(() => { Track(Wav("tgame_short", 1, 0.1)); PlayerPrefs.SetInt("FullSong", 1); }, "wait 2");
		Assert.Contains("[scene] " + scene, Play.Do(command, "wait 1.5"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MusicLightsBarsBendsRoadAndPacesCamera()
	{
		// A quiet 3-second noise clip is used, and the 8-second wait gets past the start of play.
		Game(() => Track(Wav("tgame_noise", 3, 0.05)), "wait 8");
		Equalizer eq = Play.Find<Equalizer>("Equalizer");
		Material road = eq._CurveControl.Mats[0];
		// Both extremes start at 0, so the check after the loop needs road offsets above 1 and
		// below -1 across the twelve half-second samples.
		float min = 0, max = 0;
		for (int i = 0; i < 12; i++) {
			Play.Do("wait 0.5");
			min = Math.Min(min, road.GetVector("_QOffset").x);
			max = Math.Max(max, road.GetVector("_QOffset").x);
			Assert.DoesNotContain(eq._EqualizerBars, b => b._VolumeLevel == 0 || float.IsInfinity(b._VolumeLevel));
			// At every sample, at least one bar must have fewer than four units lit.
			Assert.Contains(eq._EqualizerBars, b => b._EqualizerUnits.Count(u => u.activeSelf) < 4);
		}
		Assert.True(max > 1 && min < -1);
		// 50 is the speed BeatChangeSetsCameraTargetSpeed expects for a slow 3-second beat gap.
		Assert.NotEqual(50, eq._CameraScr.mfTargetSpeed);
	}

	[Fact]
	public void ObstaclesComeAheadAndFirstGameStopsCameraUntilTextFades()
	{
		Random.seed = 1;
		// Null prefs leave TUTORIAL unset, so this run is treated as the first game.
		Game(null);
		Transform camera = Camera.main.transform;
		// Steps at most 500 frames until the first obstacle appears, so a stall fails the asserts
		// instead of hanging.
		for (int i = 0; i < 500 && Tagged("obstacle").Length == 0; i++) EngineHost.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL"));
		GameObject[] obstacles = Tagged("obstacle");
		// Obstacles may only sit in the three lanes at x -3.5, 0 and 3.5.
		Assert.All(obstacles, o => Assert.Contains(o.transform.position.x, new[] { -3.5f, 0, 3.5f }));
		// At least one obstacle must be within 25 units of 300 ahead of the camera.
		Assert.Contains(obstacles, o => Math.Abs(o.transform.position.z - camera.position.z - 300) < 25);
		for (int i = 0; i < 750 && !Texts().Contains("Avoid Obstacles"); i++) EngineHost.Frame();
		float z = camera.position.z;
		Play.Do("wait 1");
		Assert.Contains("Avoid Obstacles", Texts());
		// The camera must hold still while the tutorial text shows, then move on once it has
		// faded.
		Assert.Equal(z, camera.position.z);
		Play.Do("wait 2.5");
		Assert.True(camera.position.z > z);
	}

	[Fact]
	public void BannerManagerOnceSignalledMakesAPatternASecondPacedByBeats()
	{
		Game(null);
		Random.seed = 1;
		ObstacleManager om = Play.Find<ObstacleManager>("ObstacleManager");
		// The BannerManager is built by hand and borrows the scene ObstacleManager's target,
		// prefabs and camera.
		BannerManager banner = new GameObject("Banner").AddComponent<BannerManager>();
		banner._TargetGameObject = om._TargetGameObject;
		banner._ObstaclePrefab = om._ObstaclePrefab;
		banner._BousPrefab = om._BousPrefab;
		banner._CameraScr = om._CameraScr;
		// Counts frames in which the number of obstacles and bonuses grew. A pattern of several
		// objects spawned in one frame therefore counts once.
		Func<int, int> patterns = frames => {
			int n = 0;
			for (int i = 0; i < frames; i++) {
				int before = Tagged("obstacle").Length + Tagged("bonus").Length;
				EngineHost.Frame();
				if (Tagged("obstacle").Length + Tagged("bonus").Length > before) n++;
			}
			return n;
		};
		// Before the start signal, no patterns may spawn.
		Assert.Equal(0, patterns(60));
		banner.mbWaitingForStartSignal = false;
		Assert.Equal(3, patterns(105));
		Assert.NotEmpty(Tagged("bonus"));
		// Every spawned object must lie between z 259 and 321.
		Assert.All(Tagged("obstacle").Concat(Tagged("bonus")), o => Assert.InRange(o.transform.position.z, 259, 321));
		banner.ValuesFromBeats(new[] { 2f });
		// A beat gap of 2 and then 1.02 must set the target speed to 95, after which only one
		// pattern may spawn in 150 frames.
		banner.ValuesFromBeats(new[] { 1.02f });
		Assert.Equal(95, om._CameraScr.mfTargetSpeed, 2);
		Assert.Equal(1, patterns(150));
	}

	[Theory]
	[InlineData(0, "Car1", 7)]
	[InlineData(1, "Car2", 11)]
	public void TiltSteersAndLeansDistanceScoresModelOpensThenHovers(int car, string model, float hover)
	{
		Random.seed = 1;
		// TUTORIAL 1 skips the first-game behaviour. The waits add up to 12 seconds for either
		// car: (hover - 1) + 1 + (12 - hover).
		Game(() => { PlayerPrefs.SetInt("CarSelected", car); PlayerPrefs.SetInt("TUTORIAL", 1); }, "tilt 1", "wait " + (hover - 1));
		GameObject carModel = GameObject.Find(model + "(Clone)");
		Transform body = GameObject.Find("Car").transform;
		// The chosen model is spawned as a child of the Car object.
		Assert.Same(body, carModel.transform.parent);
		Animation animation = carModel.GetComponent<Animation>();
		// One second before the hover time, Open is playing and Hover has not started yet.
		Assert.True(animation["Open"].time > 0);
		Assert.Equal(0, animation["Hover"].time);
		Play.Do("wait 1");
		Assert.True(animation["Hover"].time > 0);
		Play.Do("wait " + (12 - hover));
		Assert.Equal(3.5f, body.localPosition.x);
		// Holding the tilt must leave the car in the right lane at x 3.5, leaned to 340 degrees.
		Assert.Equal(340, body.eulerAngles.z, 1);
		Assert.Equal("2", Text("Score"));
	}

	[Fact]
	public void CollisionsCostScoreAndHealthBonusesAddScoreAndBlur()
	{
		Game(() => PlayerPrefs.SetInt("Difficulty", 1));
		MotionBlur blur = Camera.main.GetComponent<MotionBlur>();
		AudioBar health = Play.Find<AudioBar>("HealthBar");
		Scores()._Score = 1000;
		// A bonus must hide itself, add 100 to the score and set the blur to 0.1.
		Assert.False(Hit(true).renderer.enabled);
		Assert.Equal("1100", Text("Score"));
		Assert.Equal(0.1f, blur.blurAmount, 3);
		// An obstacle must take 400 off the score, clear the blur, shake the camera and cut health
		// by 0.1.
		Hit(false);
		Assert.Equal("700", Text("Score"));
		Assert.Equal(0, blur.blurAmount);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		Assert.Equal(0.9f, health._Completion, 3);
		// Eight hits in all leave 0.2 health with a green bar. A ninth leaves 0.1 and turns it
		// red.
		for (int i = 0; i < 7; i++) Hit(false);
		Assert.Equal(Color.green, health.renderer.material.GetColor("_TintColor"));
		Hit(false);
		Assert.Equal(Color.red, health.renderer.material.GetColor("_TintColor"));
		// The tenth hit drains health to 0, which stops time and leads to the result pop-up.
		Hit(false);
		Assert.Equal(0, health._Completion);
		Assert.Equal(0, Time.timeScale);
		Play.Do("wait 1");
		Assert.NotNull(GameObject.Find("CompletePopUpItemManager"));
	}

	[Fact]
	public void ScoreStaysAtZeroAndIndicatorRisesFadesAndGoes()
	{
		Game(null);
		ScoreManager scores = Scores();
		scores.addScore(120);
		// 120 - 500 must be clamped, so the score shows 0 rather than a negative number.
		scores.addScore(-500);
		Assert.Equal("0", Text("Score"));
		scores.doAnimatedText("+30", Color.green, new Vector3(0, 1, 10));
		GameObject indicator = GameObject.Find("ScoreIndicator(Clone)");
		Assert.Equal("+30", indicator.GetComponent<TextMesh>().text);
		// The indicator is parented to the main camera.
		Assert.Same(Camera.main.transform, indicator.transform.parent);
		Play.Do("wait 0.6");
		// After 0.6 seconds it must have risen from y 1 to about 3 and partly faded. It must be
		// gone after 1.1 seconds.
		Assert.Equal(3, indicator.transform.position.y, 2);
		Assert.InRange(indicator.renderer.material.color.a, 0.2f, 0.6f);
		Play.Do("wait 0.5");
		Assert.Null(GameObject.Find("ScoreIndicator(Clone)"));
		// With no main camera set, the indicator must stay exactly at the position it was given.
		scores._MainCamera = null;
		scores.doAnimatedText("+30", Color.green, new Vector3(0, 1, 10));
		Assert.Equal(new Vector3(0, 1, 10), GameObject.Find("ScoreIndicator(Clone)").transform.position);
	}

	[Theory]
	[InlineData(3)]
	[InlineData(2)]
	[InlineData(4)]
	public void RoadKeepsItsSectionsReplacingThePassedOne(int count)
	{
		EngineHost.Reset();
		Scenes.Register();
		// The scene is loaded directly, and one frame is run before the section count is changed.
		Application.LoadLevel("GameScene");
		EngineHost.Frame();
		PathManager paths = Play.Find<PathManager>("PathManager");
		paths._AllowedTrackSections = count;
		Play.Do("wait 0.5");
		Func<float[]> sections = () => EngineHost.SceneObjects().Where(g => g.GetComponent<PathComponent>() != null).Select(g => g.transform.position.z).OrderBy(z => z).ToArray();
		// Sections sit every 434 units from z 0. For a count of 3 that is 0, 434 and 868.
		Assert.Equal(Enumerable.Range(0, count).Select(i => i * 434f), sections());
		Assert.All(EngineHost.SceneObjects().Where(g => g.GetComponent<PathComponent>() != null), g => Assert.Same(paths._SharedMaterial, g.renderer.sharedMaterial));
		// Moving the camera to z 440 takes it past the first section, which must be replaced one
		// step ahead. For a count of 3 the sections become 434, 868 and 1302.
		Camera.main.transform.position = new Vector3(0, 0, 440);
		Play.Do("wait 0.1");
		Assert.Equal(Enumerable.Range(1, count).Select(i => i * 434f), sections());
	}

	[Theory]
	[InlineData("click PauseButton", true)]
	[InlineData("key Escape", false)]
	public void HudPausesMusicCarAndTime(string command, bool ad)
	{
		Game(null, "wait 1");
		// Only the pause button must request a full-screen ad, while Escape pauses without one.
		Assert.Equal(ad, Play.Do(command).Contains("Show_FullScreen_Ads"));
		Play.Do("wait 1");
		Assert.NotNull(GameObject.Find("PausePopUpItemManager"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Play.Find<AudioSource>("Equalizer").isPlaying);
		// Every car animation state must be frozen at speed 0.
		foreach (AnimationState state in Play.Find<CarScript>("Car")._Animation) Assert.Equal(0, state.speed);
	}

	[Theory]
	[InlineData("click PlayButton", "screen: HudItemManager")]
	[InlineData("key Escape", "screen: HudItemManager")]
	[InlineData("click HomeButton", "[scene] MenuScene")]
	[InlineData("click RetryButton", "[scene] GameScene")]
	public void PausePopUpResumesOrLeaves(string command, string expected)
	{
		string output = Game(null, "wait 1", "click PauseButton", "wait 1");
		// Searches only the output after the first top-banner call, so the full-screen ad must
		// come after it.
		Assert.Contains("[native] Show_FullScreen_Ads", output.Substring(output.IndexOf("[native] Show_Banner_Top_Ads")));
		Assert.Contains(expected, Play.Do(command, "wait 2", "look"));
		Assert.Equal(1, Time.timeScale);
		// Only the resume paths must restart the music.
		if (expected.StartsWith("screen")) Assert.True(Play.Find<AudioSource>("Equalizer").isPlaying);
	}

	[Fact]
	public void ShieldFromPauseHidesCarAndObstaclesDoNoHarm()
	{
		Game(null, "wait 1", "click PauseButton", "wait 1", "click Shield", "click PlayButton", "wait 1");
		PlayerPower power = Camera.main.GetComponent<PlayerPower>();
		GameObject car = GameObject.Find("Car");
		// Picking Shield in the pause pop-up must give the car the invisible material and attach a
		// shield object to it.
		Assert.Same(power.invisibleMaterial, car.renderer.sharedMaterial);
		Assert.Same(car.transform, GameObject.Find("Shield(Clone)").transform.parent);
		Scores()._Score = 500;
		Hit(false);
		// While shielded, a hit must change neither the score nor the health.
		Assert.Equal(500, Scores()._Score);
		Assert.Equal(1, Play.Find<AudioBar>("HealthBar")._Completion);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ShieldWindsDownBlinkingThenTurnsNormal(bool secondPress)
	{
		Game(null);
		PlayerPower power = Camera.main.GetComponent<PlayerPower>();
		Renderer car = GameObject.Find("Car").renderer;
		power.onPowerButton();
		// 1 second is early in the shield, so a second press is tried then. 4.9 seconds is near
		// its end, with no second press.
		Play.Do("wait " + (secondPress ? 1 : 4.9));
		Assert.Same(power.invisibleMaterial, car.sharedMaterial);
		if (secondPress) power.onPowerButton();
		int changes = 0;
		// Steps one frame at a time until the shield ends, capped at frame 600. Each frame where
		// the car's material differs from the previous frame counts as one swap.
		for (Material last = car.sharedMaterial; power._CarScript.Invisible && Time.frameCount < 600; last = car.sharedMaterial) {
			EngineHost.Frame();
			if (car.sharedMaterial != last) changes++;
		}
		// Both paths must make ShieldWarnings - 1 swaps and then restore the original material.
		Assert.Equal(power.ShieldWarnings - 1, changes);
		Assert.Same(power.originalMaterial, car.sharedMaterial);
		Assert.False(power._CarScript.Invisible);
		Assert.Null(GameObject.Find("Shield(Clone)"));
	}

	[Theory]
	[InlineData(900, 1)]
	[InlineData(650, 4)]
	[InlineData(50, 10)]
	[InlineData(0, 0)]
	public void SavedScoreTakesItsPlaceInTheTopTen(int score, int place)
	{
		Game(null);
		for (int i = 1; i <= 10; i++) {
			// Fills a table of 900, 800 down to 0 for i from 1 to 10.
			PlayerPrefs.SetInt("HighScoreValue_" + i, 1000 - 100 * i);
			PlayerPrefs.SetString("HighScoreTrack_" + i, "T" + i);
		}
		var expected = Enumerable.Range(1, 10).Select(i => "T" + i + " " + (1000 - 100 * i)).ToList();
		// A place of 0 means the score must not enter the table. The listed examples: 900 goes
		// ahead of an equal 900 at place 1, 650 goes at place 4, and 0 does not enter because it
		// ties the last score.
		if (place > 0) expected.Insert(place - 1, "DefaultTrack " + score);
		Scores()._Score = score;
		Scores().saveScoreForTrack();
		// Only ten slots are kept, so Take(10) drops whichever entry was pushed off the end.
		Assert.Equal(expected.Take(10), Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetString("HighScoreTrack_" + i) + " " + PlayerPrefs.GetInt("HighScoreValue_" + i)));
	}

	[Theory]
	[InlineData(20000, "Magnificent. You Scored")]
	[InlineData(10000, "That was Amazing!!! You Scored")]
	[InlineData(5000, "That was Good. You Scored")]
	[InlineData(1000, "Almost There Try Again. You Scored")]
	[InlineData(1, "Can Do Better Than That. You Scored")]
	[InlineData(0, "Wanna Try Again. You Scored")]
	public void ReviewTextFollowsScoreBand(int score, string review)
	{
		Game(null);
		Scores()._Score = score;
		// The result pop-up is loaded directly without finishing a game.
		Play.Find<ScreenManager>("ScreenManager").LoadScreen("CompletePopUpItemManager");
		// Steps up to 50 frames until the pop-up's ReviewText exists, then one more so it has been
		// filled in.
		for (int i = 0; i < 50 && GameObject.Find("ReviewText") == null; i++) EngineHost.Frame();
		EngineHost.Frame();
		GUIText text = Play.Find<GUIText>("ReviewText");
		Assert.Equal(review, text.text);
		// Blanking the text and waiting checks that the review is written again, not only once.
		text.text = "";
		Play.Do("wait 1");
		Assert.Equal(review, text.text);
	}

	[Theory]
	[InlineData(0.2f, 4)]
	[InlineData(0.62f, 3)]
	[InlineData(1.5f, 1)]
	public void EqualizerBarLightsUnitsByLevel(float level, int lit)
	{
		Game(null);
		EqualizerBar bar = Play.Find<EqualizerBar>("Bar1");
		bar.setVolumeLevel(level);
		// Higher levels light fewer units: 0.2 lights 4, 0.62 lights 3 and 1.5 lights 1.
		Assert.Equal(lit, bar._EqualizerUnits.Count(u => u.activeSelf));
	}

	[Theory]
	[InlineData(1.04f, 90)]
	[InlineData(1.4f, 80)]
	[InlineData(3f, 50)]
	public void BeatChangeSetsCameraTargetSpeed(float second, float speed)
	{
		// No scene is loaded here; the camera and obstacle manager are bare components on new
		// objects.
		EngineHost.Reset();
		CameraScr camera = new GameObject("Camera").AddComponent<CameraScr>();
		ObstacleManager obstacles = new GameObject("Obstacles").AddComponent<ObstacleManager>();
		obstacles._CameraScr = camera;
		obstacles.ValuesFromBeats(new[] { 2f });
		// A first beat gap of 2 only sets a reference and leaves the speed at 0. The second gap
		// picks the speed: 1.04 gives 90, 1.4 gives 80 and 3 gives 50.
		Assert.Equal(0, camera.mfTargetSpeed);
		obstacles.ValuesFromBeats(new[] { second });
		Assert.Equal(speed, camera.mfTargetSpeed, 2);
	}
}
