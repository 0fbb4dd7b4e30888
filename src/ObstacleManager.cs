/*
 * Spawns obstacles ahead of _TargetGameObject on a timer tied to the music, starting after
 * Equalizer clears mbWaitingForStartSignal. Each spawn goes into a 30-slot ring that destroys the
 * entry it replaces. After the ring has wrapped, each pattern also deactivates stored objects that
 * are already behind the target. On a first run, tracked by the TUTORIAL preference, the first
 * obstacle is watched. When it comes within 25 units of the car, tutorial text appears and the
 * camera stops. ValuesFromBeats sets the wait between patterns and the camera's target speed from
 * changes in the summed volume.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour {

	public GameObject _TargetGameObject;
	public GameObject _ObstaclePrefab;
	public GameObject _BousPrefab;
	public GameObject _ShieldPrefab;
	public GameObject _car;
	public GameObject _txtPrefab;
	
	public Material _SharedMaterial;
	
	public CameraScr _CameraScr;
	
	/// <summary>
	/// When set, no objects are spawned, but the timer keeps running.
	/// </summary>
	public bool _Debug = false;
	
	int miIndex = 0;
	
	GameObject mTutorialObstacle;
	GameObject[] _ObstacleArray = new GameObject[30];
	/// <summary>
	/// Set once miIndex first wraps, meaning every slot has held a spawn; the cleanup loop in
	/// CreateObstacle reads slots only after that.
	/// </summary>
	bool arrayFilled = false;
	bool mbWaitComplete = true;
	
	public bool mbWaitingForStartSignal = true;
	
	float mfCount = 0;
	float mfMeanVolumeLevel = 0;
	float mfMeanVolumeDiff;
	/// <summary>
	/// Wait before the first spawn, unless ValuesFromBeats has already replaced it.
	/// </summary>
	float mfRequiredCount = 9f;
	
	int miDifficulty = 0;
	bool mb_IsTutorial = false;
	
	// Use this for initialization
	void Start () {
		
		// A missing TUTORIAL key reads as 0, so only the first run is a tutorial, and the key is
		// written at once.
		if(PlayerPrefs.GetInt("TUTORIAL") == 0)
		{
			mb_IsTutorial = true;
			PlayerPrefs.SetInt("TUTORIAL", 1);
		}
		miDifficulty = PlayerPrefs.GetInt("Difficulty");
		
		// Overrides the field's initial true, so the first spawn comes a full mfRequiredCount
		// after the start signal rather than immediately.
		mbWaitComplete = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(mTutorialObstacle != null)
		{
			// Fires once: clearing mTutorialObstacle ends the check, and the hint is placed 30
			// units ahead of the car; this runs even before the start signal.
			if(mTutorialObstacle.transform.position.z - _car.transform.position.z < 25)
			{
				mTutorialObstacle = null;
				GameObject temp = Instantiate(_txtPrefab) as GameObject;
				temp.GetComponent<FadeOutCs>().isTutorial  = true;
				temp.transform.position = new Vector3(_car.transform.position.x, _car.transform.position.y, _car.transform.position.z + 30f);
				temp.GetComponent<TextMesh>().text = "Avoid Obstacles";
				_CameraScr.StopCameraMove();
			}
		}
	
		if(mbWaitingForStartSignal)
		{
			return;
		}
		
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
		if(_Debug)
		{
			return;
		}
		
		// Eleven layouts, 0 to 10, because the integer overload excludes its upper bound.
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
				createObstacleInLane(0,10f,mirrorHorizontalCheck,mirrorVerticalCheck,2);
				createObstacleInLane(2,180f,mirrorHorizontalCheck,mirrorVerticalCheck,0);
				createObstacleInLane(1,300f,mirrorHorizontalCheck,mirrorVerticalCheck,3);
				
			break;
			case 1:
				createObstacleInLane(1,0f,mirrorHorizontalCheck,mirrorVerticalCheck,0);
				createObstacleInLane(0,100f,mirrorHorizontalCheck,mirrorVerticalCheck,3);
			break;
			case 2:
				createObstacleInLane(2,0,mirrorHorizontalCheck,mirrorVerticalCheck,2);
			break;
			case 3:
				createObstacleInLane(0,10,mirrorHorizontalCheck,mirrorVerticalCheck,2);
				createObstacleInLane(2,160f,mirrorHorizontalCheck,mirrorVerticalCheck,0);
			break;
			case 4:
				createObstacleInLane(1,0,mirrorHorizontalCheck,mirrorVerticalCheck,1);
				createObstacleInLane(2,60f,mirrorHorizontalCheck,mirrorVerticalCheck,2);
			break;
			case 5:
				createObstacleInLane(1,-20,mirrorHorizontalCheck,mirrorVerticalCheck,2);
			break;
			case 6:
				createObstacleInLane(0,0,mirrorHorizontalCheck,mirrorVerticalCheck,0);
			break;
			case 7:
				createObstacleInLane(1,-20,mirrorHorizontalCheck,mirrorVerticalCheck,0);
			break;
			case 8:
				createObstacleInLane(0,0,mirrorHorizontalCheck,mirrorVerticalCheck,0);
			break;
			case 9:
				createObstacleInLane(2,-20,mirrorHorizontalCheck,mirrorVerticalCheck,0);
			break;
			case 10:
				createObstacleInLane(2,-20,mirrorHorizontalCheck,mirrorVerticalCheck,0);
			break;
			default:
			break;
		}
		
		// Once every slot is filled, hides stored objects whose z is behind the target; before
		// that, the loop skips the slots.
		for(int i = 0; i < _ObstacleArray.Length; i++)
		{
			if(arrayFilled)
			{
				float mfZPos = _ObstacleArray[i].transform.position.z;
				if(mfZPos < _TargetGameObject.transform.position.z && _ObstacleArray[i].activeSelf)
				{
					_ObstacleArray[i].SetActive(false);
				}
			}
			
		}
	}
	
	void createObstacleInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical, int pDifficulty)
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
		
		// z is 300 ahead of the target plus an offset negated under vertical mirroring, so case
		// 0's offset 300 lands either at +600 or level with the target's z.
		GameObject _ObstacleClone = Instantiate(_ObstaclePrefab,new Vector3(3.5f * (lane - 1),0, _TargetGameObject.transform.position.z) + new Vector3(0,0.6f,300 + (offset * reversedVerticalInt)),Quaternion.identity) as GameObject;
		
		_ObstacleClone.renderer.sharedMaterial = _SharedMaterial;
		// Only the first obstacle spawned in a tutorial run is tracked.
		if(mb_IsTutorial)
		{
			mTutorialObstacle = _ObstacleClone;
			mb_IsTutorial = false;
		}
		if(_ObstacleArray[miIndex] != null)
		{
			Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = _ObstacleClone;
		
		miIndex++;
		// The wrap is recorded before the modulo, while miIndex is exactly 30.
		if(miIndex >= 30 && !arrayFilled)
		{
			arrayFilled = true;
		}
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
		
		if(_ObstacleArray[miIndex] != null)
		{
			Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = _BonusClone;
		
		miIndex++;
		if(miIndex >= 30 && !arrayFilled)
		{
			arrayFilled = true;
		}
		miIndex%= 30;
	}
	
	void createShieldInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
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
		GameObject _ShieldClone = Instantiate(_ShieldPrefab,new Vector3(3.5f * (lane - 1),0, _TargetGameObject.transform.position.z) + new Vector3(0,0.6f,300 + (offset * reversedVerticalInt)),Quaternion.identity) as GameObject;
		
		_ShieldClone.renderer.sharedMaterial = _SharedMaterial;
		
		if(_ObstacleArray[miIndex] != null)
		{
			Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = _ShieldClone;
		
		miIndex++;
		miIndex%= 30;
	}
	
	public void ValuesFromBeats(float [] volumeArray)
	{
		float mfCurrentVolumeLevel = 0f;
		
		for(int i =0; i < volumeArray.Length; i++)
		{
			mfCurrentVolumeLevel+= volumeArray[i];
		}
		
		if(mfMeanVolumeLevel > 0)
		{
			float mfTempValue = Mathf.Abs(mfMeanVolumeLevel - mfCurrentVolumeLevel);
			mfMeanVolumeDiff = (mfMeanVolumeDiff + mfTempValue) / 2f;
			// E.g. a diff of 0.1 gives 1.0 ≤ 1.2, so the wait is 1.0 s; 0.5 passes the second test
			// with 1.0 and also gives 1.0 s; a diff above 0.6, or exactly 0, resets the wait to 1
			// s, so after the first comparison the wait stays between 0.8 and just under 2 s.
			if(mfMeanVolumeDiff > 0 && mfMeanVolumeDiff * 10 <= 1.2f)
			{
				mfRequiredCount = (2 - mfMeanVolumeDiff * 10);
			}
			else if(mfMeanVolumeDiff > 0 && mfMeanVolumeDiff * 2 <= 1.2f)
			{
				mfRequiredCount = (2 - mfMeanVolumeDiff * 2);
			}
			else
			{
				mfRequiredCount = 1f;
			}
			if(_CameraScr != null)
			{
				_CameraScr.mfTargetSpeed = mfRequiredCount * _CameraScr.mfRequiredSpeed;
			}
		}
		// The first call only seeds the mean, because the comparison above needs a positive
		// previous mean.
		mfMeanVolumeLevel = (mfCurrentVolumeLevel + mfMeanVolumeLevel) / 2f;
	}
}
