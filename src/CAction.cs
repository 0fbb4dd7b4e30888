/*
 * Base of every action. An action is started with runAction and, when it has finished, calls
 * internalAnimationCallBack with itself; CSequence and CSpawnAction set that callback on their
 * children to learn when each one is done. Timed actions advance themselves each Update while
 * _SelfUpdate is set.
 */
using UnityEngine;

public class CAction : MonoBehaviour
{
	public delegate void InternalCallBack(CAction pAction);
	public InternalCallBack internalAnimationCallBack;

	public float _duration;
	public bool _SelfUpdate;

	public virtual void runAction()
	{
	}

	public virtual void pauseAction()
	{
	}

	public virtual void resumeAction()
	{
	}

	public virtual void setCompletion(float completion)
	{
	}
}
