/*
 * Turns an object's localEulerAngles from a start rotation to an end rotation.
 */
using UnityEngine;

public class CRotateFromTo : CAction
{
	private GameObject mTarget;
	private Vector3 mvStartRotation;
	private Vector3 mvEndRotation;

	public void actionWith(GameObject pObject, Vector3 pStartRotation, Vector3 pEndRotation, float pDuration)
	{
		mTarget = pObject;
		mvStartRotation = pStartRotation;
		mvEndRotation = pEndRotation;
		_duration = pDuration;
	}

	public override void setCompletion (float completion)
	{
		mTarget.transform.localEulerAngles = mvStartRotation + (mvEndRotation - mvStartRotation) * completion;
	}
}
