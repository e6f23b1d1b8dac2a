/*
 * Sets this renderer's material render queue to que once, at start.
 */
using UnityEngine;

public class SetRender : MonoBehaviour {
	public int que;

	public void Start () {
		renderer.material.renderQueue = que;
	}
		
	public void Update () {
	}
}
