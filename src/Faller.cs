/*
 * Places a textured object at a given position, drops it with growing downward speed to y = -5.8,
 * then plays its animation and slides it right until x = 7.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Faller : MonoBehaviour {

	private float speed;
	public Vector2[] monsterType;
	public Renderer myRend;
	private bool falling;
	
	public void Start () {
		falling = false;
	}
	
	public IEnumerator Activate(Vector3 pos,int type) {
		myRend.material.SetTextureOffset("_MainTex",monsterType[type]);
		speed = 0;
		transform.position = pos;
		yield return null;
		StartCoroutine(Fall());
	}
	
	public IEnumerator Fall () {
		falling = true;
		while(transform.position.y > -5.8f)
		{	speed -= 0.3f;
			transform.Translate(0,speed*Time.deltaTime,0);
			yield return null;
		}
		Vector3 currPos = transform.position;
		currPos.y = -5.8f;
		transform.position = currPos;
		animation.Play();
		falling = false;
		// Activate starts a new Fall that sets falling to true again, which ends this slide so two
		// coroutines do not move the object together.
		while(transform.position.x < 7 && !falling)
		{
			transform.Translate(3*Time.deltaTime,0,0);
			yield return null;
		}
	}

	public void Hit () {
		Globals.sfx.PlaySound(8);
	}
}
