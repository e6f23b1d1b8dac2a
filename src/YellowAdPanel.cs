/*
 * Turns white while pressed and starts rMob's YellowPanelClose coroutine; release restores
 * defColor.
 */
using UnityEngine;

public class YellowAdPanel : MonoBehaviour {
	public MyRevMob rMob;
	public Color defColor;
	public void OnMouseDown () {
		renderer.material.color = Color.white;
		StartCoroutine(rMob.YellowPanelClose ());
	}
	
	public void OnMouseUp () {
		renderer.material.color = defColor;
	}
}
