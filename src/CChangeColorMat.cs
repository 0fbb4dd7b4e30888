/*
 * Fades a material's color from its colour when the action runs to an end colour. Progress works
 * like CChangeColorGUITexture: 0.02 / duration a frame, clamped at 1, then the internal callback.
 */
using UnityEngine;

public class CChangeColorMat : CAction
{
	private Material mMaterial;
	private Vector4 mvStartColor;
	private Vector4 mvEndColor;
	private float mfRate;
	private float mfCompletion;
	private ActionState meState;

	void Start ()
	{
		_SelfUpdate = true;
	}

	public void actionWith(Material pMaterial, Color pEndColor, float pDuration)
	{
		mMaterial = pMaterial;
		mvEndColor = pEndColor;
		_duration = pDuration;
	}

	public override void runAction ()
	{
		mvStartColor = mMaterial.color;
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
		mMaterial.color = mvStartColor + (mvEndColor - mvStartColor) * completion;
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
