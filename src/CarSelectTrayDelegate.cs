/*
 * Drives a two-car selection tray: TrayMenu reports tapped item names, and choices persist in
 * PlayerPrefs under "CarSelected" and "BoughtCar<n>". Car1 is picked without a purchase check;
 * car2, if not yet bought, sends a non-consumable in-app request through ExternalInterfaceHandler.
 * The reply, a purchase or a restore list, records ownership and refreshes the ChangeTexture
 * buttons. OnEnable re-reads saved state whenever the tray appears.
 */
using UnityEngine;

public class CarSelectTrayDelegate : MonoBehaviour {

	public TrayMenu mTrayMenu;
	public ChangeTexture[] _selectArray;
	int purchaseCar;
	int carSelected;
	void Start () {
		mTrayMenu = gameObject.GetComponent<TrayMenu>();
		mTrayMenu.CallBack = new TrayMenu.objectSelectedCallBack(trayMenuCallBack);
        
	}
	
	void OnEnable() {
		carSelected = PlayerPrefs.GetInt("CarSelected");
		checkPurchaseState();
		checkSelectedState();
	}
	
	private void trayMenuCallBack(string objectSelected) {
		print(objectSelected);
		// Tapping the car that is already selected does nothing.
		if (objectSelected =="car1" && carSelected != 0) {
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("CarSelected",0);
			setSelectedAs(0);
		} else if  (objectSelected == "car2" && carSelected != 1) {
			audio.PlayOneShot(audio.clip);
			if (PlayerPrefs.HasKey("BoughtCar" +1)) {
				PlayerPrefs.SetInt("CarSelected",1);
				setSelectedAs(1);
			} else {
				onPurchaseCar(1);
			}
		}
	}
	private void setSelectedAs(int selected) {
		carSelected = selected;
		for (int i = 0; i<_selectArray.Length; i++) {
			_selectArray[i].setSelected(false);
		}
		// selected must be a valid index into _selectArray; every button is cleared first so only
		// this one shows as selected.
		_selectArray [selected].setSelected (true);
				
		}

    private void onPurchaseCar(int carNumber)
    {
		// Stored so the completion callback, which receives only the request type, data and
		// result, knows which car was bought.
		purchaseCar = carNumber;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1",
                                           new ExternalInterfaceHandler.ReceivedCallBack(
                                               onPurchaseCarComplete));
    }

	private void onPurchaseCarComplete(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result) {
		if (result == "true") {
			PlayerPrefs.SetInt("BoughtCar" + purchaseCar, 1);
			PlayerPrefs.SetInt("CarSelected",1);
			PlayerPrefs.Save();			
			checkPurchaseState();
			checkSelectedState();
		} else if (result.StartsWith("Restore")) {
			//restore mode, checking which product is restored
                Debug.Log("Result = " + result);
			bool carRestore  =false;
			// The first token is skipped, so "Restore_2_3" marks the car (code 2) and the theme
			// (code 3) as owned.
			string[] restoreCodes = result.Split('_');
			for (int i = 1; i<restoreCodes.Length; i++) {
                    Debug.Log("Restoring = " + restoreCodes[i]);
				if (restoreCodes[i]=="2") {
					carRestore = true;
				}
				if (restoreCodes[i] == "3") {
					PlayerPrefs.SetInt("ThemePurchased",1);					
				}
			}
			if (carRestore) {
				PlayerPrefs.SetInt("BoughtCar" + purchaseCar, 1);
				PlayerPrefs.SetInt("CarSelected",1);
				PlayerPrefs.Save();
			}
						
			checkPurchaseState();
			checkSelectedState();
		}
		
	}
	private void checkPurchaseState() {
		for (int i = 0; i<_selectArray.Length; i++) {
			// Button i is disabled unless a BoughtCar<i> key exists, whatever its value.
			_selectArray[i].setDisabled(!PlayerPrefs.HasKey("BoughtCar" + i));
		}
	}
	private void checkSelectedState() {
		// GetInt returns 0 for a missing key, so the first car is selected by default; a value
		// outside the array selects nothing.
		int selectedStatus = PlayerPrefs.GetInt("CarSelected");
		for (int i = 0; i<_selectArray.Length; i++ ) {
			if (i==selectedStatus) {
				setSelectedAs(i);
			}	
		}		
		
	}
	void Update () {
	
	}
}
