/*
 * Toggles two inspector-assigned groups of objects: true deactivates every object in the chosen
 * array, false reactivates them.
 */
using UnityEngine;

public class Hider : MonoBehaviour 
{
	public GameObject[] _ObjectsToHide;
	public GameObject[] _ObjectsToPartiallyHide;
	void Start () 
	{
	
	}
	
	public void HideObjects(bool pState)
	{
		for(int i = 0;i < _ObjectsToHide.Length;i++) {
		_ObjectsToHide[i].SetActive(!pState);}
	}
    
    public void HidePartialObjects(bool pState)
    {
		for (int i = 0; i < _ObjectsToPartiallyHide.Length; i++) {
        _ObjectsToPartiallyHide[i].SetActive(!pState);	}
    }
}
