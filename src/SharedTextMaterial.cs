using UnityEngine;

public class SharedTextMaterial : MonoBehaviour {

	public Material _FontMaterial;
	
	public TextMesh[] _textArray;
	
	// Use this for initialization
	void Start () 
	{
		
		for(int i = 0; i < _textArray.Length; i++)
		{
			_textArray[i].renderer.sharedMaterial = _FontMaterial;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
