/*
 * Spawns obstacle and bonus patterns ahead of _TargetGameObject on a timer, but only after another
 * component clears mbWaitingForStartSignal. Update calls CreateObstacle, then counts seconds until
 * mfRequiredCount has passed. CreateObstacle picks one of eleven layouts and may mirror it across
 * lanes and along z. Each spawn takes the next slot of a 30-entry ring and destroys whatever held
 * that slot. ValuesFromBeats receives per-band volume arrays and shortens or lengthens
 * mfRequiredCount from how much the summed volume changes. When _CameraScr is set, it also scales
 * the camera's target speed by the same value.
 */
using UnityEngine;

public class BannerManager : MonoBehaviour {

	public GameObject _TargetGameObject;
	public GameObject _ObstaclePrefab;
	public GameObject _BousPrefab;
	
	public Material _SharedMaterial;
	
	public CameraScr _CameraScr;
	
	/// <summary>
	/// Next slot in _ObstacleArray; it wraps at 30, so the oldest spawn is the one replaced.
	/// </summary>
	int miIndex = 0;
	
	GameObject[] _ObstacleArray = new GameObject[30];
	/// <summary>
	/// Starts true, so the first Update after the start signal spawns a pattern immediately.
	/// </summary>
	bool mbWaitComplete = true;
	
	public bool mbWaitingForStartSignal = true;
	
	float mfCount = 0;
	/// <summary>
	/// Running averages of the summed band volume and of its change, each halved toward the newest
	/// value; while mfMeanVolumeLevel is 0 the change is not measured.
	/// </summary>
	float mfMeanVolumeLevel = 0;
	float mfMeanVolumeDiff;
	float mfRequiredCount = 1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(mbWaitingForStartSignal)
		{
			return;
		}
		
