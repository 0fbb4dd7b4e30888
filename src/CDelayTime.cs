/*
 * Completes after _duration seconds. With _frameRateDependant it counts 0.02 a frame, so it runs
 * out even while timeScale is 0; otherwise it counts Time.deltaTime.
 */
using UnityEngine;

public class CDelayTime : CAction
{
	public bool _frameRateDependant;

	private float mfElapsed;
	private ActionState meState;

	void Start ()
	{
		_SelfUpdate = true;
	}

	public void actionWithDuration(float pDuration)
	{
		_duration = pDuration;
	}

	public override void runAction ()
	{
		mfElapsed = 0.0f;
		meState = ActionState.ActionRun;
	}

	public override void pauseAction ()
	{
		if (meState == ActionState.ActionRun)
		{
			meState = ActionState.ActionPause;
		}
	}

	public override void resumeAction ()
	{
		if (meState == ActionState.ActionPause)
		{
			meState = ActionState.ActionRun;
		}
	}

	void Update ()
	{
		if (_SelfUpdate && meState == ActionState.ActionRun)
		{
			mfElapsed += _frameRateDependant ? 0.02f : Time.deltaTime;
			if (mfElapsed >= _duration)
			{
				meState = ActionState.ActionComplete;
				if (internalAnimationCallBack != null)
				{
					internalAnimationCallBack(this);
				}
			}
		}
	}
}
