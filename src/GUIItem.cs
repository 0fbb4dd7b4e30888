/*
 * An item of a screen: a child with a GUITexture or a GUIText. When the mouse button is released
 * over its element it hands itself to its screen's OnSelectedEvent (the screen checks its own
 * state). _FadeCondition says whether the screen fades it in on entry and out on exit.
 */
using UnityEngine;

public class GUIItem : MonoBehaviour
{
	public eFadeConditions _FadeCondition;

	protected bool mbDisabled;
	private GUIItemsManager mManager;

	void Start ()
	{
		Transform tParent = transform;
		while (mManager == null)
		{
			mManager = tParent.GetComponent<GUIItemsManager>();
			tParent = tParent.parent;
		}
	}

	void Update ()
	{
		if (Input.GetMouseButtonUp(0) && !mbDisabled)
		{
			GUIElement tElement = guiTexture != null ? (GUIElement)guiTexture : guiText;
			if (tElement.HitTest(Input.mousePosition))
			{
				mManager.OnSelectedEvent(this);
			}
		}
	}
}