		// Spawns, resets the timer and then adds deltaTime each frame; once mfRequiredCount
		// seconds pass, the flag makes the next frame spawn again.
		if(mbWaitComplete) {
			CreateObstacle();
			
			mbWaitComplete = false;
			mfCount = 0;
		} else {
			mfCount += Time.deltaTime;
		}
		if(mfCount >= mfRequiredCount)
		{
			mbWaitComplete = true;
		}
	}
	
	void CreateObstacle()
	{
		// The integer overload of Random.Range excludes its upper bound, so 0..10 covers every
		// case below and default is never reached; each mirror roll is 0 or 1.
		int randomIndex = Random.Range(0,11);
		
		int mirrorHorizontal = Random.Range(0,2);
		int mirrorVertical = Random.Range(0,2);
		
		bool mirrorHorizontalCheck = false;
		bool mirrorVerticalCheck = false;
		
		if(mirrorHorizontal > 0)
		{
			mirrorHorizontalCheck = true;
		}
		
		if(mirrorVertical > 0)
		{
			mirrorVerticalCheck = true;
		}
		
		switch(randomIndex) {
			case 0:
				createObstacleInLane(0,20f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(1,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 1:
				createObstacleInLane(1,-0f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,-40f,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 2:
				createObstacleInLane(2,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createBonusInLane(1,20,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 3:
				createObstacleInLane(0,20,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(0,0,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 4:
				createObstacleInLane(1,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,20,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 5:
				createObstacleInLane(0,20,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(1,-20,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 6:
				createObstacleInLane(0,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createBonusInLane(2,20,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 7:
				createObstacleInLane(1,20,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(1,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createBonusInLane(1,-20,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 8:
				createObstacleInLane(0,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(1,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createBonusInLane(1,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 9:
				createObstacleInLane(2,0f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createBonusInLane(2,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(2,-40f,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			case 10:
				createObstacleInLane(2,-20f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createObstacleInLane(1,0f,mirrorHorizontalCheck,mirrorVerticalCheck);
				createBonusInLane(2,0,mirrorHorizontalCheck,mirrorVerticalCheck);
				createBonusInLane(2,20f,mirrorHorizontalCheck,mirrorVerticalCheck);
			break;
			default:
			break;
		}
		
	}
	
	void createObstacleInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if(reversedHorizontal)
		{
			// Mirroring swaps lanes 0 and 2 and leaves lane 1 in place.
			lane = 2 - lane;
		}
		
		int reversedVerticalInt = 1;
		
		if(reversedVertical)
		{
			reversedVerticalInt = -1;
		}
		
		// Lanes sit at x -3.5, 0 and 3.5, and z is 300 ahead of the target plus an offset that
		// flips sign under vertical mirroring; e.g. lane 2, offset -20, mirrored gives x 3.5, y
		// 0.6, z target+320.
		GameObject _ObstacleClone = Instantiate(_ObstaclePrefab,new Vector3(3.5f * (lane - 1),0, _TargetGameObject.transform.position.z) + new Vector3(0,0.6f,300 + (offset * reversedVerticalInt)),Quaternion.identity) as GameObject;
		
		_ObstacleClone.renderer.sharedMaterial = _SharedMaterial;
		
		// A slot that still holds an earlier spawn is destroyed before reuse, so no more than 30
		// spawns from this manager exist at once.
		if(_ObstacleArray[miIndex] != null)
		{
			Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = _ObstacleClone;
		
		miIndex++;
		miIndex%= 30;
	}
	
	void createBonusInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if(reversedHorizontal)
		{
			lane = 2 - lane;
		}
		
		int reversedVerticalInt = 1;
		
		if(reversedVertical)
		{
			reversedVerticalInt = -1;
		}
		GameObject _BonusClone = Instantiate(_BousPrefab,new Vector3(3.5f * (lane - 1),0, _TargetGameObject.transform.position.z) + new Vector3(0,0.6f,300 + (offset * reversedVerticalInt)),Quaternion.identity) as GameObject;
		
		_BonusClone.renderer.sharedMaterial = _SharedMaterial;
		
		// Bonuses share the obstacle ring and count toward the same 30 slots.
		if(_ObstacleArray[miIndex] != null)
		{
			Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = _BonusClone;
		
		miIndex++;
		miIndex%= 30;
	}
	
	public void ValuesFromBeats(float [] volumeArray)
	{
		float mfCurrentVolumeLevel = 0f;
		
		// Sums every band into one level; some SpectrumAnalyzer entries subtract offsets, so bands
		// can be negative.
		for(int i =0; i < volumeArray.Length; i++)
		{
			mfCurrentVolumeLevel+= volumeArray[i];
		}
		
		if(mfMeanVolumeLevel > 0)
		{
			float mfTempValue = Mathf.Abs(mfMeanVolumeLevel - mfCurrentVolumeLevel);
			// E.g. a mean diff of 0.05 gives 0.5 ≤ 1.2, so the wait is 2 - 0.5 = 1.5 s; 0.3 fails
			// the first test, but 0.6 ≤ 1.2 gives 1.4 s; above 0.6, or at 0, the previous wait
			// stays.
			mfMeanVolumeDiff = (mfMeanVolumeDiff + mfTempValue) / 2f;
			if(mfMeanVolumeDiff > 0 && mfMeanVolumeDiff * 10 <= 1.2f)
			{
				mfRequiredCount = (2 - mfMeanVolumeDiff * 10);
			}
			else if(mfMeanVolumeDiff > 0 && mfMeanVolumeDiff * 2 <= 1.2f)
			{
				mfRequiredCount = (2 - mfMeanVolumeDiff * 2);
			}
			if(_CameraScr != null)
			{
				// The target speed is mfRequiredSpeed multiplied by the current wait, so it rises
				// and falls in proportion to it.
				_CameraScr.mfTargetSpeed = mfRequiredCount * _CameraScr.mfRequiredSpeed;
			}
		}
		// Blended only after the comparison, so the next call measures change against this mean;
		// the first call only seeds it.
		mfMeanVolumeLevel = (mfCurrentVolumeLevel + mfMeanVolumeLevel) / 2f;
	}
}
