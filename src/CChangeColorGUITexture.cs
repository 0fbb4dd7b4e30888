/*
 * Fades a GUITexture from its current colour to a target colour. runAction captures the start
 * colour and computes a unit direction and a distance in RGBA space. Each Update while running
 * advances a progress fraction, and setCompletion writes start plus direction times distance times
 * fraction. At 1 it clamps, marks itself complete and notifies the internal callback. pauseAction
 * and resumeAction only toggle between the run and pause states.
 */
using UnityEngine;

public class CChangeColorGUITexture : CAction 
{
	public GUITexture _TargetTexture;

	
	public Vector4 _StartColor = new Vector4(0, 0, 0, 0);
	public Vector4 _DestinationColor = new Vector4(0, 0, 0, 0); 

	private Vector4 mvNormalized = new Vector4(0, 0, 0, 0);
	public Vector4 mvColor4d = new Vector4(0, 0, 0, 0);
	
	private Color mColor = new Color(0, 0, 0, 0);

	public float mfDistanceMagnitude = 0.0f;
	public float mfMagnitudeDisplacement = 0.0f;

	public float mfRate = 0.0f;
	
	private ActionState meState;
	
	#region Initialisation.
	void Start () 
	{
		_SelfUpdate=true;
	}
	public void actionWith(GUITexture pTexture, Color pEndColor, float pDuration)
	{
		_DestinationColor = new Vector4 (pEndColor.r, pEndColor.g, pEndColor.b, pEndColor.a);
		_duration = pDuration;
		_TargetTexture = pTexture;
	}
	#endregion
	#region Runtime Actions.
	public override void runAction ()
	{
		if (_TargetTexture == null) 
		{
			Debug.Log("Missing target object in action script");
			return;
		}
        
		Color gStartPosition  = _TargetTexture.color;
		_StartColor =  new Vector4(gStartPosition.r,gStartPosition.g,gStartPosition.b,gStartPosition.a);
		 
		meState = ActionState.ActionRun;


		// Progress grows by 0.02 times this rate per frame, not per second. Example: duration 2
		// gives rate 0.5, so 0.01 per frame and 100 frames to finish. A duration of 0 gives an
		// infinite rate, which completes on the first update.
		mfRate = 1.0f / _duration;

		mvNormalized = _DestinationColor - _StartColor;
		// The distance is stored before normalising. If start equals destination the distance is
		// 0, so the colour stays put.
		mfDistanceMagnitude = Mathf.Sqrt(Vector4.SqrMagnitude( mvNormalized ));
		mvNormalized = Vector4.Normalize(mvNormalized);
		mfMagnitudeDisplacement = 0.0f;

		mvColor4d = _StartColor;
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
		mfMagnitudeDisplacement = completion;
		// Example: start (0,0,0,1) and destination (0,0,0,0) give direction (0,0,0,-1) and
		// distance 1, so completion 0.25 sets alpha to 0.75.
		mvColor4d = _StartColor + mvNormalized * (mfDistanceMagnitude * mfMagnitudeDisplacement);

		mColor.r = mvColor4d.x;
		mColor.g = mvColor4d.y;
		mColor.b = mvColor4d.z;
		mColor.a = mvColor4d.w;
        
		_TargetTexture.color = mColor;
	}
	private void performAction()
	{
		// Progress of exactly 0 does nothing, so no colour is written before the first step.
		if (mfMagnitudeDisplacement > 0.0f && mfMagnitudeDisplacement < 1.0f) 
		{
			setCompletion (mfMagnitudeDisplacement);
		}
		else if (mfMagnitudeDisplacement >= 1.0f) 
		{
			// Overshoot is clamped to 1 so the final colour equals the destination exactly.
			setCompletion (1.0f);
			onActionComplete();
		}
	}
	#endregion
	void onActionComplete()
	{
		meState = ActionState.ActionComplete;
		
		if (internalAnimationCallBack != null) 
		{
			internalAnimationCallBack(this);
		}
	}

	void Update()  {
		if (_SelfUpdate && meState == ActionState.ActionRun)
		{
			mfMagnitudeDisplacement += 0.02f * mfRate;
			performAction();
		}
	}
}
