using UnityEngine;

public class PathManager : MonoBehaviour {
	
	// Please add more items to these arrays and script will automatically handle that
	public GameObject[] _PathPrefabArray;
	public Material _SharedMaterial;
	
	GameObject[] _PathArray;
	public Transform _TargetGameObject;
	public float _PathObjectSize = 434;
	public int _AllowedTrackSections = 3;
	int miTargetPositionIndex;
	public bool _Debug;
	public int debugRoadType = 1;
	
	// Use this for initialization
	void Start () {
		
		_PathArray = new GameObject[_AllowedTrackSections];
		Vector3 pos = new Vector3(0, 0,0);
		// Instantiate the track sections and keep them in array or you can leave it as is.
		for(int x = 0; x < _AllowedTrackSections; x++)
		{
			int id = Random.Range(0, _PathPrefabArray.Length);
			if(_Debug)
			{
				id = debugRoadType;
			}
			
			_PathArray[x] = Instantiate(_PathPrefabArray[id], pos, _PathPrefabArray[id].transform.rotation) as GameObject;
			
			MaterialBatching mat = _PathArray[x].GetComponent<MaterialBatching>();
			if(mat != null)
			{
				mat._SharedMaterial = _SharedMaterial;
			}
			pos +=  new Vector3(0, 0, _PathObjectSize);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// if the player reach the end of the track section (first one of the array), Delete it 
		// and instantiate a random track section.
		
		int tPosition = (int)(_TargetGameObject.transform.position.z / _PathObjectSize);
		
		if(tPosition != miTargetPositionIndex)
		{
			int id = Random.Range(0, _PathPrefabArray.Length);
			if(_Debug)
			{
				id = debugRoadType;
			}
			miTargetPositionIndex = tPosition;
		
			int rs = miTargetPositionIndex % _AllowedTrackSections;
			Destroy(_PathArray[(rs + _AllowedTrackSections - 1) %_AllowedTrackSections]);
			
			GameObject go = Instantiate(_PathPrefabArray[id], new Vector3(0,0,_PathObjectSize) * (miTargetPositionIndex + _AllowedTrackSections - 1), _PathPrefabArray[id].transform.rotation) as GameObject;
			MaterialBatching mat = go.GetComponent<MaterialBatching>();
			if(mat != null)
			{
				mat._SharedMaterial = _SharedMaterial;
			}
			_PathArray[(rs + _AllowedTrackSections - 1) %_AllowedTrackSections] = go;
		}
		
	}
}
