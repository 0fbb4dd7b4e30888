/*
 * Opens a full-screen FileBrowser filtered to .wav files when LoadFileSelector is called, and
 * OnGUI draws it while one exists. The browser answers through FileSelectedCallback. A null path
 * means cancel: the main menu loads and hidden objects return. A chosen path is saved in
 * PlayerPrefs with its last segment as the title before the difficulty screen loads.
 */
using UnityEngine;

public class FileOpener : MonoBehaviour 
{
	public ScreenManager _ScreenManager;
	protected string mfilePath;
	protected FileBrowser m_fileBrowser;
	[SerializeField]
	protected Texture2D m_directoryImage,m_fileImage;
	private GameObject mHider;
	void Start () 
	{	
		mHider = GameObject.Find("Hider");
		
	}
	protected void OnGUI()
	{
		if( m_fileBrowser != null )
			m_fileBrowser.OnGUI();
	}
		
	public void LoadFileSelector()
	{
		//Used OnGUI
		m_fileBrowser = new FileBrowser(
		new Rect(0, 0, Screen.width, Screen.height),
		"Choose a wav file",
		FileSelectedCallback
		);
		m_fileBrowser.SelectionPattern = "*.wav";
		m_fileBrowser.DirectoryImage = m_directoryImage;
		m_fileBrowser.FileImage = m_fileImage;
	
	}
	
	protected void FileSelectedCallback( string path )
	{
		if( path == null )
		{
			// Clearing the reference stops OnGUI from drawing the browser.
			m_fileBrowser = null;
			_ScreenManager.LoadScreen("MainMenuItemManager");
			if (mHider != null) {
				mHider.GetComponent<Hider>().HideObjects(false);
			}
		}
		else
		{
			m_fileBrowser = null;
			mfilePath = path;
			PlayerPrefs.SetString("MusicURL",mfilePath);
			PlayerPrefs.SetInt("PlayFromLibrary",1);
			string[] totalString = mfilePath.Split('/');
			string playTitle = totalString[totalString.Length - 1];
			PlayerPrefs.SetString("MusicTitle",playTitle);
			_ScreenManager.LoadScreen("DifficultyMenuItemManager");
			
		}
	}
}
