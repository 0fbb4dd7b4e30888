/*
 * Moves objects horizontally at startup so each keeps its distance from the nearer screen side
 * when the screen is wider or narrower than the base aspect ratio. The half-width comes from the
 * reference camera's orthographic size.
 */
using UnityEngine;

public class AspectCorrector : MonoBehaviour {
	public Vector2 baseAspectRatio;
	public GameObject[] objectToBeCorrectedArray;
	public bool _XCorrection;
	public bool _YCorrection;
	public float _ScreenFactor;
	public float orthographicSize = 3.2f;
	public Camera _RefCamera;

	void Start () {
		orthographicSize = _RefCamera.orthographicSize;
		// After this check X correction is on in every case, so the branch below always runs.
		if ((!_XCorrection) || (!_YCorrection)) {
			_XCorrection = true;
		}
				
		if (_XCorrection) {
			float vExpectedRatio = baseAspectRatio.x/baseAspectRatio.y;
			float vScreenRatio = (float)Screen.width/Screen.height;
			float vRatioToCompute = vScreenRatio/vExpectedRatio;
			float vWidth = orthographicSize*4f/3f;
			float vWidthTOTAL = vWidth*vRatioToCompute;

			for (int i = 0 ; i<objectToBeCorrectedArray.Length; i++) {
				float ExpectedX = 0;
				int vSide = 1;
				Vector3 pos = objectToBeCorrectedArray[i].transform.position;
				if (pos.x<0) {
					vSide = -1;
				}
				// Distance to the nearer side, re-measured from the widened edge: size 3.2, a 16:9
				// screen and a 4:3 base give edges 4.27 and 5.69, so x=3 becomes 4.42.
				ExpectedX = vSide*vWidth - pos.x;
				ExpectedX = vSide*vWidthTOTAL - ExpectedX;
				pos.x = ExpectedX;
				objectToBeCorrectedArray [i].transform.position = pos;
			}

		}


	}
	
	
}
