/*
 * Scales an object's localScale x and y from their values when the action runs to an end scale
 * (z is kept). Progress works like CChangeColorGUITexture: 0.02 / duration a frame, clamped at 1,
 * then the internal callback.
 */
using UnityEngine;

public class CScaleTo : CAction
{
	private GameObject mTarget;
	private Vector2 mvStartScale;
	private Vector2 mvEndScale;
	private float mfRate;
	private float mfCompletion;
	private ActionState meState;

	void Start ()
	{
		_SelfUpdate = true;
	}

	public void actionWith(GameObject pObject, Vector2 pEndScale, float pDuration)
	{
		mTarget = pObject;
		mvEndScale = pEndScale;
		_duration = pDuration;
	}

	public override void runAction ()
	{
		Vector3 tScale = mTarget.transform.localScale;
		mvStartScale = new Vector2(tScale.x, tScale.y);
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
		Vector2 tScale2d = mvStartScale + (mvEndScale - mvStartScale) * completion;
		Vector3 tScale = mTarget.transform.localScale;
		tScale.x = tScale2d.x;
		tScale.y = tScale2d.y;
		mTarget.transform.localScale = tScale;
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
