/*
 * Pressing space starts one jump. Each frame the target moves up by _Amplitude times the sine of
 * an angle that advances by 1/_Duration per second, so it rises and then sinks. The jump stops
 * once the angle reaches 6, and presses made during a jump are ignored.
 */
using UnityEngine;

public class PlayerJump : MonoBehaviour
{
	public Transform _TargetObjectTransform;
	public float mfAngle;
	bool doJump;
	public float _Duration = 1;
	public float _Amplitude = 0.003f;
	
	float mfRate = 1;
	// Use this for initialization
	void Start ()
	{
		mfRate = 1.0f / _Duration;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown("space"))
		{
			onDoJump();
		}
		if(doJump)
		{
			if(mfAngle >= 6)
			{
				mfAngle = 0;
				doJump = false;
			}
			else 
			{
				float sin = Mathf.Sin(mfAngle);
				_TargetObjectTransform.Translate(0, _Amplitude * sin, 0);
				mfAngle += mfRate * Time.deltaTime;
			}
		}
	}
	
	void onDoJump()
	{
		if(!doJump)
		{
			doJump = true;
		}
	}
}
