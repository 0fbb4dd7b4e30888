/*
 * A button item. It shows _NormalTexture, _SelectedTexture while lit (a tab that is on) or
 * _DisabledTexture while disabled; a disabled button is not selected by a tap.
 */
using UnityEngine;

public class GUIItemButton : GUIItem
{
	public Texture _NormalTexture;
	public Texture _SelectedTexture;
	public Texture _DisabledTexture;

	private bool mbSelected;

	public void setDisabled(bool pbDisabled)
	{
		mbDisabled = pbDisabled;
		showTexture();
	}

	public void setSelected(bool pbSelected)
	{
		mbSelected = pbSelected;
		showTexture();
	}

	private void showTexture()
	{
		if (mbDisabled)
		{
			guiTexture.texture = _DisabledTexture;
		}
		else if (mbSelected)
		{
			guiTexture.texture = _SelectedTexture;
		}
		else
		{
			guiTexture.texture = _NormalTexture;
		}
	}
}
