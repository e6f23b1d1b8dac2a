/*
 * Scales up on hover and press; on release it resets scale and calls myFB.Feed only when
 * Globals.hsActive is false.
 */
using UnityEngine;

public class PostToWall : MonoBehaviour {
	public MyFaceBook myFB;
	
	public void OnMouseEnter () {
		transform.localScale += new Vector3(0.1f,0.1f,0.1f);
	}
	
	public void OnMouseExit () {
		transform.localScale = new Vector3(1,1,1);
	}
	
	public void OnMouseUp () {
		if(Globals.hsActive == false){
			transform.localScale = new Vector3(1,1,1);
			myFB.Feed();
		}
	}
	
	public void OnMouseDown () {
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
	}
}
