/*
 * Like CCallFunc: running it immediately calls the user callback with its object, then the
 * internal completion callback.
 */
using UnityEngine;

public class CCallFuncWithObj : CAction
{
	public delegate void CallBack(GameObject pObject);
	public CallBack animationCompleteCallBack;

	private GameObject mObject;

	public void actionWithCallBack(CallBack pCompletionCallBack, GameObject pObject)
	{
		animationCompleteCallBack = pCompletionCallBack;
		mObject = pObject;
	}

	public override void runAction()
	{
		if (animationCompleteCallBack != null)
		{
			animationCompleteCallBack(mObject);
		}
		if (internalAnimationCallBack != null)
		{
			internalAnimationCallBack(this);
		}
	}
}
