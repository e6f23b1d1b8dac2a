/*
 * Shifts the texture offset on its material between two halves: y 0.505 when enabled or not
 * hovered, and 0.005 while hovered.
 */
using UnityEngine;

[System.Serializable]
public class MenuButton : MonoBehaviour {

	public Texture tex1;
	public Texture tex2;
	public Globals myGlobals;
	private bool logged;
	private Material myRend;

	public void Awake () {
		// Cached once, so every hover change edits the same material.
		myRend = renderer.material;
	}

	public void OnEnable () {
		myRend.SetTextureOffset("_MainTex",new Vector2(0,0.505f));
	}

	public void OnMouseEnter () {
		myRend.SetTextureOffset("_MainTex",new Vector2(0,0.005f));
	}

	public void OnMouseExit () {
		myRend.SetTextureOffset("_MainTex",new Vector2(0,0.505f));
	}

	public void OnMouseUp () {
	
	}
}
