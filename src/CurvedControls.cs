/*
 * Pushes one shared Offset into the "_QOffset" vector of each listed material and renderer
 * material. It also places each object in Objs at Offset times mfScale plus DefaultOffset.
 * ExecuteInEditMode lets this run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CurvedControls : MonoBehaviour
{
    public Material[] Mats;
	public GameObject[] Objs;
	public GameObject[] MatObj;
	public float zValue;
    public bool debugMode;
	
	Vector3 vPosition = new Vector3(0,0,0);
    public Vector2 Offset = Vector2.zero;
    public Vector2 DefaultOffset = Vector2.zero;
	public float mfScale = 0.5f;
	// Use this for initialization
	void Start () {
	   Offset = Vector2.zero;
	}
	
	void Awake () {
	   // Start and Awake both reset Offset to zero, so any inspector value is overwritten at
	   // startup.
	   Offset = Vector2.zero;
		foreach (var m in Mats)
        {
            m.SetVector("_QOffset", Offset);
        }
		foreach(var m in MatObj)
		{
			m.renderer.material.SetVector("_QOffset", Offset);
		}
		
		foreach(var m in Objs)
		{
			vPosition.x = Offset.x * mfScale + DefaultOffset.x;
			vPosition.y = Offset.y * mfScale + DefaultOffset.y;
			m.transform.position = vPosition;
	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
        // Offset is re-applied every frame unless debugMode is on. For example, Offset (2,-1),
        // mfScale 0.5 and DefaultOffset (0,3) put objects at (1, 2.5, 0); z is never assigned and
        // stays 0.
        if (!debugMode)
        {
            foreach (var m in Mats)
            {
                m.SetVector("_QOffset", Offset);
            }
			foreach( var m in MatObj)
			{
				m.renderer.material.SetVector("_QOffset", Offset);
			}
			foreach(var m in Objs)
			{
				vPosition.x = Offset.x * mfScale + DefaultOffset.x;
				vPosition.y = Offset.y * mfScale+ DefaultOffset.y;
				m.transform.position = vPosition;
			}
        }
	}
}
