/*
 * In-game HUD whose pause button or the back key switches to the pause pop-up, pauses the
 * Equalizer and stops time by setting timeScale to zero. Banners are hidden on start, and only the
 * pause button also requests a full-screen ad. The back key waits for the entry animation.
 */
using UnityEngine;

public class HudMenuItemManager : GUIItemsManager
{

	/// <summary>
	/// Set when the entry animation ends and cleared on the first back-key press, so a held key
	/// opens the pause screen only once.
	/// </summary>
	bool deviceback;
	private void Start()
	{
		Init ();
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
	}
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if(item.name == "PauseButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("PausePopUpItemManager");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,string.Empty,null);
				GameObject mEqualizer = GameObject.Find("Equalizer");
			mEqualizer.GetComponent<Equalizer>().PauseGame(true);
				// timeScale 0 halts time-based updates until PausePopUpItemManager sets it back to
				// 1.
				Time.timeScale = 0f;
			}
		}
	}

	public override void OnEntryAnimationCompleted ()
	{
		deviceback = true;
	}
	void Update()  {
		if (Input.GetKey(KeyCode.Escape)&&deviceback) {	
			deviceback = false;
			audio.PlayOneShot(audio.clip);
			_screenManager.LoadScreen("PausePopUpItemManager");
			GameObject mEqualizer = GameObject.Find("Equalizer");
			mEqualizer.GetComponent<Equalizer>().PauseGame(true);
			Time.timeScale = 0f;
		}
	}
}
