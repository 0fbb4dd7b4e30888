/*
 * Fills the high-score table from the PlayerPrefs keys HighScoreTrack_n and HighScoreValue_n, with
 * n starting at 1 and one row per _TrackNames entry. The back button and the back key both load
 * MenuScene.
 */
using UnityEngine;

public class ScoreMenuItemManager : GUIItemsManager
{
	public GUIText[] _TrackNames;
	/// <summary>
	/// Must be at least as long as _TrackNames, since both are indexed by the same i.
	/// </summary>
	public GUIText[] _TrackScore;

	bool isCalled;
	private bool respondToInput = true;
	void Start () 
	{
		Init ();
		// Maximum row length before truncation; the "n. " rank prefix counts toward it.
		int mTextLenght = 30;
		for(int i=0;i<_TrackNames.Length;i++)
		{
			string mTrackName = PlayerPrefs.GetString("HighScoreTrack_"+(i+1));
			mTrackName = ""+(i+1)+". "+mTrackName;
			
			int mTrackScore = PlayerPrefs.GetInt("HighScoreValue_"+(i+1));
			
			int mNameLength = mTrackName.Length;
			if(mNameLength>mTextLenght)
			{
				// Example: a 40-character row becomes its first 30 characters plus "...", 33 in
				// total.
				mTrackName = mTrackName.Substring(0,mTextLenght)+"...";
			}
			_TrackNames[i].text = mTrackName;
			// A missing score reads as 0, so an empty slot shows its rank with no score.
			if(mTrackScore>0)
			_TrackScore[i].text = ""+mTrackScore;
			else
			_TrackScore[i].text = "";
		}
	}

	public override void OnEntryAnimationCompleted ()
	{
		isCalled = true;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty,null);
	}
	public override void OnExitAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
	}
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && respondToInput) {	
			if(item.name == "BackButton") {
				Application.LoadLevel("MenuScene");
			}
		}
	}

	void Update()  {
	if (Input.GetKey(KeyCode.Escape)&&isCalled) {	
			isCalled = false;
			Application.LoadLevel("MenuScene");
		}
	}
}
