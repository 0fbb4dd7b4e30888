/*
 * Moves an object's position from where it is when the action runs to an end position.
 */
using UnityEngine;

public class CMoveTo : CAction
{
	private GameObject mTarget;
	private Vector3 mvStartPosition;
	private Vector3 mvEndPosition;

	public void actionWith(GameObject pObject, Vector3 pEndPosition, float pDuration)
	{
		mTarget = pObject;
		mvEndPosition = pEndPosition;
		_duration = pDuration;
	}

	public override void runAction ()
	{
		mvStartPosition = mTarget.transform.position;
		base.runAction();
	}

	public override void setCompletion (float completion)
	{
		mTarget.transform.position = mvStartPosition + (mvEndPosition - mvStartPosition) * completion;
	}
}
