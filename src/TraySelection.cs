using UnityEngine;

public class TraySelection : MonoBehaviour {
	
	public GameObject[] _TrayArray;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void selectTray(int index)
	{
		for(int i = 0; i < _TrayArray.Length; i++)
		{
			_TrayArray[i].SetActive(false);
		}
		
		if(_TrayArray.Length > index)
		{
			_TrayArray[index].SetActive(true);
		}
	}
}
