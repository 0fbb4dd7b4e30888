/*
 * Moves an object's position from where it is when the action runs to an end position. Like
 * CChangeColorGUITexture, progress grows by 0.02 / duration a frame (so it finishes while
 * timeScale is 0), is clamped at 1, and then the internal callback is notified.
 */
using UnityEngine;

public class CMoveTo : CAction
{
	private GameObject mTarget;
	private Vector3 mvStartPosition;
	private Vector3 mvEndPosition;
	private float mfRate;
	private float mfCompletion;
	private ActionState meState;

	void Start ()
	{
		_SelfUpdate = true;
	}

	public void actionWith(GameObject pObject, Vector3 pEndPosition, float pDuration)
	{
		mTarget = pObject;
		mvEndPosition = pEndPosition;
		_duration = pDuration;
	}

	public override void runAction ()
	{
		mvStartPosition = mTarget.transform.position;
		mfRate = 1.0f / _duration;
		mfCompletion = 0.0f;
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

	public override void setCompletion (float completion)
	{
		mfCompletion = completion;
		mTarget.transform.position = mvStartPosition + (mvEndPosition - mvStartPosition) * completion;
	}

	void Update ()
	{
		if (_SelfUpdate && meState == ActionState.ActionRun)
		{
			mfCompletion += 0.02f * mfRate;
			if (mfCompletion < 1.0f)
			{
				setCompletion(mfCompletion);
			}
			else
			{
				setCompletion(1.0f);
				meState = ActionState.ActionComplete;
				if (internalAnimationCallBack != null)
				{
					internalAnimationCallBack(this);
				}
			}
		}
	}
}
