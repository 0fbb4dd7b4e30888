/*
 * Shows a volume level as a stack of unit objects, turning on units up to an index based on where
 * the level falls between the two cutoffs. Start copies the Equalizer's shared material onto every
 * unit.
 */
using UnityEngine;

public class EqualizerBar : MonoBehaviour {

	public float _VolumeLevel;
	public GameObject[] _EqualizerUnits;
	public Vector2 _VolumeCutoffs = new Vector2(0f, 1f);
	public Equalizer _Equalizer;
	float mfVolumeWindow = 1;
	public Material _SharedMaterial;
	
	// Use this for initialization
	void Start () {
		_SharedMaterial = _Equalizer._SharedMaterial;
		
		mfVolumeWindow = _VolumeCutoffs.y - _VolumeCutoffs.x;
		
		for(int i =0; i < _EqualizerUnits.Length; i++)
		{
			_EqualizerUnits[i].renderer.sharedMaterial = _SharedMaterial;
		}
	}
	
	public void setVolumeLevel(float pVolumeLevel)
	{
		_VolumeLevel = pVolumeLevel;
		
		float tempVol = _VolumeLevel - _VolumeCutoffs.x;
		
		if(tempVol < 0)
		{
			tempVol = 0;
		}
		
		if(tempVol > mfVolumeWindow)
		{
			tempVol = mfVolumeWindow;
		}
		
		if(_EqualizerUnits.Length == 0)
		{
			return;
		}
		
		float mfNewVolumeWindow = mfVolumeWindow/_EqualizerUnits.Length;
		
		// Louder means a smaller index and fewer units on: with cutoffs 0..1 and 4 units, level
		// 0.6 gives (1-0.6)/0.25 = 1.6, truncated to 1, so units 0 and 1 show.
		int equalizerLevel = (int) ((mfVolumeWindow - tempVol)/mfNewVolumeWindow);
		
		setEqualizerLevel(equalizerLevel);
	}
	
	void setEqualizerLevel(int plevel)
	{
		for(int i =0;i < _EqualizerUnits.Length;i++)
		{
			if(i <= plevel)
			{
				_EqualizerUnits[i].SetActive(true);
			}
			else
			{
				_EqualizerUnits[i].SetActive(false);
			}
		}
	}
}
