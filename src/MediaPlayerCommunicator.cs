/*
 * Reacts to the three outcomes of picking music from the device library (cancelled, failed,
 * exported). Each one switches screens through ScreenManager, and two of them also write
 * PlayerPrefs values.
 */
using UnityEngine;

public class MediaPlayerCommunicator : MonoBehaviour 
{
	public ScreenManager _ScreenManager;
	
	private GameObject mHider;
	
	void Start ()
	{
		mHider = GameObject.Find("Hider");
	}
	
	void cancelledSelection()
	{
		_ScreenManager.LoadScreen("MainMenuItemManager");
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HideObjects(false);
		}
	}
	
	void fileWasExportedFromLibraryFailed(string pReason)
	{
		// 200 is above the 90-second minimum checked in fileWasExportedFromLibrary.
		PlayerPrefs.SetFloat("MusicDuration", 200f); 
		
		_ScreenManager.LoadScreen("InvalidPopUpItemManager");
	}
	
	void fileWasExportedFromLibrary(string path)
	{
		PlayerPrefs.SetString("MusicURL", path);
		if(_ScreenManager == null)
		{
			Application.LoadLevel("GameScene");
		}
		else
		{
			float timeOfSong = PlayerPrefs.GetFloat("MusicDuration");
			// MusicDuration is read here but not written in this class; tracks under 90 seconds
			// get the invalid popup.
			if(timeOfSong >= 90.0f)
			{
				_ScreenManager.LoadScreen("DifficultyMenuItemManager");
			}
			else
			{
				_ScreenManager.LoadScreen("InvalidPopUpItemManager");
			}
		}
	}
}
