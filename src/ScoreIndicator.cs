/*
 * Animates a floating score label: its text material fades toward transparent white over 1 second
 * while the object moves 2 units up over 0.5 seconds. After both, a callback destroys the object.
 */
using UnityEngine;

public class ScoreIndicator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		CChangeColorMat fadeinAction = gameObject.AddComponent<CChangeColorMat>();
		fadeinAction.actionWith(gameObject.GetComponent<TextMesh>().renderer.material, new Color(1,1,1,0),  1);
		
		CMoveTo moveUpAction = gameObject.AddComponent<CMoveTo>();
 		moveUpAction.actionWith( gameObject, gameObject.transform.position + new Vector3(0,2,0), 0.5f);
		 
		 
		 CSpawnAction spawnAction = gameObject.AddComponent<CSpawnAction>();
		 spawnAction.actionWithActions(new CAction[]{fadeinAction, moveUpAction});
		 
		 CCallFunc endCallbackAction = gameObject.AddComponent<CCallFunc>();
		 endCallbackAction.actionWithCallBack(onActionComplete);
		 
		 // The sequence runs the combined fade and move before the callback, so the object is
		 // destroyed only after them.
		 CSequence sequenceAction = gameObject.AddComponent<CSequence>();
		 sequenceAction.actionWithActions(new CAction[]{spawnAction, endCallbackAction});
		 sequenceAction.runAction();
	}
	
	private void onActionComplete()
	{
		Destroy(gameObject);
	}

}
