/*
 * Plays reward sound cues through the shared sound master and fades the attached background audio.
 */
using UnityEngine;
using System.Collections;

public class RewardScript : MonoBehaviour {
	public void Sound1 () {
		Globals.sfx.PlaySound(12);
	}
	
	public void Sound2 () {
		Globals.sfx.PlaySound(13);
	}
	
	public void Sound3 () {
		Globals.sfx.PlaySound(14);
	}
	
	public void PlayBG () {
		// Stops a running fade first; otherwise that fade would stop this track when it finished.
		StopAllCoroutines();
		audio.volume = 1;
		audio.Play ();
	}
	
	public void StopBG () {
		StartCoroutine(StopBGy());
	}
	
	public IEnumerator StopBGy () {		
		// Volume falls from 1 by each frame's delta time, so the fade lasts about one second.
		float x = 1;
		while(x > 0){
			audio.volume = x;
			x -= Time.deltaTime;
			yield return null;
		}
		audio.Stop ();
	}
	
}
