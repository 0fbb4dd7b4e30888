/*
 * Drives the game's main camera and the car, which is a child of the camera. Once
 * BeginCameraMove is called the speed eases towards mfTargetSpeed (which ObstacleManager sets
 * from the music) and the camera moves forward along +z, handing each step's distance to the
 * car's score count. The phone's tilt slides the car across the three lanes (x -3.5 to 3.5) and
 * leans it. DoShake jolts the camera by small random offsets for a few tenths of a second.
 */
using UnityEngine;

public class CameraScr : MonoBehaviour
{
	public float mfRequiredSpeed = 50.0f;
	public float mfTargetSpeed;
	public CarScript _CarScript;

	private float mfSpeed;
	private bool mbMoving;
	private float mfSteerSpeed = 10.0f;
	private float mfMaxLean = 20.0f;
	private float mfShakeTime;
	private Vector3 mvShakeOffset = Vector3.zero;

	void Start ()
	{
		mfTargetSpeed = mfRequiredSpeed;
	}

	public void BeginCameraMove()
	{
		mbMoving = true;
	}

	public void StopCameraMove()
	{
		mbMoving = false;
		mfSpeed = 0.0f;
	}

	public void DoShake()
	{
		mfShakeTime = 0.3f;
	}

	void Update ()
	{
		Vector3 tMove = Vector3.zero;
		if (mbMoving)
		{
			mfSpeed += (mfTargetSpeed - mfSpeed) * Time.deltaTime;
			float tDistance = mfSpeed * Time.deltaTime;
			tMove.z = tDistance;
			_CarScript.MovedFrontBy(tDistance);

			float tTilt = Input.acceleration.x;
			Vector3 tCarPosition = _CarScript.transform.localPosition;
			tCarPosition.x += tTilt * mfSteerSpeed * Time.deltaTime;
			if (tCarPosition.x > 3.5f)
			{
				tCarPosition.x = 3.5f;
			}
			else if (tCarPosition.x < -3.5f)
			{
				tCarPosition.x = -3.5f;
			}
			_CarScript.transform.localPosition = tCarPosition;
			_CarScript._TargetRotationZ = -tTilt * mfMaxLean;
		}

		// The shake counts 0.02 a frame so it ends even when a crash stops time.
		if (mfShakeTime > 0.0f)
		{
			mfShakeTime -= 0.02f;
			tMove -= mvShakeOffset;
			mvShakeOffset = Vector3.zero;
			if (mfShakeTime > 0.0f)
			{
				mvShakeOffset = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0.0f);
			}
			tMove += mvShakeOffset;
		}
		transform.position += tMove;
	}
}
