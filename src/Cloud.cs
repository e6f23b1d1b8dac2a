/*
 * Moves the object right by a small random step every 0.02 seconds; past x = 5 it wraps to x =
 * -5.05 with a new random speed.
 */
using UnityEngine;

[System.Serializable]
public class Cloud : MonoBehaviour {
	private float speed;

	public void Start () {
		speed = Random.Range(0.001f,0.005f);
		InvokeRepeating("Move", 0.01f, 0.02f);
	}

	public void Move () {
		if(transform.position.x < 5)
		transform.Translate(speed,0,0);
		else
		{
			Vector3 currPos = transform.position;
			currPos.x = -5.05f;
			transform.position = currPos;
			speed = Random.Range(0.001f,0.005f);
		}
	}
}
