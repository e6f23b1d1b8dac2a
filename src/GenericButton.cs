/*
 * Grows the button to 1.1 scale while hovered and returns it to 1 on exit or press; release acts
 * by mode, returning to the menu with a sound, or only printing for Options and Rate.
 */
using UnityEngine;

[System.Serializable]
public class GenericButton : MonoBehaviour {

	public Globals gobal;
	public ButtonMode mode;

	public void OnMouseEnter () {
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
	}

	public void OnMouseExit () {
		transform.localScale = new Vector3(1,1,1);
	}

	public void OnMouseUp () {
		switch(mode)
		{
			case ButtonMode.Return:
			StartCoroutine(gobal.BacktoMenu());
			Globals.sfx.PlaySound(10);
			break;
			
			case ButtonMode.Options:
				print ("OPTIONS");
			break;
			
			case ButtonMode.Rate:
				print("RATE");
			break;
		}
	}

	public void OnMouseDown () {
		transform.localScale = new Vector3(1,1,1);
	}
}
