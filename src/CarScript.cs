using UnityEngine;

public class CarScript : MonoBehaviour
{
	
	public float _TargetRotationZ;
	public AudioBar _AudioBar;
	// This is the camera that will shake when collision occur
	public Camera _ShakeCamera;
	// This is score Manager. The car will inturn call its script mehtod in ScoreManger to give plus point
	public ScoreManager _ScoreManager;
	public ScreenManager _ScreenManager;
	public Animation _Animation;
	// indicate if it is invisible or not
	public bool Invisible;
	// the array holds all car. two type of cars are there so far.
	public GameObject[] _CarPrefabs;
	
	
	bool wasPlaying;
	int miDifficulty;
	GameObject _carObject;
	public GameObject mgameobjAudiobar;
	float _CurrentRotationZ;
	Vector3 mvRotation = new Vector3(0, 0, 0);
	Vector3 mvOffset = new Vector3(0, 0, 0);
	float mfHealth = 100;
	float mCountDist = 100;
	float mCount;
	// Use this for initialization
	void Start ()
	{
		
		mvRotation = gameObject.transform.eulerAngles;
		miDifficulty = PlayerPrefs.GetInt("Difficulty");
		int iID = 0;
		// save the player type car
		if(PlayerPrefs.HasKey("CarSelected"))
		{
			iID = PlayerPrefs.GetInt("CarSelected");
		}
		else
		{
			PlayerPrefs.SetInt("CarSelected",0);
		}
		createCarOfType(iID);
		_AudioBar._Completion = 1;
		mgameobjAudiobar.renderer.material.SetColor("_TintColor", Color.green);
	}
	
	private void createCarOfType(int pType)
	{
		if(pType == 0) // for newly created type
		{
			
			_carObject = Instantiate(_CarPrefabs[pType], new Vector3(0,0,0), _CarPrefabs[pType].transform.rotation) as GameObject;
			_carObject.transform.parent = transform;
			_Animation = _carObject.GetComponent<Animation>();
			
			//play opening animation, then hover after 7 seconds
			_Animation.Play("Open");
			CDelayTime delayAction = gameObject.AddComponent<CDelayTime>();
			delayAction.actionWithDuration(7.0f);	
			delayAction._frameRateDependant = true;
			CCallFuncWithObj endCallbackAction = gameObject.AddComponent<CCallFuncWithObj>();
			endCallbackAction.actionWithCallBack(PlayHover, _carObject);
			CSequence sequenceAction = gameObject.AddComponent<CSequence>();
			sequenceAction.actionWithActions(new CAction[]{delayAction, endCallbackAction});	
			
			sequenceAction.runAction();
		}
		else
		{
			_carObject = Instantiate(_CarPrefabs[pType], new Vector3(0,0,0), _CarPrefabs[pType].transform.rotation) as GameObject;
			_carObject.transform.parent = transform;
			
			mvOffset = new Vector3(0, -0f, -0.7f);
			_Animation = _carObject.GetComponent<Animation>();
			
			//play opening animation after delay
			CDelayTime delayAction = gameObject.AddComponent<CDelayTime>();
			delayAction.actionWithDuration(0.1f);
			delayAction._frameRateDependant = true;
			CCallFuncWithObj endCallbackAction = gameObject.AddComponent<CCallFuncWithObj>();
			endCallbackAction.actionWithCallBack(PlayOpenAnimation, _carObject);
			CSequence sequenceAction = gameObject.AddComponent<CSequence>();
			sequenceAction.actionWithActions(new CAction[]{delayAction, endCallbackAction});	

			sequenceAction.runAction();
		}
	}
	
	private void PlayOpenAnimation(GameObject car)
	{
		_Animation.Play("Open");
		//play hover animation after 11 seconds
		CDelayTime delayAction = gameObject.AddComponent<CDelayTime>();
		delayAction.actionWithDuration(11.0f);
		delayAction._frameRateDependant = true;
		CCallFuncWithObj endCallbackAction = gameObject.AddComponent<CCallFuncWithObj>();
		endCallbackAction.actionWithCallBack(PlayHover, car);
		CSequence sequenceAction = gameObject.AddComponent<CSequence>();
		sequenceAction.actionWithActions(new CAction[]{delayAction, endCallbackAction});	
		sequenceAction.runAction();
	}
	
	
	private void PlayHover(GameObject car)
	{
		_Animation.Play("Hover");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// This the process of tilting the car.
		if(_TargetRotationZ != _CurrentRotationZ)
		{
			_CurrentRotationZ += (_TargetRotationZ - _CurrentRotationZ) * 0.1f;
			mvRotation.z = _CurrentRotationZ;
			
			gameObject.transform.eulerAngles = mvRotation;
		}
	}
	void OnTriggerEnter(Collider pCollider)
	{
		
		// Hit the road block, and health is taken away
		if((_ShakeCamera != null) && (pCollider.gameObject.tag == "obstacle"))
		{
			if(!Invisible)
			{
				//call this script which shake the camera 
				_ShakeCamera.GetComponent<CameraScr>().DoShake();
		
				if(_ScoreManager != null)
				{
					pCollider.enabled = false;
					
					int iChange = 200 * (miDifficulty+1);
					_ScoreManager.addScore(-iChange);
				
					Camera.main.GetComponent<SoundEffects>().playAudioClip(0);
							
					// reset motion blur
					MotionBlur blur = Camera.main.GetComponent<MotionBlur>();
					if(blur != null)
					{
						blur.blurAmount = 0;
					}

				}		
				mfHealth -= 10;
				if(mfHealth <= 0)
				{
					mfHealth = 0;
					_ScreenManager.LoadScreen("CompletePopUpItemManager");
					Time.timeScale = 0;
				}
				if(mfHealth < 20)
				{
					print("Health is getting Down");
					mgameobjAudiobar.renderer.material.SetColor("_TintColor", Color.red);
				}
				_AudioBar._Completion = mfHealth / 100;
			}
		}
		else if((_ShakeCamera != null) && (pCollider.gameObject.tag == "bonus"))
		{
			// touch the bonus object. It hides the bonus and increases motion blur amount so that
			// car can travel in higher speed.
			pCollider.gameObject.renderer.enabled = false;
			if(_ScoreManager != null)
			{
				pCollider.enabled = false;
				
				int iChange = 50 * (miDifficulty+1);
				_ScoreManager.addScore(iChange);
					
				// increase motion blur
				MotionBlur blur = Camera.main.GetComponent<MotionBlur>();
				if(blur != null)
				{
					if(blur.blurAmount < 0.8f)
					{
						blur.blurAmount += 0.1f;
					}
				}
			}
		}
	}

	public void onPause(bool pPause)
	{
		if(_Animation == null){return;}
		
		if(pPause == true)
		{
			//pause all animation states
			foreach(AnimationState a in _Animation)
			{
				a.speed = 0;
			}
		}
		else
		{
			// resume from the last state
			foreach(AnimationState a in _Animation)
			{
				
				a.speed = 1;
			}
		}
	}
	
	void LateUpdate()
	{
		if (!_Animation.isPlaying && !wasPlaying) return;
		
		_carObject.transform.localPosition = mvOffset;
					
		wasPlaying = _Animation.isPlaying;
	}
	
	public void MovedFrontBy( float tValue)
	{
		if(Time.timeScale > 0)
		{
			mCount += tValue;
			if(mCount >= mCountDist)
			{
				mCount = 0;
				_ScoreManager.addScore(1);
			}
		}
	}
	
}
