/*
 * Opens the store and score scenes after the menu, clicks tabs, cars, themes and arrows, and
 * checks textures, PlayerPrefs and printed native and scene lines. Purchases go through
 * NativeServices: an unpaid click only prints an InAppNonConsumable request, and once
 * PurchaseAnswer is set, a click is answered with that value. Each load is followed by a
 * one-second wait so the scene settles before commands run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// The menu runs first, as in the program (first launch: BoughtCar0, the "No Score" table).
	static string Open(string scene, params string[] commands)
	{
		Play.Start("MenuScene");
		return Go(scene, commands);
	}

	static string Go(string scene, params string[] commands)
	{
		Application.LoadLevel(scene);
		// The returned output includes what the load printed, which is how tests see the banner
		// and scene lines.
		return Play.Do(new[] { "wait 1" }.Concat(commands).ToArray());
	}

	static string Tex(string name) { return GameObject.Find(name).renderer.material.mainTexture.name; }
	static string Text(string name) { return Play.Find<GUIText>(name).text; }
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	static bool Lit(string name)
	{
		GUIItemButton button = Play.Find<GUIItemButton>(name);
		// A button counts as lit when its texture is its selected texture.
		return button.guiTexture.texture == button._SelectedTexture;
	}

	[Fact]
	public void TabsSwitchTraysAndLightTheirButton()
	{
		Assert.Contains("[native] Show_Banner_Top_Ads", Open("StoreScene"));
		Assert.True(Lit("VehicleButton") && !Lit("ThemeButton"));
		Assert.NotNull(GameObject.Find("VehicleTray"));
		Assert.Null(GameObject.Find("Themes"));
		Play.Do("click ThemeButton");
		Assert.True(Lit("ThemeButton") && !Lit("VehicleButton"));
		Assert.NotNull(GameObject.Find("Themes"));
		Assert.Null(GameObject.Find("VehicleTray"));
		Play.Do("click ExtrasButton");
		// The Extras tab lights neither the theme button nor the vehicle button.
		Assert.False(Lit("ThemeButton") || Lit("VehicleButton"));
		Assert.NotNull(GameObject.Find("Extras"));
		Assert.Null(GameObject.Find("Themes"));
		Play.Do("click VehicleButton");
		Assert.True(Lit("VehicleButton"));
		Assert.NotNull(GameObject.Find("VehicleTray"));
	}

	[Theory]
	[InlineData("StoreScene", "click BackButton")]
	[InlineData("StoreScene", "key Escape")]
	[InlineData("ScoreScene", "click BackButton")]
	[InlineData("ScoreScene", "key Escape")]
	public void BackAndEscapeReturnToTheMenu(string scene, string command)
	{
		// Both scenes handle Back and Escape the same way, by printing the switch to MenuScene.
		Assert.Contains("[scene] MenuScene", Open(scene, command));
	}

	[Fact]
	public void UnboughtCarIsDisabledAndBoughtWhenPaid()
	{
		Open("StoreScene");
		Assert.Equal("car2Disabled", Tex("car2"));
		// Unpaid, the click only prints the request for item 1 and leaves CarSelected at 0.
		Assert.Contains("[native] InAppNonConsumable 1", Play.Do("click car2"));
		Assert.Equal(0, Pref("CarSelected"));
		NativeServices.PurchaseAnswer = "true";
		// With the answer "true", car2 is bought and selected, so BoughtCar1 and CarSelected both
		// become 1.
		Play.Do("click car2");
		Assert.Equal(1, Pref("BoughtCar1"));
		Assert.Equal(1, Pref("CarSelected"));
		Assert.Equal("car2Selected", Tex("car2"));
		// Choosing car1 moves the selection to 0, and car2 falls back to its plain texture.
		Play.Do("click car1");
		Assert.Equal(0, Pref("CarSelected"));
		Assert.Equal("car2", Tex("car2"));
	}

	[Theory]
	[InlineData("Restore_1_2_3", 1)]
	[InlineData("Restore_3", 0)]
	public void RestoreCodesBringBackCarAndThemes(string answer, int car)
	{
		Open("StoreScene");
		// Restore_1_2_3 sets BoughtCar1 and CarSelected to 1, while Restore_3 leaves both at 0.
		// Both answers set ThemePurchased.
		NativeServices.PurchaseAnswer = answer;
		Play.Do("click car2");
		Assert.Equal(car, Pref("BoughtCar1"));
		Assert.Equal(car, Pref("CarSelected"));
		Assert.Equal(1, Pref("ThemePurchased"));
	}

	[Fact]
	public void ThemesTurnByArrowsAreBoughtThenChosenForTheGame()
	{
		Open("StoreScene", "click ThemeButton", "click ArrowRight");
		Transform tray = GameObject.Find("ThemeTray").transform;
		// ArrowRight turns the tray 72 degrees, and ArrowLeft turns it back to 0 modulo 360.
		Assert.Equal(72, Math.Round(tray.localEulerAngles.y));
		Play.Do("click ArrowLeft");
		Assert.Equal(0, Math.Round(tray.localEulerAngles.y) % 360);
		// Theme1 needs no purchase, so its click prints no native line.
		Assert.DoesNotContain("[native]", Play.Do("click Theme1"));
		Assert.Contains("[native] InAppNonConsumable 2", Play.Do("click Theme2"));
		Assert.False(PlayerPrefs.HasKey("ThemePurchased"));
		NativeServices.PurchaseAnswer = "true";
		// The first paid click buys Theme2 without selecting it; only the next click sets
		// ThemeSelected to 1.
		Play.Do("click Theme2");
		Assert.Equal(0, Pref("ThemeSelected"));
		Play.Do("click Theme2");
		Assert.Equal(1, Pref("ThemeSelected"));
		Assert.Equal("Theme2Selected", Tex("Theme2"));
		Assert.Equal("ThemeDot2Selected", Tex("ThemeDot2"));
		Assert.Equal("Theme1", Tex("Theme1"));
		// The chosen theme carries into the game scene as its background texture.
		Go("GameScene");
		Assert.Equal("Theme2", Tex("Background"));
	}

	[Fact]
	public void PriceShowsTheStoredPrice()
	{
		Play.Start("MenuScene");
		// The price is stored after the menu starts and before the store loads, and the store
		// shows it in Price.
		PlayerPrefs.SetString("extreme1000", "$0.99");
		Go("StoreScene");
		Assert.Equal("$0.99", Text("Price"));
	}

	[Fact]
	public void ScoreRowsShowRankNameAndScoreCutPast30Characters()
	{
		Play.Start("MenuScene");
		PlayerPrefs.SetString("HighScoreTrack_1", "Song");
		PlayerPrefs.SetInt("HighScoreValue_1", 1200);
		// Rows are cut past 30 characters. "2. " plus 27 characters is exactly 30 and stays whole,
		// while 28 characters are cut to 27 plus "...". Row 4 has no name, so it shows "No Score"
		// with an empty score.
		PlayerPrefs.SetString("HighScoreTrack_2", new string('a', 27));
		PlayerPrefs.SetString("HighScoreTrack_3", new string('b', 28));
		Assert.Contains("[native] Show_Banner_Top_Ads", Go("ScoreScene"));
		Assert.Equal("1. Song", Text("Track1"));
		Assert.Equal("1200", Text("Score1"));
		Assert.Equal("2. " + new string('a', 27), Text("Track2"));
		Assert.Equal("3. " + new string('b', 27) + "...", Text("Track3"));
		Assert.Equal("4. No Score", Text("Track4"));
		Assert.Equal("", Text("Score4"));
	}
}
