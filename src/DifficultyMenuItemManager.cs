/*
 * Lets the player pick a difficulty, a song length and whether to load their own track, then hands
 * off to the loading screen through the screen manager's userdata string. On Awake it shows one of
 * three random tips, restores the button states from PlayerPrefs and hides scene objects through
 * the Hider. On exit it hides banners and brings those objects back only if the player cancelled.
 * Input is ignored unless the manager state is Settled, and the back key works only after the
 * entry animation has finished.
 */
using UnityEngine;

public class DifficultyMenuItemManager : GUIItemsManager
{
	private GameObject mHider;
	public GUIText _TextObject;
	public GUIItemButton _SelectSongs;
	public GUIItemButton _FullSong;
	public GUIItemButton _90Sec;

	/// <summary>
	/// Starts true, so leaving by any route other than a game-starting choice brings the hidden
	/// objects back; each play choice clears it before loading.
	/// </summary>
	private bool mbCancelled = true;

	/// <summary>
	/// Set when the entry animation completes. It gates the back key so the key cannot fire
	/// mid-animation and fires only once.
	/// </summary>
	bool isCalled;

	private void Awake()
	{
		// The int overload excludes the upper bound, so only 1 to 3 occur and the default branch
		// just repeats the first tip.
		int randomNumber = Random.Range (1, 4);
		
		switch(randomNumber){
			
		case 1:
			_TextObject.text = "All Points Are\nMultiplied By the\nSelected Difficulty";
				break;
			
		case 2:
			_TextObject.text = "Collect Yellow\nAvoid Red";
				break;
			
		case 3:
			_TextObject.text = "The Game is\nInfluenced By\nMusic\nChoose Your Track\nWisely";
				break;
			
		default :
			_TextObject.text = "All Points Are\nMultiplied By the\nSelected Difficulty";
				break;
		}

		if(PlayerPrefs.HasKey("PlayFromLibrary")&&PlayerPrefs.GetInt("PlayFromLibrary")!=0)
		{
			// A nonzero PlayFromLibrary disables the own-song button.
			_SelectSongs.setDisabled (true);
		}
		// The disabled button marks the current choice: FullSong 1 disables FullSong and enables
		// 90Sec, and 0 does the reverse. A missing key defaults to full song and is written back.
		if(PlayerPrefs.HasKey("FullSong")) {
			if(PlayerPrefs.GetInt("FullSong")==1) {
				_FullSong.setDisabled(true);
				_90Sec.setDisabled(false);
			} else {
				_FullSong.setDisabled(false);
				_90Sec.setDisabled(true);
			}
			
		}
		else {
			PlayerPrefs.SetInt("FullSong",1);
			_FullSong.setDisabled(true);
			_90Sec.setDisabled(false);
		}
		Init ();
		mHider = GameObject.Find ("Hider");
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HideObjects(true);
		}
	}

	public override void OnEntryAnimationCompleted ()
	{
		isCalled = true;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty,null);
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if(item.name == "Cancel")
			{
				audio.PlayOneShot(audio.clip);
				mbCancelled = true;
				_screenManager.LoadScreen("MainMenuItemManager");
			}
			else if(item.name == "Easy")
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				// Difficulty is stored as 0 for Easy through 3 for Extreme. Userdata "playGame"
				// tells LoadingItemManager to load GameScene.
				PlayerPrefs.SetInt("Difficulty",0);
				_screenManager.userdata = "playGame";
				_screenManager.LoadScreen("LoadingItemManager");
			}
			else if(item.name == "Medium")
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("Difficulty",1);
				_screenManager.userdata = "playGame";
				_screenManager.LoadScreen("LoadingItemManager");
			}
			else if(item.name == "Hard")
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("Difficulty",2);
				_screenManager.userdata = "playGame";
				_screenManager.LoadScreen("LoadingItemManager");
			}
			else if(item.name == "Extreme")
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("Difficulty",3);
				_screenManager.userdata = "playGame";
				_screenManager.LoadScreen("LoadingItemManager");
			}
			else if(item.name == "SelectOwnSong")
			{
				mbCancelled = false;
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("PlayFromLibrary",1);
				// "loadMusic" makes LoadingItemManager open the file selector instead of starting
				// a game.
				_screenManager.userdata = "loadMusic";
				_screenManager.LoadScreen("LoadingItemManager");
			}
			else if(item.name == "FullSong")
			{
				// The song-length buttons only change the setting and stay on this screen, leaving
				// mbCancelled untouched.
				PlayerPrefs.SetInt("FullSong",1);

				_FullSong.setDisabled(true);
				_90Sec.setDisabled(false);
			}
			else if(item.name == "90SecSong")
			{
				PlayerPrefs.SetInt("FullSong",0);
				_FullSong.setDisabled(false);
				_90Sec.setDisabled(true);
			}
		}
	}

	public override void OnExitAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
		if (mHider != null && mbCancelled)
		{
			mHider.GetComponent<Hider>().HideObjects(false);
		}
	}

	void Update()  {
		// GetKey is true on every frame the key is held, so clearing isCalled makes it fire once.
		if (Input.GetKey(KeyCode.Escape)&&isCalled) {	
			isCalled = false;
			Application.LoadLevel(0);
		}
	}
}
