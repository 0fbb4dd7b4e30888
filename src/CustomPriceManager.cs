/*
 * Shows the string saved under "extreme1000" in the "Price" object's GUIText, if present.
 */
using UnityEngine;

public class CustomPriceManager : MonoBehaviour {
	void Awake () {
	
	}
	void Start() {
			    
		if (GameObject.Find("Price") != null) {
			GameObject.Find("Price").GetComponent<GUIText>().text = PlayerPrefs.GetString("extreme1000");
			
		}
	}
	
}
