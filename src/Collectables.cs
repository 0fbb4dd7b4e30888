using UnityEngine;

public class Collectables : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
