/*
 * Plays clips by index: PlaySound uses this object's source, and PlayDynamic uses a second source
 * with varied pitch.
 */
using UnityEngine;

public class SoundMaster : MonoBehaviour {
	public AudioClip[] sounds;
	public GameObject dynamicSound;

	public void Start () {
	}
	
	public void PlaySound (int num) {
		audio.PlayOneShot (sounds[num]);
	}
	
	public void PlayDynamic (int num) {
		dynamicSound.audio.PlayOneShot (sounds[num]);
		// The pitch is set after the call, so it also affects the clip just started; it ranges
		// from 0.8 to 1.5.
		dynamicSound.audio.pitch = Random.Range (0.8f,1.5f);
		
	}
	
	public void PlayDynamic1 (int num) {
		dynamicSound.audio.PlayOneShot (sounds[num]);
		dynamicSound.audio.pitch = 1.1f;
	}
}
