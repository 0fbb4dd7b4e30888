/*
 * Turns mouse input into selection and spinning of a tray of objects. A press raycasts from
 * _ReleativeCam to find a tray item and shows its selected texture; releasing over the same item
 * passes its name to CallBack. While the button is held, horizontal drag turns the tray about Y.
 * After release, the leftover spin decays, then the tray animates to the nearest multiple of
 * _RotationAngle. That animation is a CRotateFromTo followed by a CCallFunc inside a CSequence,
 * all on a temporary object that stopAllActions destroys to cancel it.
 */
using UnityEngine;

public class TrayMenu : MonoBehaviour {
	
	public delegate void objectSelectedCallBack(string pString);
	
	public objectSelectedCallBack CallBack;
	
	//mouse variables
	private bool mouseActive = false;
	
	public GameObject[] _TrayItemArray;
	public Camera _ReleativeCam;
	public float _Sensitivity = 1.0f;
	public Vector3 motionAxis = new Vector3(1.0f, 0.0f, 0.0f);
	
	public bool mbRotateEnabled = true;
	
	private Vector3 mvecMousePreviousPosition 	= Vector3.zero;
	private Vector3 mvecMouseCurrentPosition 	= Vector3.zero;
	private Vector3 mrotCurrentInitialRotation 	= Vector3.zero;
	private Vector3 mrotAddedRotation 			= Vector3.zero;
	private Vector3 mThrowDirection				= Vector3.zero;
	private Vector3 restRotation				= new Vector3(0.0f, 0.0f, 0.0f);
	public float rotationSpeed					= 0.1f;
	
	private GameObject mAnimationObject;
	public float _RotationAngle 	= 72.0f;
	
	private bool mbCanRotate 		= true;
	
	private GameObject mCurSelectedItem;
	
	private bool mbWaitingForCompleteStop = true;
	
	public bool _ButtonActionEnabled = true;
	
	public float _RayCastDepth = 6.0f;
	
	private RaycastHit mRaycastHit;
	
	/// <summary>
	/// On first launch, seeds HighScoreTrack_1 through HighScoreTrack_9 with "No Score" and their
	/// values with 0.
	/// </summary>
	private void Awake()
	{
		mThrowDirection = Vector3.zero;
		
		if(!PlayerPrefs.HasKey("FinishedFirstLaunch"))
		{
			PlayerPrefs.SetInt("FinishedFirstLaunch", 1);
			for(int i = 1; i < 10; i++)
			{
				PlayerPrefs.SetString("HighScoreTrack_" + i, "No Score");
				PlayerPrefs.SetInt("HighScoreValue_" + i, 0);
			}
		}
	}
	
	/// <summary>
	/// Ends a drag left open while disabled, so a release missed during that time cannot keep
	/// rotating the tray.
	/// </summary>
	void OnEnable()
	{
		if(mouseActive)
		{
			mouseActive = false;
			mvecMouseCurrentPosition = Input.mousePosition;
		}	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Set on each press so that exactly one settle pass runs once the tray is at rest
			// again.
			mbWaitingForCompleteStop = true;
			
			// Cancels any running settle animation so the drag takes over the rotation.
			stopAllActions();
			
			GameObject l_pselObject = IsObjectSelected(_ReleativeCam.ScreenToWorldPoint(Input.mousePosition));
			
			if( l_pselObject != null )
			{
				mCurSelectedItem = l_pselObject;
				
				ChangeTexture l_ptexCuritem = mCurSelectedItem.GetComponent<ChangeTexture>();
				
				if( l_ptexCuritem!= null && _ButtonActionEnabled )
				{
					l_ptexCuritem.setSelected(true);
				}
			}
			
			// Records the drag baseline; drag rotation is then applied as an offset from the
			// angles at press time.
			if(mbRotateEnabled && !mouseActive) 
			{
				mvecMouseCurrentPosition = Input.mousePosition;
				mvecMousePreviousPosition = mvecMouseCurrentPosition;
				mrotCurrentInitialRotation = gameObject.transform.localEulerAngles;
				mrotAddedRotation = Vector3.zero;
				mThrowDirection = Vector3.zero;
				mouseActive = true;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			GameObject l_pselObject = IsObjectSelected(_ReleativeCam.ScreenToWorldPoint(Input.mousePosition));
			
			// CallBack fires only when press and release hit the same tray item; releasing
			// elsewhere just clears the highlight.
			if( l_pselObject == mCurSelectedItem && l_pselObject != null )
			{
				ChangeTexture l_ptexCuritem = mCurSelectedItem.GetComponent<ChangeTexture>();
				if( l_ptexCuritem!= null && _ButtonActionEnabled )
				{
					l_ptexCuritem.setSelected(false);
				}
				
				if( CallBack != null )
				{
					CallBack( mCurSelectedItem.name );
				}
				
				mCurSelectedItem = null;
			}
			else if( mCurSelectedItem != null )
			{
				ChangeTexture l_ptexCuritem = mCurSelectedItem.GetComponent<ChangeTexture>();
				
				if( l_ptexCuritem!= null && _ButtonActionEnabled )
				{
					l_ptexCuritem.setSelected(false);
				}
				
				mCurSelectedItem = null;
			}
			
			if(mouseActive) 
			{
				mouseActive = false;
				mvecMouseCurrentPosition = Input.mousePosition;
			}
		}
		
		if(mouseActive) 
		{
			mvecMouseCurrentPosition = Input.mousePosition;
			
			// The per-frame mouse delta becomes the spin kept for after release. Its x is scaled
			// by 0.2 and rotationSpeed and moved, negated, into y: a delta of 10 pixels with speed
			// 0.1 gives y -0.2 degrees per frame. A zero delta keeps the previous spin.
			mThrowDirection = mvecMouseCurrentPosition - mvecMousePreviousPosition;
			
			if( Vector3.Magnitude(mThrowDirection) > 0.0f )
			{
				restRotation = mThrowDirection * 0.2f;
				restRotation *=  rotationSpeed;
				float l_iz = restRotation.x ;
				restRotation.x = 0.0f;
				restRotation.y = -1.0f * l_iz ;
			}
			
			// Each pixel of horizontal drag turns the tray 0.3 degrees the opposite way (scaled by
			// motionAxis.x).
			float d = mThrowDirection.x * motionAxis.x * 0.3f ;
			
			mrotAddedRotation.y -= d;
			
			gameObject.transform.localEulerAngles = mrotCurrentInitialRotation + mrotAddedRotation;
			
			mThrowDirection *= _Sensitivity;
			
			mvecMousePreviousPosition = mvecMouseCurrentPosition;
		}
		else if(restRotation.magnitude >= 0.3f)
		{
			restRotation -= restRotation * Time.deltaTime;
			gameObject.transform.Rotate(restRotation);
		}
		else if(mbWaitingForCompleteStop)
		{
			restRotation = Vector3.zero;
			mbWaitingForCompleteStop = false;
			mbCanRotate = true;
			
			settleToNearestAngle();
		}
	}
	
