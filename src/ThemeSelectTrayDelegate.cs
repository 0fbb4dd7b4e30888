/*
 * Runs the theme picker tray. It registers with the TrayMenu on the same object and rotates the
 * tray to face the saved theme. It highlights the matching entries in both ChangeTexture arrays
 * and handles arrow and theme taps. Until ThemePurchased exists, tapping any theme but Theme1
 * starts an in-app purchase, whose result can unlock the other themes.
 */
using UnityEngine;

public class ThemeSelectTrayDelegate : MonoBehaviour {

	public TrayMenu mTrayMenu;
	
	// for displaying the selected object.
	public ChangeTexture[] _selectArray;
	public ChangeTexture[] _buttonArray;
	
	
	private int miThemeSelected = 0;
	
	// Use this for initialization
	void Start () 
	{
		mTrayMenu = gameObject.GetComponent<TrayMenu>();
		mTrayMenu.CallBack = new TrayMenu.objectSelectedCallBack(trayMenuCallBack);
		
		if(PlayerPrefs.HasKey("ThemeSelected"))
		{
			miThemeSelected = PlayerPrefs.GetInt("ThemeSelected");
			
			// Each theme gets an equal share of a full turn: with 5 entries, theme index 2 faces
			// 144 degrees, matching TrayMenu's default 72-degree step.
			float newY = (360.0f / _selectArray.Length) * miThemeSelected;
		
			gameObject.transform.eulerAngles = new Vector3(0, newY, 0);
		}
		else
		{
			
			PlayerPrefs.SetInt("ThemeSelected", miThemeSelected);
		
			gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Unity calls this before Start on first activation and again on every re-activation. It
	/// repeats Start's rotation and also refreshes the highlight each time the tray is shown.
	/// </summary>
	void OnEnable()
	{
		if(PlayerPrefs.HasKey("ThemeSelected"))
		{
			miThemeSelected = PlayerPrefs.GetInt("ThemeSelected");
			
			float newY = (360.0f / _selectArray.Length) * miThemeSelected;
		
			gameObject.transform.eulerAngles = new Vector3(0, newY, 0);
			
			setSelectedAs(miThemeSelected);
			
		}
		else
		{
			
			PlayerPrefs.SetInt("ThemeSelected", miThemeSelected);
		
			gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
			setSelectedAs(miThemeSelected);
		}
	}
	
	private void trayMenuCallBack(string objectSelected)
	{
		if( objectSelected == "ArrowLeft" )
		{
			GetComponent<TrayMenu>().rotateLeft();
		}
		else if( objectSelected == "ArrowRight" ) 
		{
			GetComponent<TrayMenu>().rotateRight();
		}
		else
		{
			// Only the key's presence counts; its stored value is not read.
			bool l_bThemePurchased = PlayerPrefs.HasKey("ThemePurchased");
			
			// Before purchase, a Theme1 tap does nothing and any other non-arrow tap starts the
			// purchase. Either way, the selection stays unchanged.
			if(l_bThemePurchased == false)
			{
				if(objectSelected != "Theme1")
				{
					purchaseTheme();
				}
				return;
			}
			
			
			// Each branch skips the theme already selected, so a repeated tap plays no sound and
			// writes nothing. Theme6 or any other name falls through silently.
			if( objectSelected == "Theme1" && miThemeSelected != 0 )
			{
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("ThemeSelected", 0);
				
				setSelectedAs(0);
			} 
			else if( objectSelected == "Theme2" && miThemeSelected != 1 ) 
			{
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("ThemeSelected", 1);
				
				setSelectedAs(1);
			}
			else if( objectSelected == "Theme3" && miThemeSelected != 2 ) 
			{
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("ThemeSelected", 2);
				
				setSelectedAs(2);
			}
			else if( objectSelected == "Theme4" && miThemeSelected != 3 ) 
			{
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("ThemeSelected", 3);
				
				setSelectedAs(3);
			}
			else if( objectSelected == "Theme5" && miThemeSelected != 4 ) 
			{
				audio.PlayOneShot(audio.clip);
				PlayerPrefs.SetInt("ThemeSelected", 4);
				
				setSelectedAs(4);
			}
		}
	}
	
	/// <summary>
	/// Clears every entry in both arrays, then highlights index selected in each, so both arrays
	/// need more than selected entries.
	/// </summary>
	void setSelectedAs(int selected)
	{
		miThemeSelected = selected;
		for(int i = 0; i < _selectArray.Length; i++)
		{
			_selectArray[i].setSelected(false);
		}
		
		for(int i = 0; i < _buttonArray.Length; i++)
		{
			_buttonArray[i].setSelected(false);
		}
		
		_selectArray[selected].setSelected(true);
		_buttonArray[selected].setSelected(true);
	}
	
	void purchaseTheme()
	{
		// The outcome is delivered to onPurchaseThemeComplete.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", onPurchaseThemeComplete);
	}
	
	private void onPurchaseThemeComplete(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result) 
	{
		if(result == "true") // purchase done
		{
			// Unlock all themes
			PlayerPrefs.SetInt("ThemePurchased", 1);
			// Starts at 1, leaving entry 0 as it was.
			for(int i = 1; i < _selectArray.Length; i++)
			{
				_selectArray[i].setDisabled(false);
			}
		}
		else if(result.StartsWith("Restore"))
		{
			bool l_bFoundThemeBought = false;
			// Every token after the first underscore-separated part is checked. For example,
			// "Restore_2_3" sets BoughtCar1 and unlocks the themes, while "Restore" alone changes
			// nothing.
			string[] arrRestoreCodes = result.Split('_');
			for(int i = 1; i < arrRestoreCodes.Length; i++)
			{
				if(arrRestoreCodes[i] == "3")
				{
					l_bFoundThemeBought = true;
				}
				
				if(arrRestoreCodes[i] == "2")
				{
					PlayerPrefs.SetInt("BoughtCar1", 1);
				}
				
			}
			
			// if this found theme bought			
			if(l_bFoundThemeBought)
			{
				PlayerPrefs.SetInt("ThemePurchased", 1);
				
				for(int i = 1; i < _selectArray.Length; i++)
				{
					_selectArray[i].setDisabled(false);
				}
			}
		}
	}
	
}
