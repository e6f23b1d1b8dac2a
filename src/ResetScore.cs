/*
 * Each press clears the saved best score and trophies; two presses within a second also call
 * myFB.CallFBLogout.
 */
using UnityEngine;
using System.Collections;

public class ResetScore : MonoBehaviour {
	public int logging;
	public Trophy myTrophy;
	public MyFaceBook myFB;
	
	public void Start () {
		logging = 0;
	}
	
	public void OnMouseDown () {
		Globals.sfx.PlaySound(2);
		PlayerPrefs.SetInt("BestScore", 0);
		PlayerPrefs.Save ();
		print("Best is: " + PlayerPrefs.GetInt("BestScore"));
		myTrophy.ResetNum();
		StartCoroutine(LogCheck());
	}
	
	/// <summary>
	/// The first press waits a second and then clears the count; a second press meanwhile makes it
	/// 2, so its coroutine logs out and resets the count.
	/// </summary>
	public IEnumerator LogCheck(){
		logging += 1;
		if(logging == 1){
			yield return new WaitForSeconds(1);
			if(logging == 1)
				logging =  0;
		}
		if(logging >= 2){
			StartCoroutine(myFB.CallFBLogout());
			logging = 0;
		}
	}
}
