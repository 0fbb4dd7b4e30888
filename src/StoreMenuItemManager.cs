/*
 * Store screen with three trays chosen through TraySelection (0 themes, 1 extras, 2 vehicles) and
 * two tab buttons kept highlighted to match. It opens on the vehicle tray. Every settled selection
 * plays the click sound first, the back button loads MenuScene and the back key loads scene 0.
 */
using UnityEngine;

public class StoreMenuItemManager : GUIItemsManager
{
	bool isCalled;
	private bool respondToInput = true;

	
	private void Start()
	{
		Init ();
		
		// The handlers below treat tab index 0 as ThemeButton and 1 as VehicleButton, matching
		// this registration order.
		setAsTabButton("ThemeButton");
		setAsTabButton("VehicleButton");
		
		setTabButtonActive(0, false);
		setTabButtonActive(1, true);
		
		GameObject store = GameObject.Find("StoreTraySelection");
		if(store!=null)
		{
			// Tray 2 is the vehicle tray, matching active tab 1.
			store.GetComponent<TraySelection>().selectTray(2);
		}
	}
	
	public override void OnEntryAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty,null);
		isCalled = true;
	}
	
	public override void OnExitAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && respondToInput) {
			// Plays for any item, including names not handled below.
			audio.PlayOneShot(audio.clip);
			if(item.name == "BackButton") {
				Application.LoadLevel("MenuScene");
			}
			else if(item.name == "ExtrasButton") {
				// Extras has no tab button, so both tabs are cleared.
				setTabButtonActive(0, false);
				setTabButtonActive(1, false);

				GameObject store = GameObject.Find("StoreTraySelection");
				if(store!=null)
				{
					store.GetComponent<TraySelection>().selectTray(1);
				}
			}
			else if(item.name == "ThemeButton") {
				setTabButtonActive(0, true);
				setTabButtonActive(1, false);

				GameObject store = GameObject.Find("StoreTraySelection");
				if(store!=null)
				{
					store.GetComponent<TraySelection>().selectTray(0);
				}
			}
			else if(item.name == "VehicleButton") {
				setTabButtonActive(0, false);
				setTabButtonActive(1, true);

				GameObject store = GameObject.Find("StoreTraySelection");
				if(store!=null)
				{
					store.GetComponent<TraySelection>().selectTray(2);
				}
			}
		}
	}
	



	void Update()  {
		if (Input.GetKey(KeyCode.Escape)&&isCalled) {	
			isCalled = false;
			Application.LoadLevel(0);
		}
	}
}
