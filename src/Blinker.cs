/*
 * Hides the renderer, then flashes it on for 0.1 seconds after each random one-to-four-second
 * wait, looping while stopped stays false.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Blinker : MonoBehaviour {

	private bool stopped;


	public void Start () {
		renderer.enabled = false;
		stopped = false;
		StartCoroutine(Blink());
	}

	public IEnumerator Blink () {
		while(!stopped)
		{
			yield return new WaitForSeconds(Random.Range(1f,4f));
			renderer.enabled = true;
			yield return new WaitForSeconds(0.1f);
			renderer.enabled = false;
		}
	}
}
