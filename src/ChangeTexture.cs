/*
 * Swaps this object's material main texture among four assigned textures using two flags:
 * disabled, which is kept in a field, and selected, which is passed in on each call. setDisabled
 * stores the flag and shows the unselected look. setSelected picks the selected or unselected
 * variant that matches the stored disabled state.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour {

	public Texture _NormalTexture;
	public Texture _SelectedTexture;
	public Texture _DisabledTexture;
	public Texture _DisabledSelectTexture;
	
	/// <summary>
	/// Starts false, so Start shows the normal texture unless setDisabled(true) ran earlier.
	/// </summary>
	private bool mbDisabled = false;
	
	// Use this for initialization
	void Start () 
	{
		if( mbDisabled )
		{
			gameObject.renderer.material.mainTexture = _DisabledTexture;
		} 
		else 
		{
			gameObject.renderer.material.mainTexture = _NormalTexture;
		}
	}
	
	public void setSelected(bool pbSelected)
	{
		if( !mbDisabled )
		{
			if( pbSelected )
			{
				gameObject.renderer.material.mainTexture = _SelectedTexture;
			}
			else
			{
				gameObject.renderer.material.mainTexture = _NormalTexture;
			}
		}
		else
		{
			if( pbSelected )
			{
				gameObject.renderer.material.mainTexture = _DisabledSelectTexture;
			} 
			else 
			{
				gameObject.renderer.material.mainTexture = _DisabledTexture;	
			}
		}
	}
	
	public void setDisabled(bool pbDisabled)
	{
		mbDisabled = pbDisabled;
		
		if( mbDisabled )
		{
			gameObject.renderer.material.mainTexture = _DisabledTexture;
		} 
		else 
		{
			gameObject.renderer.material.mainTexture = _NormalTexture;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
