/*
 * Plays a one-shot sparkle on this object at startup, then destroys it. Start builds a helper
 * object holding action components. A sequence runs a first parallel group (scale, spin, colour
 * change), then a second (spin and colour), then a callback that destroys the sparkle. All actions
 * live on the helper, so StopAllActions ends them by destroying it.
 */
using UnityEngine;

public class Sparkle : MonoBehaviour {
	GameObject mAnimationObj;
	void Start () {
		if (mAnimationObj != null) {
			StopAllActions();
		}

        mAnimationObj = new GameObject();
        mAnimationObj.name = "SparkleAnimation";

        CScaleTo lScaleTo = mAnimationObj.AddComponent<CScaleTo>();
        lScaleTo.actionWith(this.gameObject, new Vector2(1, 1), 1f);

        CRotateFromTo lRotateTo = mAnimationObj.AddComponent<CRotateFromTo>();
        lRotateTo.actionWith(this.gameObject, Vector3.zero, new Vector3(0, 0, 360), 1f);

        CChangeColorMat lChangeColorTo = mAnimationObj.AddComponent<CChangeColorMat>();
        // Targets the material of this object's renderer, so a renderer must be present.
        lChangeColorTo.actionWith(this.gameObject.renderer.material, Color.white, 1f);
        
        CSpawnAction lSpawnAction = mAnimationObj.AddComponent<CSpawnAction>();
        lSpawnAction.actionWithActions(new CAction[]{lScaleTo, lRotateTo, lChangeColorTo});

        // The variables now point to new components, so the first group keeps its own rotate and
        // colour actions.
        lRotateTo = mAnimationObj.AddComponent<CRotateFromTo>();
        lRotateTo.actionWith(this.gameObject, Vector3.zero, new Vector3(0, 0, 360), 1f);

        lChangeColorTo = mAnimationObj.AddComponent<CChangeColorMat>();
        lChangeColorTo.actionWith(this.gameObject.renderer.material, Color.white, 1f);

        CSpawnAction lSpawnAction2 = mAnimationObj.AddComponent<CSpawnAction>();
        lSpawnAction2.actionWithActions(new CAction[] { lRotateTo, lChangeColorTo });

        CCallFunc lCallFunc = mAnimationObj.AddComponent<CCallFunc>();
        lCallFunc.actionWithCallBack(this.onAnimationCompleted);

        CSequence lSequence = mAnimationObj.AddComponent<CSequence>();
        lSequence.actionWithActions(new CAction[] { lSpawnAction,lSpawnAction2,lCallFunc});
        // Only the sequence is started; it drives the spawn groups and the callback in the order
        // listed.
        lSequence.runAction();
	
	}
    
    void StopAllActions() {
        if (mAnimationObj != null) {
            GameObject.Destroy(mAnimationObj);
            mAnimationObj = null;
        }
    }
    
    void onAnimationCompleted() {
        GameObject.Destroy(this.gameObject);
    }
}
