/*
 * Runs its actions one after another: each starts when the previous one has completed, and the
 * sequence completes after the last. Pause and resume go to the action that is running.
 */
using UnityEngine;

public class CSequence : CAction
{
	private CAction[] mActions;
	private int miCurrent;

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
		miCurrent = 0;
		mActions[miCurrent].runAction();
	}

	public override void pauseAction()
	{
		mActions[miCurrent].pauseAction();
	}

	public override void resumeAction()
	{
		mActions[miCurrent].resumeAction();
	}

	private void onChildComplete(CAction pAction)
	{
		miCurrent++;
		if (miCurrent < mActions.Length)
		{
			mActions[miCurrent].runAction();
		}
		else
		{
			miCurrent = mActions.Length - 1;
			if (internalAnimationCallBack != null)
			{
				internalAnimationCallBack(this);
			}
		}
	}
}
