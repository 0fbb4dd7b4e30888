/*
 * Checks the menu scene's screens, tray and track choice by scripting clicks, drags, key presses
 * and media events through Play, then reading prefs, scene objects and the logged output. Several
 * tests set NativeServices.PurchaseAnswer before clicking RemoveAds to script the purchase or
 * restore reply. Chooser tests run inside a temporary working folder that holds a Music directory
 * with one WAV file and one text file.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static bool Shown(string name) { return GameObject.Find(name) != null; }

	// A silent 8-bit mono PCM WAV at 1000 Hz.
	static string Wav(string path, int seconds)
	{
		// One byte per sample at 1000 Hz: 100 seconds gives 100000 data bytes and a RIFF size of
		// 100036.
		int n = seconds * 1000;
		using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
			w.Write("RIFF".ToCharArray()); w.Write(36 + n); w.Write("WAVEfmt ".ToCharArray()); w.Write(16);
			// Declares PCM, mono, 1000 Hz, 1000 bytes per second, 1-byte frames and 8 bits per
			// sample.
			w.Write((short)1); w.Write((short)1); w.Write(1000); w.Write(1000); w.Write((short)1); w.Write((short)8);
			w.Write("data".ToCharArray()); w.Write(n); w.Write(new byte[n]);
		}
		return path;
	}

	[Fact]
	public void MainMenuOpensHelpReloadsAndAsksExitAd()
	{
		Assert.Contains("[native] Show_Banner_Top_Ads", Play.Start("MenuScene"));
		// Escape on the main menu must ask for the exit ad.
		Assert.Contains("[native] showExitAd", Play.Do("key Escape"));
		Assert.Contains("[scene] MenuScene", Play.Do("click BackButton", "wait 1"));
		// Returning home must hide the banner and then show it again.
		string o = Play.Do("click BackToHomeButton", "wait 1");
		Assert.Contains("[native] Hide_Banner_Ads", o);
		Assert.Contains("[native] Show_Banner_Top_Ads", o);
		Play.Do("click Help", "wait 1");
		Assert.True(Shown("HelpMenuItemManager"));
	}

	[Fact]
	public void RemoveAdsUnpaidPaidRestoredAndStored()
	{
		// With no scripted answer, clicking RemoveAds starts the purchase but sets no flag.
		Assert.Contains("[native] InAppNonConsumable 0", Play.Start("MenuScene", "click RemoveAds"));
		Assert.False(PlayerPrefs.HasKey("extreamRemovedAds"));
		Assert.True(Shown("RemoveAds"));
		NativeServices.PurchaseAnswer = "true";
		Assert.Contains("[native] Hide_Banner_Ads", Play.Do("click RemoveAds"));
		// A "true" answer must store 2, hide the banner ads and remove the RemoveAds button.
		Assert.Equal(2, PlayerPrefs.GetInt("extreamRemovedAds"));
		Assert.False(Shown("RemoveAds"));
		// Prefs are wiped before the restore so every flag below comes from the restore answer
		// alone.
		PlayerPrefs.DeleteAll();
		Play.Do("click BackButton", "wait 1");
		NativeServices.PurchaseAnswer = "Restore_1_2_3";
		Play.Do("click RemoveAds");
		// "Restore_1_2_3" must set all three flags, with the ads flag stored as 2.
		Assert.Equal(new[] { 2, 1, 1 }, new[] { "extreamRemovedAds", "BoughtCar1", "ThemePurchased" }.Select(k => PlayerPrefs.GetInt(k)));
		Play.Do("click BackButton", "wait 1");
		Assert.True(Shown("MainMenuItemManager"));
		Assert.False(Shown("RemoveAds"));
	}

	[Theory]
	[InlineData("Restore_1", 2, 0, 0)]
	[InlineData("Restore_2", 0, 1, 0)]
	[InlineData("Restore_3", 0, 0, 1)]
	[InlineData("Restore_4", 0, 0, 0)]
	public void RestoreCodesFlagTheirOwnPurchase(string answer, int ads, int car, int theme)
	{
		Play.Start("MenuScene");
		NativeServices.PurchaseAnswer = answer;
		Play.Do("click RemoveAds");
		Assert.Equal(new[] { ads, car, theme }, new[] { "extreamRemovedAds", "BoughtCar1", "ThemePurchased" }.Select(k => PlayerPrefs.GetInt(k)));
		// The RemoveAds button must stay only while the ads flag is not 2.
		Assert.Equal(ads != 2, Shown("RemoveAds"));
	}

	[Fact]
	public void HelpHidesTrayItemsUntilBack()
	{
		Play.Start("MenuScene", "click Help", "wait 1");
		Assert.False(Shown("PlayButton"));
		Assert.True(Shown("MenuTray"));
		Play.Do("click BackToHomeButton", "wait 1");
		Assert.True(Shown("MainMenuItemManager"));
		Assert.True(Shown("PlayButton"));
		// Escape from Help must reload the menu scene rather than return to the main screen.
		Assert.Contains("[scene] MenuScene", Play.Do("click Help", "wait 1", "key Escape", "wait 0.1"));
	}

	[Fact]
	public void TrayShowsCarFillsTableAndSettlesAfterThrow()
	{
		Play.Start("MenuScene");
		Assert.Equal("MenuTray", GameObject.Find("Car0(Clone)").transform.parent.name);
		// On first start the high-score table must be filled with "No Score".
		Assert.Equal("No Score", PlayerPrefs.GetString("HighScoreTrack_1"));
		Play.Do("drag -500", "wait 4");
		// A long drag counts as a throw, which settles at 216 after four seconds, a multiple of
		// 72.
		Assert.Equal(216, GameObject.Find("MenuTray").transform.localEulerAngles.y, 2);
	}

	// Drags too short to throw: 318 (30 past a step) settles back, 42 (6 past half) goes on.
	[Theory]
	[InlineData(140, 288)]
	[InlineData(-140, 72)]
	public void TraySettlesToNearestStep(int dx, int angle)
	{
		Play.Start("MenuScene", "drag " + dx, "wait 3");
		Assert.Equal(angle, GameObject.Find("MenuTray").transform.localEulerAngles.y, 2);
	}

	[Theory]
	[InlineData("wait 0", "SelectTrack", "drawn: Choose a wav file")]
	[InlineData("drag -140", "Store", "[scene] StoreScene")]
	[InlineData("drag 140", "HighScore", "[native] leaderboard show_LeaderBoard 1|[scene] ScoreScene")]
	[InlineData("wait 0", "Credits", "[native] MoreGames http://www.windowsphone.com/en-us/store/search?q=examplegamestudio")]
	public void TrayItemsLeadOn(string before, string item, string expect)
	{
		// The earlier step either does nothing or turns the tray so the item comes to the front.
		// The expected text may hold several parts separated by '|', and each must appear.
		Play.Start("MenuScene", before, "wait 3");
		string o = Play.Do("click " + item, "wait 1", "look");
		foreach (string part in expect.Split('|')) Assert.Contains(part, o);
	}

	static void ToDifficulty()
	{
		// A media failure opens the invalid pop-up. Its Home button with empty userdata leads to
		// the difficulty screen, as InvalidHomeClearsLibraryFlag also expects.
		Play.Start("MenuScene", "media fail x", "wait 1", "click HomeButton", "wait 1");
	}

	[Fact]
	public void DifficultyTipSongLengthAndCancel()
	{
		// The fixed seed picks the tip, which must be one of the three listed.
		Random.seed = 3;
		ToDifficulty();
		Assert.Contains(GameObject.Find("Tip").guiText.text, new[] { "All Points Are\nMultiplied By the\nSelected Difficulty", "Collect Yellow\nAvoid Red", "The Game is\nInfluenced By\nMusic\nChoose Your Track\nWisely" });
		// Carriage returns are stripped so the "\n" line ends below match on any platform.
		string o = Play.Do("click 90SecSong", "look").Replace("\r", "");
		Assert.Equal(0, PlayerPrefs.GetInt("FullSong"));
		Assert.Contains("button FullSong\n", o);
		// Choosing 90SecSong must store FullSong 0 and disable only that button.
		Assert.Contains("button 90SecSong [disabled]", o);
		Assert.Contains("button SelectOwnSong\n", o);
		Play.Do("click Cancel", "wait 1");
		Assert.True(Shown("MainMenuItemManager"));
		Assert.True(Shown("MenuTray"));
	}

	[Theory]
	[InlineData("Easy", 0, "[scene] GameScene")]
	[InlineData("Medium", 1, "[scene] GameScene")]
	[InlineData("Hard", 2, "[scene] GameScene")]
	[InlineData("Extreme", 3, "[scene] GameScene")]
	[InlineData("SelectOwnSong", -1, "drawn: Choose a wav file")]
	public void DifficultyChoiceLeadsOn(string button, int level, string expect)
	{
		ToDifficulty();
		Assert.Contains(expect, Play.Do("click " + button, "wait 1", "look"));
		// Each difficulty stores 0 to 3. SelectOwnSong stores nothing, so the -1 default is read
		// back.
		Assert.Equal(level, PlayerPrefs.GetInt("Difficulty", -1));
	}

	[Fact]
	public void LoadingShowsWithTrayHiddenThenLoads()
	{
		Play.Start("MenuScene", "click PlayButton", "wait 0.4");
		Assert.True(Shown("LoadingItemManager"));
		// The tray is hidden while the loading screen shows, and the game scene loads about a
		// second later.
		Assert.False(Shown("MenuTray"));
		Assert.Contains("[scene] GameScene", Play.Do("wait 1"));
	}

	[Theory]
	[InlineData("playGame", "[scene] GameScene", false)]
	[InlineData("loadHome", "[scene] MenuScene", true)]
	[InlineData("loadStore", "[scene] StoreScene", true)]
	[InlineData("loadScore", "[scene] ScoreScene", false)]
	[InlineData("rePlay", "[scene] GameScene", true)]
	[InlineData("loadMusic", "drawn: Choose a wav file", false)]
	[InlineData("other", "screen: LoadingItemManager (Settled)", false)]
	public void LoadingActsOnUserdata(string userdata, string expect, bool restoresTime)
	{
		Play.Start("MenuScene");
		ScreenManager screens = Play.Find<ScreenManager>("ScreenManager");
		screens.userdata = userdata;
		screens.LoadScreen("LoadingItemManager");
		// Time is stopped after the loading screen is requested, so the restoresTime rows check
		// that the loading screen sets timeScale back to 1.
		Time.timeScale = 0;
		string o = Play.Do("wait 1", "look");
		Assert.Contains(expect, o);
		if (restoresTime) Assert.Equal(1, Time.timeScale);
		// Unknown userdata must keep the loading screen up and load no scene.
		if (userdata == "other") Assert.DoesNotContain("[scene]", o);
	}

	static void InTempFolder(System.Action test)
	{
		string cwd = Directory.GetCurrentDirectory();
		// The temporary folder becomes the working directory, so the chooser lists its Music
		// folder.
		string dir = Directory.CreateTempSubdirectory("menu").FullName;
		Directory.CreateDirectory(Path.Combine(dir, "Music"));
		Wav(Path.Combine(dir, "Music", "a.wav"), 1);
		File.WriteAllText(Path.Combine(dir, "Music", "b.txt"), "x");
		Directory.SetCurrentDirectory(dir);
		// The old directory is restored before the folder is deleted, even when the test throws.
		try { test(); }
		finally { Directory.SetCurrentDirectory(cwd); Directory.Delete(dir, true); }
	}

	[Fact]
	public void ChooserListsWavsAndStoresChoice()
	{
		InTempFolder(() => {
			// Double-clicking Music opens that folder in the chooser.
			Play.Start("MenuScene", "click SelectTrack", "wait 1", "dclick Music", "wait 0.1");
			Assert.Contains("drawn: a.wav", Play.Do("look"));
			Assert.DoesNotContain("b.txt", Play.Do("look"));
			PlayerPrefs.SetInt("PlayFromLibrary", 0); // the tray set it already
			string o = Play.Do("click a.wav", "click Select", "wait 1", "look");
			// The stored URL is the full path, while the title is only the file name.
			Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "Music", "a.wav"), PlayerPrefs.GetString("MusicURL"));
			Assert.Equal("a.wav", PlayerPrefs.GetString("MusicTitle"));
			Assert.Equal(1, PlayerPrefs.GetInt("PlayFromLibrary"));
			Assert.True(Shown("DifficultyMenuItemManager"));
			// After choosing a file, the difficulty screen must disable SelectOwnSong.
			Assert.Contains("button SelectOwnSong [disabled]", o);
		});
	}

	[Fact]
	public void ChooserCancelReturnsToMenuWithTray()
	{
		InTempFolder(() => {
			Play.Start("MenuScene", "click SelectTrack", "wait 1", "click Cancel");
			// After Cancel, no chooser entries may be drawn.
			Assert.DoesNotContain("drawn:", Play.Do("look"));
			Play.Do("wait 1");
			Assert.True(Shown("MainMenuItemManager"));
			Assert.True(Shown("MenuTray"));
		});
	}

	[Fact]
	public void MediaFailShowsPopUpAndCancelBringsMenuBack()
	{
		Play.Start("MenuScene", "media fail x", "wait 1");
		// A failed media event must store a duration of 200.
		Assert.Equal(200, PlayerPrefs.GetFloat("MusicDuration"));
		Assert.True(Shown("InvalidPopUpItemManager"));
		Assert.False(Shown("MenuTray"));
		Play.Do("media cancel", "wait 1");
		Assert.True(Shown("MainMenuItemManager"));
		Assert.True(Shown("MenuTray"));
	}

	[Theory]
	[InlineData(100, true, "screen: DifficultyMenuItemManager")]
	[InlineData(10, true, "screen: InvalidPopUpItemManager")]
	[InlineData(100, false, "[scene] GameScene")]
	public void MediaExportedTrackGoesByLength(int seconds, bool screens, string expect)
	{
		string path = Wav(Path.Combine(Path.GetTempPath(), "menu" + seconds + ".wav"), seconds);
		Play.Start("MenuScene");
		// Without a ScreenManager the communicator skips the screens and goes straight to the game
		// scene.
		if (!screens) Play.Find<MediaPlayerCommunicator>("MediaPlayerCommunicator")._ScreenManager = null;
		string o = Play.Do("media " + path, "wait 1", "look");
		// The file is deleted before the asserts, and the stored URL must still be its path.
		File.Delete(path);
		Assert.Contains(expect, o);
		Assert.Equal(path, PlayerPrefs.GetString("MusicURL"));
	}

	[Theory]
	[InlineData("", "DifficultyMenuItemManager")]
	[InlineData("InGame", "[scene] MenuScene")]
	public void InvalidHomeClearsLibraryFlag(string userdata, string expect)
	{
		Play.Start("MenuScene", "media fail x", "wait 1");
		PlayerPrefs.SetInt("PlayFromLibrary", 1);
		Play.Find<ScreenManager>("ScreenManager").userdata = userdata;
		Assert.Contains(expect, Play.Do("click HomeButton", "wait 1", "look"));
		// Home must clear PlayFromLibrary in both cases. Userdata "InGame" goes back to the menu
		// scene, while empty userdata opens the difficulty screen.
		Assert.Equal(0, PlayerPrefs.GetInt("PlayFromLibrary"));
	}

	[Theory]
	[InlineData(89.9f, "The Duration of the track\nis less than 90")]
	[InlineData(90f, "Could not load selected track.")]
	public void InvalidMessageByDuration(float duration, string message)
	{
		Play.Start("MenuScene");
		// A duration below 90 shows the length message, and exactly 90 shows the general load
		// failure.
		PlayerPrefs.SetFloat("MusicDuration", duration);
		Play.Find<ScreenManager>("ScreenManager").LoadScreen("InvalidPopUpItemManager");
		Play.Do("wait 1");
		Assert.StartsWith(message, GameObject.Find("Message").guiText.text);
	}

	[Fact]
	public void SelectionListClickSelectsDoubleClickCallsBack()
	{
		Play.Start("MenuScene");
		SelectionListTest list = new GameObject("List").AddComponent<SelectionListTest>();
		Play.Do("wait 0.1", "click Second");
		// The selection index is read through reflection because the field is private. "Second"
		// must give 1.
		Assert.Equal(1, typeof(SelectionListTest).GetField("currentSelection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list));
		// A double-click must invoke the list's callback for that entry.
		Assert.Contains("Clicked Third", Play.Do("dclick Third"));
	}
}
