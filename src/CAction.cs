/*
 * Base of every action. An action is started with runAction and, when it has finished, calls
 * internalAnimationCallBack with itself; CSequence and CSpawnAction set that callback on their
 * children to learn when each one is done. A timed action works like CChangeColorGUITexture: while
 * _SelfUpdate is set, each Update adds 0.02 / _duration to its completion (so it finishes while
 * timeScale is 0), hands it to setCompletion, clamps it at 1 and then completes.
 */
using UnityEngine;

public class CAction : MonoBehaviour
{
	public delegate void InternalCallBack(CAction pAction);
	public InternalCallBack internalAnimationCallBack;

	public float _duration;
	public bool _SelfUpdate;

	protected ActionState meState;
	protected float mfCompletion;

	void Start ()
	{
		_SelfUpdate = true;
	}

	public virtual void runAction()
	{
		mfCompletion = 0.0f;
		meState = ActionState.ActionRun;
	}

	public virtual void pauseAction()
	{
		if (meState == ActionState.ActionRun)
		{
			meState = ActionState.ActionPause;
		}
	}

	public virtual void resumeAction()
	{
		if (meState == ActionState.ActionPause)
		{
			meState = ActionState.ActionRun;
		}
	}

	public virtual void setCompletion(float completion)
	{
	}

	// How much of the action one frame does.
	protected virtual float frameStep()
	{
		return 0.02f / _duration;
	}

	void Update ()
	{
		if (_SelfUpdate && meState == ActionState.ActionRun)
		{
			mfCompletion += frameStep();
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
