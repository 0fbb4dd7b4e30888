using UnityEngine;

public class PathComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
