/*
 * Scales an object's localScale x and y from their values when the action runs to an end scale
 * (z is kept).
 */
using UnityEngine;

public class CScaleTo : CAction
{
	private GameObject mTarget;
	private Vector2 mvStartScale;
	private Vector2 mvEndScale;

	public void actionWith(GameObject pObject, Vector2 pEndScale, float pDuration)
	{
		mTarget = pObject;
		mvEndScale = pEndScale;
		_duration = pDuration;
	}

	public override void runAction ()
	{
		mvStartScale = mTarget.transform.localScale;
		base.runAction();
	}

	public override void setCompletion (float completion)
	{
		Vector2 tScale = mvStartScale + (mvEndScale - mvStartScale) * completion;
		mTarget.transform.localScale = new Vector3(tScale.x, tScale.y, mTarget.transform.localScale.z);
	}
}
