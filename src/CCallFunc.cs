/*
 * Action that takes no time: running it immediately calls the user callback and then the internal
 * completion callback, so a callback can run wherever a CAction is expected.
 */
using UnityEngine;

public class CCallFunc : CAction 
{
	public delegate void CallBack();
	public CallBack animationCompleteCallBack;

	void Start () 
	{

	}

	public void actionWithCallBack(CallBack pCompletionCallBack)
	{
		animationCompleteCallBack = pCompletionCallBack;
	}
	
	public override void runAction()
	{
		onActionComplete();
	}
	
	private void onActionComplete()
	{
		// The user callback runs before the internal one, and either may be null.
		if (animationCompleteCallBack != null) {
			animationCompleteCallBack ();
		}
		if (internalAnimationCallBack != null) 
		{
			internalAnimationCallBack(this);
		}
	}
}
