/*
 * A scaling button that opens a store rating link.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {
	public string linkDroid;
	public string linkIOS;
	
	public void OnMouseEnter () {
		transform.localScale += new Vector3(0.1f,0.1f,0.1f);
	}
	
	public void OnMouseExit () {
		transform.localScale = new Vector3(1,1,1);
	}
	
	public void OnMouseUp () {
		transform.localScale = new Vector3(1,1,1);
		// SendMessage reaches RateGame on every component of this object, including this one.
		SendMessage("RateGame");
	}
	
	public void OnMouseDown () {
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
	}

	public void RateGame () {
		// iPhone uses linkIOS; every other platform gets linkDroid.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			Application.OpenURL(linkIOS);
		else
			Application.OpenURL(linkDroid);
	}
}
