/*
 * Main menu that opens help, reloads MenuScene on back and sells ad removal as a non-consumable
 * purchase. One callback handles both a direct purchase reply ("true") and a restore reply,
 * recording owned items in PlayerPrefs and hiding the RemoveAds button. Start hides that button
 * again if extreamRemovedAds is already 2. A top banner is shown after the entry animation and
 * hidden on exit, and the back key requests an exit ad once the screen is settled.
 */
using UnityEngine;

public class MainMenuItemManager : GUIItemsManager
{
	/// <summary>
	/// Never changed in this class, so input depends only on the Settled state.
	/// </summary>
	private bool respondToInput = true;

	bool isCalled;
	void Start () {
		Init();
		// 2 is the value this class writes after a purchase or restore. A missing key reads as 0
		// and leaves the button visible.
		if(PlayerPrefs.GetInt("extreamRemovedAds")==2)
		{
			// GameObject.Find returns null when the button is absent or already inactive, hence
			// the check before SetActive.
			if(GameObject.Find("RemoveAds")!=null)
			GameObject.Find("RemoveAds").SetActive(false);
		}
	}
	public override void OnExitAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && respondToInput) {
			if(item.name == "Help")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("HelpMenuItemManager");
			}
			else if(item.name == "BackToHomeButton")
			{
				audio.PlayOneShot(audio.clip);
				_screenManager.LoadScreen("MainMenuItemManager");
			}else if(item.name == "BackButton")
			{
				audio.PlayOneShot(audio.clip);
				Application.LoadLevel("MenuScene");
			}
			else if(item.name == "RemoveAds")
			{
				audio.PlayOneShot(audio.clip);
				// The reply string arrives in onPurchaseAdsComplete as result.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "0", onPurchaseAdsComplete);
			}
		}
	}
	public override void OnEntryAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty,null);
		isCalled = true;
	}
	
	void onPurchaseAdsComplete(eEXTERNAL_REQ_TYPE eRequestType,string strRequestedData,string result)
	{

		if (result == "true") {
			PlayerPrefs.SetInt ("extreamRemovedAds", 2);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
			if(GameObject.Find("RemoveAds")!=null)
			GameObject.Find("RemoveAds").SetActive(false);
		}else if(result.StartsWith("Restore"))
		{
			bool hasRemovedAds = false;
			// Example: "Restore_1_3" splits into Restore, 1 and 3. The loop starts at index 1 to
			// skip the prefix, so ad removal and the theme are flagged and BoughtCar1 is left
			// alone. Unknown codes are ignored.
			string[] txtRestore = result.Split('_');
			for(int i=1;i<txtRestore.Length;i++)
			{
				if(txtRestore[i]=="1")
				{
					hasRemovedAds = true;
				}else if(txtRestore[i]=="2")
				{
					PlayerPrefs.SetInt ("BoughtCar1", 1);
				}
				else if(txtRestore[i]=="3")
				{
					PlayerPrefs.SetInt ("ThemePurchased", 1);
				}
			}
			// The ads flag is applied once after the loop, so repeated codes are harmless. This
			// path sends no Hide_Banner_Ads request.
			if(hasRemovedAds)
			{
				PlayerPrefs.SetInt ("extreamRemovedAds", 2);

				if(GameObject.Find("RemoveAds")!=null)
					GameObject.Find("RemoveAds").SetActive(false);

			}
		}
	}

	void Update()  {
		// isCalled is set again only on the next entry animation, so one press requests the exit
		// ad once.
		if (Input.GetKey(KeyCode.Escape)&&isCalled && meState==eGUI_ITEMS_MANAGER_STATE.Settled) {	
			print ("Quit");
			isCalled = false;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.showExitAd, string.Empty,null);
		}
	}


}
