/*
 * Turns an object's localEulerAngles from a start to an end rotation, each angle taken straight
 * from one value to the other (0 to 360 is a whole turn). Progress works like
 * CChangeColorGUITexture: 0.02 / duration a frame, clamped at 1, then the internal callback.
 */
using UnityEngine;

public class CRotateFromTo : CAction
{
	private GameObject mTarget;
	private Vector3 mvStartRotation;
	private Vector3 mvEndRotation;
	private float mfRate;
	private float mfCompletion;
	private ActionState meState;

	void Start ()
	{
		_SelfUpdate = true;
	}

	public void actionWith(GameObject pObject, Vector3 pStartRotation, Vector3 pEndRotation, float pDuration)
	{
		mTarget = pObject;
		mvStartRotation = pStartRotation;
		mvEndRotation = pEndRotation;
		_duration = pDuration;
	}

	public override void runAction ()
	{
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
		mTarget.transform.localEulerAngles = mvStartRotation + (mvEndRotation - mvStartRotation) * completion;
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
