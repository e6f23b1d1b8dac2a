/*
 * Waits 3.1 seconds, then loads the level at build index 1.
 */
using UnityEngine;
using System.Collections;



[System.Serializable]
public class LogoIntro : MonoBehaviour {
	
	public IEnumerator Start () {
		yield return new WaitForSeconds(3.1f);
		Application.LoadLevel(1);
	}
}
