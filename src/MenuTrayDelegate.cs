/*
 * Drives the main menu tray. On start it seeds first-run car prefs (car 0 bought and selected) and
 * spawns the selected car model as a child. It then registers with the TrayMenu on the same
 * object, so that tapped item names map to actions. Most actions store a keyword in
 * ScreenManager.userdata and load the loading screen; Credits sends a MoreGames external request
 * instead.
 */
using UnityEngine;
using System;

public class MenuTrayDelegate : MonoBehaviour {

	public TrayMenu mTrayMenu;
	public ScreenManager _ScreenManager;
	public GameObject[] _CarArray;
	
	// Use this for initialization
	void Start () 
	{
		// A missing CarSelected key marks a first launch, so the later HasKey check finds the key
		// set by this block.
		if(!PlayerPrefs.HasKey("CarSelected"))
		{
			PlayerPrefs.SetInt("BoughtCar0", 1);
			PlayerPrefs.SetInt("CarSelected", 0);
			PlayerPrefs.Save();
		}
		
		int l_iSelected = 0;
		if(PlayerPrefs.HasKey("CarSelected"))
		{
			l_iSelected = PlayerPrefs.GetInt("CarSelected");
			setCarAs(l_iSelected);
		}
		else
		{
			PlayerPrefs.SetInt("CarSelected", 0);
			setCarAs(l_iSelected);
		}
		
		mTrayMenu = gameObject.GetComponent<TrayMenu>();
		mTrayMenu.CallBack = new TrayMenu.objectSelectedCallBack(trayMenuCallBack);
	}
	
	private void trayMenuCallBack(String objectSelected)
	{
		// PlayButton is a separate if, so control still reaches the else-if chain below, which
		// matches none of its names.
		if( objectSelected == "PlayButton" )
		{
			audio.PlayOneShot(audio.clip);
			_ScreenManager.userdata = "playGame";
			_ScreenManager.LoadScreen("LoadingItemManager");
		}
		
		if( objectSelected == "SelectTrack" )
		{
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("PlayFromLibrary", 1);
			_ScreenManager.userdata = "loadMusic";
			_ScreenManager.LoadScreen("LoadingItemManager");
		} 
		else if( objectSelected == "Store" )
		{
			audio.PlayOneShot(audio.clip);
			_ScreenManager.userdata = "loadStore";
			_ScreenManager.LoadScreen("LoadingItemManager");
		}
		else if( objectSelected == "HighScore" )
		{
			audio.PlayOneShot(audio.clip);
			_ScreenManager.userdata = "loadScore";
			_ScreenManager.LoadScreen("LoadingItemManager");
			// Besides loading the score screen, this also asks Game Center to show the
			// leaderboard.
			GameCentreHandler.Instance.SendGCRequest(eGAMECENTER_REQ_TYPE.show_LeaderBoard, 1, null, 1.0, 1);
		}
		else if( objectSelected == "Credits" )
		{
			audio.PlayOneShot(audio.clip);
			string siteUrl = "http://www.windowsphone.com/en-us/store/search?q=examplegamestudio";
        	ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MoreGames, siteUrl, null);
		}
	}

	/// <summary>
	/// pSelected indexes _CarArray and must be within its length. Index 0 is placed 2.1 units and
	/// index 1 is placed 1.3 units below the parent's origin; any other index keeps the position it
	/// got from instantiation.
	/// </summary>
	void setCarAs(int pSelected)
	{
		GameObject l_obj = (GameObject) Instantiate(_CarArray[pSelected], Vector3.zero, _CarArray[pSelected].transform.rotation);
		l_obj.transform.parent = gameObject.transform;
		
		switch(pSelected)
		{
		case 0:
			{
				l_obj.transform.localPosition = Vector3.zero - new Vector3(0, 2.1f, 0);
			}
			break;
		case 1:
			{
				l_obj.transform.localPosition = Vector3.zero - new Vector3(0, 1.3f, 0);
			}
			break;
		}
	}
}
