/*
 * Base of the screens. Init finds the ScreenManager and the screen's GUIItems and plays the entry:
 * items whose fade condition includes fading in go from transparent to their colour, then the
 * state becomes Settled and OnEntryAnimationCompleted runs. exitScreen (called by the
 * ScreenManager) plays the exit the same way with the fade-out items, then OnExitAnimationCompleted
 * runs and the ScreenManager is told. An exit asked for while entering waits for the entry to end.
 * Tab buttons are registered in order with setAsTabButton and lit with setTabButtonActive.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIItemsManager : MonoBehaviour
{
	protected ScreenManager _screenManager;
	protected eGUI_ITEMS_MANAGER_STATE meState;

	private GUIItem[] mItems;
	private List<GUIItemButton> mTabButtons;
	private bool mbExitRequested;
	private float mfFadeDuration = 0.3f;

	protected void Init()
	{
		_screenManager = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
		mItems = GetComponentsInChildren<GUIItem>();
		mTabButtons = new List<GUIItemButton>();
		meState = eGUI_ITEMS_MANAGER_STATE.Enter;
		runFades(true, onEntryComplete);
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	public void exitScreen()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			mbExitRequested = false;
			meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
			runFades(false, onExitComplete);
		}
		else if (meState == eGUI_ITEMS_MANAGER_STATE.Enter)
		{
			mbExitRequested = true;
		}
	}

	protected void setAsTabButton(string pChildName)
	{
		mTabButtons.Add(transform.Find(pChildName).GetComponent<GUIItemButton>());
	}

	protected void setTabButtonActive(int pIndex, bool pbActive)
	{
		mTabButtons[pIndex].setSelected(pbActive);
	}

	// Fades the items that fade in (or out) alongside a delay of the fade's length, so every entry
	// and exit takes that long, then calls pCallBack.
	private void runFades(bool pbFadeIn, CCallFunc.CallBack pCallBack)
	{
		eFadeConditions tCondition = pbFadeIn ? eFadeConditions.FadeInOnly : eFadeConditions.FadeOutOnly;
		List<CAction> tFades = new List<CAction>();

		CDelayTime tDelay = gameObject.AddComponent<CDelayTime>();
		tDelay.actionWithDuration(mfFadeDuration);
		tDelay._frameRateDependant = true;
		tFades.Add(tDelay);

		for (int i = 0; i < mItems.Length; i++)
		{
			GUITexture tTexture = mItems[i].guiTexture;
			if (tTexture != null && (mItems[i]._FadeCondition == tCondition || mItems[i]._FadeCondition == eFadeConditions.FadeInAndOut))
			{
				Color tColor = tTexture.color;
				Color tClear = new Color(tColor.r, tColor.g, tColor.b, 0);
				CChangeColorGUITexture tFade = gameObject.AddComponent<CChangeColorGUITexture>();
				if (pbFadeIn)
				{
					tTexture.color = tClear;
					tFade.actionWith(tTexture, tColor, mfFadeDuration);
				}
				else
				{
					tFade.actionWith(tTexture, tClear, mfFadeDuration);
				}
				tFades.Add(tFade);
			}
		}

		CSpawnAction tSpawn = gameObject.AddComponent<CSpawnAction>();
		tSpawn.actionWithActions(tFades.ToArray());
		CCallFunc tCallFunc = gameObject.AddComponent<CCallFunc>();
		tCallFunc.actionWithCallBack(pCallBack);
		CSequence tSequence = gameObject.AddComponent<CSequence>();
		tSequence.actionWithActions(new CAction[]{tSpawn, tCallFunc});
		tSequence.runAction();
	}

	private void onEntryComplete()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
		if (mbExitRequested)
		{
			exitScreen();
		}
	}

	private void onExitComplete()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.ExitComplete;
		OnExitAnimationCompleted();
		_screenManager.onScreenExited();
	}
}
