/*
 * On start, shows the background texture at the saved ThemeSelected index, storing 0 when the key
 * is missing; an out-of-range index leaves the material unchanged.
 */
using UnityEngine;

public class SelectedBG : MonoBehaviour 
{
	public Texture[] _AvailableTextures;
	
	void Start () 
	{
		int selected = 0;
		if(PlayerPrefs.HasKey("ThemeSelected")) 
		{
			selected = PlayerPrefs.GetInt("ThemeSelected");
			if(selected < _AvailableTextures.Length) 
			{
				this.renderer.material.SetTexture("_MainTex", _AvailableTextures[selected]);
			}
		}
		else 
		{
			PlayerPrefs.SetInt("ThemeSelected", 0);
			if(selected < _AvailableTextures.Length) 
			{
				this.renderer.material.SetTexture("_MainTex", _AvailableTextures[selected]);
			}
		}
	}
	
	void Update () 
	{
	}
}
