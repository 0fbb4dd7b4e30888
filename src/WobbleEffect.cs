/*
 * Keeps an object's local rotation gently wobbling around its starting orientation.
 * onActionComplete picks a random target angle and a unit direction from the previous target.
 * Update advances a completion value by elapsed time over _Duration. performAction blends along
 * that direction, then snaps to the target and chooses a new one when completion reaches 1.
 */
using UnityEngine;

public class WobbleEffect : MonoBehaviour
{
	private Transform mGameObjTransform;
	
	float mfDistanceMagnitude;
	float mfMagnitudeDisplacement;
	
	Vector3 mvStartRot = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 mvDestinationRot = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 mvRot3d = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 mvNormalized = new Vector3(0.0f, 0.0f, 0.0f);
	
	float mfRate = 1;
	public float _Duration = 1;
	public float _WobbleScale = 1.0f;
	public Vector3 _RotationOffset = new Vector3(0.0f, 0.0f, 0.0f); // apply this offset !!
	
	bool actionRun;
	Vector3 tTempVec = new Vector3(0,0,0);
	// Use this for initialization
	void Start ()
	{
		mGameObjTransform = gameObject.transform;
		
		// Folding the initial local angles into the offset makes each wobble relative to the pose
		// the object started in.
		_RotationOffset += mGameObjTransform.localEulerAngles;
		
		mfRate = 1.0f / _Duration;
		
		onActionComplete();
	}
	
	void performAction()
	{
		if(mfMagnitudeDisplacement >= 1)
		{	
			mvRot3d.Set(mvDestinationRot.x + _RotationOffset.x, mvDestinationRot.y + _RotationOffset.y, mvDestinationRot.z + _RotationOffset.z);
			mGameObjTransform.localEulerAngles = mvRot3d;
			
			onActionComplete();
		}
		else if(mfDistanceMagnitude > 0)
		{
			// Going from start (2,-1,0) to target (-3,4,0) at completion 0.5 gives (-0.5,1.5,0),
			// before the offset is added.
			float m_fDis = (mfDistanceMagnitude * mfMagnitudeDisplacement);
			
			tTempVec.Set(mvNormalized.x, mvNormalized.y, mvNormalized.z);
			tTempVec.Set((tTempVec.x * m_fDis), (tTempVec.y * m_fDis), (tTempVec.z * m_fDis));
			
			
			tTempVec.Set((tTempVec.x + mvStartRot.x + _RotationOffset.x), (tTempVec.y + mvStartRot.y + _RotationOffset.y), (tTempVec.z + mvStartRot.z + _RotationOffset.z));
			mvRot3d = tTempVec;
			mGameObjTransform.localEulerAngles = mvRot3d;
		}
	}
	
	void onActionComplete()
	{
		actionRun = false;
		mfMagnitudeDisplacement = 0;
		
		// calculate a random rotation on x and y axis
		
		float tRotationX = (Random.value - 0.5f) * 10 * _WobbleScale;
		float tRotationY = (Random.value - 0.5f) * 10 * _WobbleScale;
		
		float tRotationZ = (Random.value - 0.5f) * 0;
		
		// The last target becomes the new start so segments join; the first segment starts from
		// zero.
		mvStartRot = mvDestinationRot;
		
		mvDestinationRot = new Vector3(tRotationX, tRotationY, tRotationZ);
		
		mvNormalized = mvDestinationRot - mvStartRot;
		
		mfDistanceMagnitude = Vector3.Magnitude(mvNormalized);
		
		if(mfDistanceMagnitude>0)
		{
			mvNormalized = Vector3.Normalize(mvNormalized);
			mfMagnitudeDisplacement = 0.0f;
			
			mfRate = 1.0f / _Duration;
			
			actionRun = true;
		}
		else
		{
			onActionComplete();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(actionRun)
		{
			mfMagnitudeDisplacement += (Time.deltaTime * mfRate);
			performAction();
		}
	}
}
