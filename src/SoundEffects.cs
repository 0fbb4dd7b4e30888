using UnityEngine;

public class SoundEffects : MonoBehaviour {
	
	public AudioClip[] _AudioClipArray;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void playAudioClip(int clipNumber) {
		AudioClip choosenOne = _AudioClipArray[clipNumber];
		
		audio.PlayOneShot(choosenOne);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
