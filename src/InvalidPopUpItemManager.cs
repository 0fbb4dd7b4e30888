/*
 * Pop-up shown when a chosen track can't be used. Its message depends on MusicDuration: under 90
 * seconds gives the too-short text, otherwise a generic load failure. Home clears PlayFromLibrary,
 * then reloads MenuScene if userdata is "InGame" or goes back to the difficulty screen.
 */
using UnityEngine;

public class InvalidPopUpItemManager : GUIItemsManager
{
	GameObject mHider;
	public GUIItemText _Text;
	void Start () {
		Init ();

		float mMusicDuration = 0.0f;
		if(_Text != null)
		{
			if(PlayerPrefs.HasKey("MusicDuration"))
			{
				mMusicDuration = PlayerPrefs.GetFloat("MusicDuration");
			}
			// A missing MusicDuration leaves 0, so it shows the too-short message.
			if(mMusicDuration<90.0f)
			{
				_Text.guiText.text = "The Duration of the track\nis less than 90 seconds.\nPlease Select another Track";
			}
			else{
				_Text.guiText.text = "Could not load selected track.\n Please Select another Track";
			}
		}
		mHider = GameObject.Find ("Hider");
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HideObjects(true);
		}
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if(item.name == "HomeButton")
			{
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("PlayFromLibrary",0);
				if(_screenManager.userdata=="InGame")
				{
					Application.LoadLevel("MenuScene");
				}
				else
				{
					_screenManager.LoadScreen("DifficultyMenuItemManager");
				}
			}
		}
	}
}
