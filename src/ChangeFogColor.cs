/*
 * Cycles the scene's fog color, the road material color and, if one is set, a light's color
 * through an endless chain of random colors. startWithRandomColor picks a target and a unit
 * direction from the current start. Update advances a completion value each frame, and
 * performAction hands it to setCompletion, which writes the blended color. On reaching 1 the
 * finished target becomes the next start, so fades join without jumps.
 */
using UnityEngine;

public class ChangeFogColor : MonoBehaviour
{
	public float mfDistanceMagnitude;
	public float mfMagnitudeDisplacement;
	public float mfRate;
	public Vector4 _StartColor = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
	public Vector4 _DestinationColor = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
	Vector4 mvNormalized = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
	public Vector4 mvColor4d = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
	Color mColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	public float _duration = 1;
	
	public Light _Light;
	public Material _RoadMaterial;
	
	bool mbIsRunning;
	
	Vector4 tVec = new Vector4(0, 0, 0, 0);
	// Use this for initialization
	void Start () {
		// Fog starts from the transparent black in mColor, and the first fade starts from the
		// all-zero initial _DestinationColor.
		RenderSettings.fogColor = mColor;
		startWithRandomColor();
	}
	
	void startWithRandomColor()
	{
		mbIsRunning = false;
		
		_StartColor = _DestinationColor;
		
		// Alpha is set to 1, and the chosen case then pushes one or more color channels up to
		// full.
		_DestinationColor.Set(Random.value, Random.value, Random.value, 1);
		int id = Random.Range(0,4);
		switch(id)
		{
			case 0:
			{
				_DestinationColor.x =1;
				break;
			}
			case 1:
			{
				_DestinationColor.y = 1;
				break;
			}
			case 2:
			{
				_DestinationColor.z = 1;
				break;
			}
			case 3:
			{
				_DestinationColor.x = 1;
				_DestinationColor.y = 1;
				_DestinationColor.z = 1;
				break;
			}
			case 4:
			{
				_DestinationColor.y = 1;
				_DestinationColor.z = 1;
				break;
			}
			case 5:
			{
				_DestinationColor.z = 1;
				_DestinationColor.x = 1;
				break;
			}
			case 6:
			{
				_DestinationColor.x = 1;
				_DestinationColor.y = 1;
				_DestinationColor.z = 1;
				break;
			}
		}
		_duration = 1;
		
		// With _duration fixed at 1, mfRate is 1 and Update adds 0.02 per frame, so each fade
		// lasts 50 frames, however long those frames take.
		mfRate = 1.0f / _duration;
		
		mvNormalized.Set(_DestinationColor.x - _StartColor.x, _DestinationColor.y - _StartColor.y, _DestinationColor.z - _StartColor.z, _DestinationColor.w - _StartColor.w); 

		mfDistanceMagnitude = (Mathf.Sqrt (Vector4.SqrMagnitude(mvNormalized)));
	
		// A target equal to the start gives no direction to normalize, so another color is drawn
		// instead.
		if(mfDistanceMagnitude>0)
		{
			mvNormalized = Vector4.Normalize(mvNormalized);
			mfMagnitudeDisplacement = 0.0f;
			
			mvColor4d = _StartColor;
			
			mbIsRunning = true;
		}
		else
		{
			startWithRandomColor();
		}
	}
	
	void setCompletion(float completion)
	{
		mfMagnitudeDisplacement = completion;
		
		// Start plus the unit direction times the scaled distance is a straight blend: start
		// (0,0,0,1), target (1,0.5,0,1) and completion 0.5 give (0.5,0.25,0,1).
		float m_fDis = mfDistanceMagnitude * mfMagnitudeDisplacement;
		
		tVec.Set(mvNormalized.x * m_fDis, mvNormalized.y * m_fDis, mvNormalized.z * m_fDis, mvNormalized.w * m_fDis);

		tVec.Set(_StartColor.x + tVec.x,_StartColor.y + tVec.y, _StartColor.z + tVec.z, _StartColor.w + tVec.w);

		mvColor4d = tVec;
		
		mColor.r = mvColor4d.x;
		mColor.g = mvColor4d.y;
		mColor.b = mvColor4d.z;
		mColor.a = mvColor4d.w;
		
		RenderSettings.fogColor = mColor;
		_RoadMaterial.color = mColor;
		
		if(_Light != null)
		{
			_Light.color = mColor;
		}
	}
	
	void performAction()
	{
		if(mfMagnitudeDisplacement > 0 && mfMagnitudeDisplacement <1)
		{
			
			setCompletion(mfMagnitudeDisplacement);
		}
		else if(mfMagnitudeDisplacement >= 1)
		{
			setCompletion(1);
			
			onActionComplete();
		}
	}
	
	void onActionComplete()
	{
		startWithRandomColor();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mbIsRunning)
		{
			mfMagnitudeDisplacement += 0.02f * mfRate;
			
			performAction();
		}
	}
	
}
