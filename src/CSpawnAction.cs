/*
 * Runs all its actions at once and completes when every one of them has completed. Pause and
 * resume go to all of them.
 */
using UnityEngine;

public class CSpawnAction : CAction
{
	private CAction[] mActions;
	private int miRunning;

	public void actionWithActions(CAction[] pActions)
	{
		mActions = pActions;
		for (int i = 0; i < mActions.Length; i++)
		{
			mActions[i].internalAnimationCallBack = onChildComplete;
		}
	}

	public override void runAction()
	{
		miRunning = mActions.Length;
		for (int i = 0; i < mActions.Length; i++)
		{
			mActions[i].runAction();
		}
	}

	public override void pauseAction()
	{
		for (int i = 0; i < mActions.Length; i++)
		{
			mActions[i].pauseAction();
		}
	}

	public override void resumeAction()
	{
		for (int i = 0; i < mActions.Length; i++)
		{
			mActions[i].resumeAction();
		}
	}

	private void onChildComplete(CAction pAction)
	{
		miRunning--;
		if (miRunning == 0 && internalAnimationCallBack != null)
		{
			internalAnimationCallBack(this);
		}
	}
}
