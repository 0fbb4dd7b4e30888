/*
 * Pause pop-up over the running game. Resume returns to the HUD, unpauses the Equalizer and
 * restores timeScale 1. Home and Retry go through the loading screen with "loadHome" or "rePlay",
 * which restores time there. Shield calls PlayerPower on the main camera. The pop-up shows a top
 * banner on start and a full-screen ad after entry, and hides banners on exit.
 */
using UnityEngine;

public class PausePopUpItemManager : GUIItemsManager
{
	bool isback;
	private void Start()
	{
		Init ();
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
	}
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if(item.name == "PlayButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("HudItemManager");
				GameObject mEqualizer = GameObject.Find("Equalizer");
				mEqualizer.GetComponent<Equalizer>().PauseGame(false);
				Time.timeScale = 1;
			}
			// This is not chained to the PlayButton check with else, but the names differ, so at
			// most one branch runs.
			if(item.name == "HomeButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.userdata = "loadHome";
				_screenManager.LoadScreen("LoadingItemManager");
			}
			else if(item.name == "RetryButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.userdata = "rePlay";
				_screenManager.LoadScreen("LoadingItemManager");
			}
			else if(item.name == "Shield")
			{
				audio.PlayOneShot(audio.clip);

				// Shield is used without resuming, so time stays stopped.
				Camera.main.GetComponent<PlayerPower>().onPowerButton();
			}
		}
	}

	public override void OnEntryAnimationCompleted ()
	{
		isback = true;
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
	}
	public override void OnExitAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
	}
	void Update()  {
		// The back key resumes exactly like PlayButton, once per entry animation.
		if (Input.GetKey(KeyCode.Escape)&& isback) {	
			isback = false;
			audio.PlayOneShot(audio.clip);
			_screenManager.LoadScreen("HudItemManager");
			GameObject mEqualizer = GameObject.Find("Equalizer");
			mEqualizer.GetComponent<Equalizer>().PauseGame(false);
			Time.timeScale = 1;

		}
	}
}
