/*
 * Spins the object at speed degrees per second on each axis, once per physics step.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public Vector3 speed;
	
	public void FixedUpdate () {
		transform.Rotate(speed*Time.deltaTime);
	}
}
