/*
 * Drives the results screen at the end of a run. On start it swaps banner ads for full-screen ads,
 * submits the score and shows a rating line chosen by score band. Once the entry animation
 * finishes, it refreshes that text, adds the song name, stores the score in the local high-score
 * table and arms the Escape key. Each button plays the click sound and loads LoadingItemManager
 * with its own userdata string.
 */
using UnityEngine;

public class CompletePopUpItemManager : GUIItemsManager {

	public GUIText _ReviewText;
	public GUIText _ScoreValue;
	public GUIText _SongName;

	private bool deviceback;

	// Use this for initialization
	void Start () {
		Init ();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads , "", null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads , "", null);

		int iScore = GameObject.Find("ScoreManager").GetComponent<ScoreManager>()._Score;

		GameCentreHandler.Instance.SendGCRequest(eGAMECENTER_REQ_TYPE.send_Score, 1, null, 1, iScore);

		string tString = "Magnificent. You Scored";
		// Bands are checked from the top: 7500 falls in 5000 to 9999 and shows "That was Good",
		// while a score of 0 reaches the last branch.
		if(iScore >= 20000)
		{
			tString = "Magnificent. You Scored";
		}
		else if(iScore >= 10000 && iScore  < 20000)
		{
			tString = "That was Amazing!!! You Scored";
		}
		else if(iScore >= 5000 && iScore < 10000)
		{
			tString = "That was Good. You Scored";
		}
		else if(iScore >= 1000 && iScore < 5000)
		{
			tString = "Almost There Try Again. You Scored";
		}
		else if(iScore > 0 && iScore < 1000)
		{
			tString = "Can Do Better Than That. You Scored";
		}
		else
		{
			tString = "Wanna Try Again. You Scored";
		}

		_ReviewText.text = tString;
		_ScoreValue.text = "" + iScore;
		_SongName.text = "";
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(item.name == "HomeButton")
		{
			audio.PlayOneShot(audio.clip);
			// userdata is set before LoadScreen is called, so it is already in place when the
			// loading screen opens.
			_screenManager.userdata = "loadHome";
			_screenManager.LoadScreen("LoadingItemManager");
		}
		else if(item.name == "RetryButton")
		{
			audio.PlayOneShot(audio.clip);
			_screenManager.userdata = "rePlay";
			_screenManager.LoadScreen("LoadingItemManager");
		}
		if(item.name == "StoreButton")
		{
			audio.PlayOneShot(audio.clip);
			_screenManager.userdata = "loadStore";
			_screenManager.LoadScreen("LoadingItemManager");
		}
	}
	
	public override void OnEntryAnimationCompleted()
	{
		deviceback = true;
		int iScore = GameObject.Find("ScoreManager").GetComponent<ScoreManager>()._Score;
		string tString = "Magnificent. You Scored";
		if(iScore >= 20000)
		{
			tString = "Magnificent. You Scored";
		}
		else if(iScore >= 10000 && iScore  < 20000)
		{
			tString = "That was Amazing!!! You Scored";
		}
		else if(iScore >= 5000 && iScore < 10000)
		{
			tString = "That was Good. You Scored";
		}
		else if(iScore >= 1000 && iScore < 5000)
		{
			tString = "Almost There Try Again. You Scored";
		}
		else if(iScore > 0 && iScore < 1000)
		{
			tString = "Can Do Better Than That. You Scored";
		}
		else
		{
			tString = "Wanna Try Again. You Scored";
		}
		
		_ReviewText.text = tString;
		_ScoreValue.text = "" + iScore;
		_SongName.text = GameObject.Find("Equalizer").GetComponent<Equalizer>()._TextObject.GetComponent<TextMesh>().text;
		// The score is ranked here rather than in Start, so it is saved alongside the song name
		// read just above.
		GameObject.Find("ScoreManager").GetComponent<ScoreManager>().saveScoreForTrack();
	}
	
	void Update()
	{
		 // deviceback stays false until the entry animation ends and is cleared before loading, so
		 // Escape does nothing early and acts only once. timeScale is reset because the car sets
		 // it to 0 when it opens this screen.
		 if (Input.GetKey(KeyCode.Escape) == true && deviceback == true) 
		 {
			deviceback = false;
			Time.timeScale = 1;
			Application.LoadLevel(0);
	     }
	}
}
