using UnityEngine;

public class SoundEffects : MonoBehaviour {
	
	public AudioClip[] _AudioClipArray;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void playAudioClip(int clipNumber) {
		audio.PlayOneShot(_AudioClipArray[clipNumber]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
