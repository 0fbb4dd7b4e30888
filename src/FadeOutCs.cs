/*
 * Fades this object's material alpha from 1 to 0 over fadeOutTime seconds while moving it up 3
 * units per second. It then destroys the object and, for a tutorial instance, starts the main
 * camera's move.
 */
using UnityEngine;
using System.Collections;

public class FadeOutCs : MonoBehaviour {
	
	public float fadeOutTime = 3.0f; 
	public bool isTutorial = false; 
	
	private float mfMoveMentSpeed = 3.0f;
	
	void Start() 
	{
		StartCoroutine(FadeOut(1.0f, 0.0f, fadeOutTime));
	}
	
	IEnumerator FadeOut(float mfStart, float mfEnding, float mfTime) 
	{
		float speed = 1.0f / mfTime;
    	float t = 0.0f;
		
   		while (t < 1.0f) 
		{
    		float newAlpha = Mathf.Lerp(mfStart, mfEnding, t);
    		Color newColor = renderer.material.color;
			renderer.material.color = new Color(newColor.r, newColor.g, newColor.b, newAlpha);
			transform.Translate(0, mfMoveMentSpeed * Time.deltaTime, 0);
			
			yield return null;
			
			// Advanced after the yield, so the first frame draws alpha 1.
			t += Time.deltaTime * speed;
		}
   		
		Destroy(gameObject);
		
		if(isTutorial)
		{
			Camera.main.GetComponent<CameraScr>().BeginCameraMove();
		}
	}
}
