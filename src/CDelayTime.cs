/*
 * Completes after _duration seconds. With _frameRateDependant it counts 0.02 a frame, so it runs
 * out even while timeScale is 0; otherwise it counts Time.deltaTime.
 */
using UnityEngine;

public class CDelayTime : CAction
{
	public bool _frameRateDependant;

	public void actionWithDuration(float pDuration)
	{
		_duration = pDuration;
	}

	protected override float frameStep()
	{
		return (_frameRateDependant ? 0.02f : Time.deltaTime) / _duration;
	}
}
