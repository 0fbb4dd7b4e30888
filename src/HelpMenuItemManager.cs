/*
 * Help screen that partially hides scene objects through the Hider while shown and returns to the
 * main menu from its back button. On exit it hides banners and unhides those objects, and the
 * device back key reloads the first scene.
 */
using UnityEngine;

public class HelpMenuItemManager : GUIItemsManager
{
	private GameObject mHider;

	private void Start()
	{
		Init ();
		mHider = GameObject.Find ("Hider");
		if(mHider != null)
		{
			mHider.GetComponent<Hider>().HidePartialObjects(true);
		}
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if(item.name == "BackToHomeButton")
			{
				_screenManager.LoadScreen("MainMenuItemManager");
			}
		}
	}
	public override void OnExitAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
		if (mHider != null)
		{
			mHider.GetComponent<Hider>().HidePartialObjects(false);
		}
	}

	void Update()  {
		// No flag guards this, so the load is requested on every frame the key is held.
		if (Input.GetKey(KeyCode.Escape)) {		
			Application.LoadLevel(0);
		}
	}
}
