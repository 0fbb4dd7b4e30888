/*
 * Transition screen that acts on the userdata left by the previous screen once its entry animation
 * finishes. "loadMusic" opens the FileOpener's file selector, and the other values each load a
 * scene. Scene objects are hidden on start and stay hidden on exit, and an unknown userdata does
 * nothing.
 */
using UnityEngine;

public class LoadingItemManager : GUIItemsManager
{
	private GameObject mHider;
	private void Start()
	{
		Init ();
		mHider = GameObject.Find ("Hider");
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HideObjects(true);
		}
	}
	public override void OnExitAnimationCompleted ()
	{

	}

	public override void OnEntryAnimationCompleted ()
	{
		if(_screenManager.userdata=="loadMusic")
		{
			FileOpener mOpener = GetComponent<FileOpener>();
			if(mOpener!=null)
			{
				mOpener._ScreenManager = _screenManager;
				mOpener.LoadFileSelector();
			}
		}
		else if(_screenManager.userdata=="playGame")
		{
			Application.LoadLevel("GameScene");
		}
		else if(_screenManager.userdata=="loadHome")
		{
			// The pause screen sends "loadHome" and "rePlay" while timeScale is 0, so time is
			// restored before the scene loads.
			Time.timeScale=1;
			Application.LoadLevel("MenuScene");
		}
		else if(_screenManager.userdata=="loadStore")
		{
			Time.timeScale=1;
			Application.LoadLevel("StoreScene");
		}else if(_screenManager.userdata=="loadScore")
		{
			Application.LoadLevel("ScoreScene");
		}
		else if(_screenManager.userdata=="rePlay")
		{
			Time.timeScale=1;
			Application.LoadLevel("GameScene");
		}

	}

}
