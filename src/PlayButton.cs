using UnityEngine;

public class PlayButton : MonoBehaviour {
	public Globals gobal;
	/// <summary>
	/// Enter adds 0.1 per axis; exit returns the button to unit scale, as a press does.
	/// </summary>
	public void OnMouseEnter () {
		transform.localScale += new Vector3(0.1f,0.1f,0.1f);
	}
	
	public void OnMouseExit () {
		transform.localScale = new Vector3(1,1,1);
	}
	
	public void OnMouseUp () {
		StartCoroutine(gobal.StartGame());
	}
	
	public void OnMouseDown () {
		transform.localScale = new Vector3(1,1,1);
	}
}
