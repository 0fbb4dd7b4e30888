/*
 * Shows one screen at a time from the scene's screen prefabs (_Screens, found by name). Start
 * shows _FirstScreen. LoadScreen asks the current screen to play its exit; once it has exited it
 * is destroyed and a copy of the requested prefab is shown. While a screen is still entering or
 * exiting, the latest request wins. userdata carries a note from one screen to the next.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
	public string userdata;
	public GameObject[] _Screens;
	public string _FirstScreen;

	private GUIItemsManager mCurrentScreen;
	private string mNextScreen;

	void Start ()
	{
		// A request made before Start (by another object's Start) wins over the first screen.
		if (mNextScreen == null)
		{
			mNextScreen = _FirstScreen;
		}
		showNextScreen();
	}

	public void LoadScreen(string pScreenName)
	{
		mNextScreen = pScreenName;
		if (mCurrentScreen != null)
		{
			mCurrentScreen.exitScreen();
		}
	}

	public void onScreenExited()
	{
		Destroy(mCurrentScreen.gameObject);
		showNextScreen();
	}

	private void showNextScreen()
	{
		string tScreenName = mNextScreen;
		mNextScreen = null;
		for (int i = 0; i < _Screens.Length; i++)
		{
			if (_Screens[i].name == tScreenName)
			{
				GameObject tScreen = Instantiate(_Screens[i]) as GameObject;
				tScreen.name = _Screens[i].name;
				mCurrentScreen = tScreen.GetComponent<GUIItemsManager>();
			}
		}
	}
}