	private void settleToNearestAngle()
	{
		// Angles are truncated to ints. With step 72 and y 100, the remainder is 28 and the
		// multiple is 1; since 28 < 36, the target is 72 and the duration is 28/20 = 1.4 s. With y
		// 130, the remainder 58 gives target 144 and duration (58-36)/20 = 1.1 s.
		int l_Angle = (int)gameObject.transform.localEulerAngles.y;
		int l_iRemainder = l_Angle % (int)_RotationAngle;
		int l_iMultip = (int)(l_Angle/ _RotationAngle);
		float l_finalDur = 1.0f;
		int l_finalAngle = 0;
		
		if(l_iRemainder < (int)(_RotationAngle/2.0f))
		{
			l_finalDur = l_iRemainder/20.0f;
			l_finalAngle = (int) (l_iMultip * _RotationAngle);
		}
		else
		{
			l_finalDur = (l_iRemainder - (_RotationAngle/2.0f)) /20.0f;
			l_finalAngle = (int)((l_iMultip + 1) * _RotationAngle);
		}
		
		// An exact multiple would give a zero duration, so 0.1 s is used instead.
		if( l_finalDur == 0.0f )
		{
			l_finalDur = 0.1f;
		}
		
		//rotate the tray gameobject
		if(mbCanRotate)
		{
			// Stays false until afterRotateAnimation runs at the end of the sequence.
			mbCanRotate = false;
			
			stopAllActions();
			 mAnimationObject = new GameObject();
			mAnimationObject.name = "TrayAnimation";
			CRotateFromTo l_cActionRotation = mAnimationObject.AddComponent<CRotateFromTo>();
			l_cActionRotation.actionWith( gameObject, gameObject.transform.localEulerAngles , new Vector3(0.0f, l_finalAngle, 0.0f), l_finalDur);
			CCallFunc l_cCallFunc = mAnimationObject.AddComponent<CCallFunc>();
			l_cCallFunc.actionWithCallBack(new CCallFunc.CallBack(afterRotateAnimation)); 
			CSequence l_PCSequence = mAnimationObject.AddComponent<CSequence>();
			l_PCSequence.actionWithActions(new CAction[] {l_cActionRotation,l_cCallFunc});
			l_PCSequence.runAction();
		}
	}
	
	/// <summary>
	/// Jumps one step at once and sets the waiting flag, so Update then runs a settle pass.
	/// </summary>
	public void rotateLeft()
	{
		mbWaitingForCompleteStop = true;
		Vector3 newRotation = transform.localEulerAngles;
		newRotation.y -= _RotationAngle;
		transform.localEulerAngles = newRotation;
	}
	
	public void rotateRight()
	{
		mbWaitingForCompleteStop = true;
		Vector3 newRotation = transform.localEulerAngles;
		newRotation.y += _RotationAngle;
		transform.localEulerAngles = newRotation;
	}
	
	private void stopAllActions()
	{
		if( mAnimationObject != null )
		{
			Destroy( mAnimationObject);
			mAnimationObject = null;
		}
	}
	
	private void afterRotateAnimation()
	{
		stopAllActions();
		mbCanRotate = true;
	}
	
	/// <summary>
	/// Casts a ray from _ReleativeCam through the mouse position, up to _RayCastDepth. It returns
	/// the hit object only if it is one of _TrayItemArray; other colliders or no hit give null.
	/// </summary>
	private GameObject IsObjectSelected( Vector3 pos )
	{
		Ray ray = _ReleativeCam.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray, out mRaycastHit, _RayCastDepth))
		{
			Debug.Log( mRaycastHit.collider.gameObject.name );
			
			for(int i = 0; i < _TrayItemArray.Length; i++)
			{
				if( mRaycastHit.collider.gameObject == _TrayItemArray[i] )
				{
					return _TrayItemArray[i];
				}
			}
		}
		
		return null;
	}
}
