/*
 * Tracks whether a node lies inside the box spanned by two reference transforms and highlights it
 * while it does. FixedUpdate caches positions and, while the primary button is held, recomputes
 * four side flags; all four true turns the highlight on. Engage resets a node. Hide and HideJenny
 * move it off-screen, launch a faller from Globals and advance Globals.fallCount. The dead flag
 * freezes the highlight after HideJenny until the next Engage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class Node : MonoBehaviour {
	public int myType;
	public Transform myIdol;
	private Vector3 myPos;
	private bool xLeft;
	private bool xRight;
	private bool yTop;
	private bool yBot;
	public Transform ref1;
	public Transform ref2;
	private float x1;
	private float x2;
	private float y1;
	private float y2;
	private bool hori;
	private bool verti;
	public Renderer myRend;
	public Renderer myHighlight;
	private bool highlight;
	private float maxWidth;
	private float maxHeight;
	private bool dead;
	
	
	public void Start () {
		maxHeight = 5;
		maxWidth = 2.5f;
		dead = false;
	}
	
	public void SetLimits(int currentLevel){
	}
	
	/// <summary>
	/// Level 0 spawns at the origin; later levels pick x between -2.5 and 2.5 and y between -4 and
	/// 4.5, from the limits set in Start.
	/// </summary>
	public void Engage(int currentLevel){
		if(currentLevel == 0)
			transform.position = new Vector3(0, 0, -0.5f);
		else
			transform.position = new Vector3(Random.Range(-maxWidth, maxWidth), Random.Range(-maxHeight+1, maxHeight-0.5f), -0.5f);
		dead = false;
		highlight = false;
		SwitchColor(2);
		animation.Play();
		ManualCheck();
		Globals.sfx.PlaySound(1);
	}
	
	public void Hide(){
		StartCoroutine(Globals.faller[Globals.fallCount].Activate(transform.position, 1));
		// Eight faller slots are cycled: after index 7 the index returns to 0.
		if(Globals.fallCount == 7)
			Globals.fallCount = 0;
		else
			Globals.fallCount++;

		Globals.poof.transform.position = transform.position + new Vector3(0, 0, -6);
		Globals.poof.Play();
		Globals.sfx.PlaySound(0);
		transform.position = new Vector3(-100, 0, 0);
	}
	
	public void HideJenny(int type){

		// Only a highlighted node, or any node when type is 3, is scored and removed.
		if(highlight == true || type == 3){
			Globals.jennyScore += 1;
			highlight = false;
			// dead keeps a repeated call from launching a second faller for the same node.
			if(!dead)
				StartCoroutine(Globals.faller[Globals.fallCount].Activate(transform.position, myType));
			dead = true;
			// This path wraps the index from 3 on (Hide may leave it higher), cycling four fallers.
			if(Globals.fallCount >= 3)
				Globals.fallCount = 0;
			else
				Globals.fallCount++;
			if(type==1){
				Globals.poof.transform.position = transform.position + new Vector3(0, 0, -1);
				Globals.poof.Play();
				Globals.sfx.PlaySound(0);
			}
			transform.position = new Vector3(-100, 0, 0);
		}
	}

	public bool isHighlight () {
		return highlight;
	}
	
	public IEnumerator ErrorTap(){
		myRend.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0.5f) );
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		Globals.sfx.PlayDynamic(9);
		// Keeps the error look until the primary button is released, checking every 0.1 seconds.
		while(Input.GetMouseButton(0))
			yield return new WaitForSeconds(0.1f);
		myRend.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.5f) );
		transform.localScale = new Vector3(1,1,1);
	}
	
	/// <summary>
	/// Runs until highlight turns on; every 1 to 2 seconds it shows the blink offset for 0.2
	/// seconds, then restores whichever face matches the current highlight state.
	/// </summary>
	public IEnumerator Blink(){
		while(highlight == false){
			yield return new WaitForSeconds(Random.Range(1f, 2f));
			if(highlight == false){
				myRend.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0.505f) );
				yield return new WaitForSeconds(0.2f);
				if(highlight == false)
					myRend.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.5f) );
				else
					myRend.material.SetTextureOffset ("_MainTex", new Vector2(0, 0) );
			}
		}
	}

	/// <summary>
	/// Same flag logic as FixedUpdate, run on demand. Each axis is ordered so the test works
	/// whichever reference is lower: with ref1.x 2 and ref2.x -1, hori is false, and x 0 gives
	/// xLeft and xRight both true.
	/// </summary>
	public void ManualCheck(){
		hori = ( (x1<x2)?true:false );
		verti = ( (y1<y2)?true:false );

		if(hori==true){
			xLeft = ( (x1<myPos.x)?true:false );
			xRight = ( (x2>myPos.x)?true:false );
		}
		else{
			xLeft = ( (x2<myPos.x)?true:false );
			xRight = ( (x1>myPos.x)?true:false );
		}
		if(verti==true){
			yTop = ( (y1<myPos.y)?true:false );
			yBot = ( (y2>myPos.y)?true:false );
		}
		else{
			yTop = ( (y2<myPos.y)?true:false );
			yBot = ( (y1>myPos.y)?true:false );
		}
	}
		
		
	public void FixedUpdate () {
		myPos = transform.position;
		x1 = ref1.position.x;
		x2 = ref2.position.x;
		y1 = ref1.position.y;
		y2 = ref2.position.y;
		// Flags are recomputed only while the button is held; otherwise they keep their last
		// values, so the highlight stays as it was.
		if(Input.GetMouseButton(0)){
			hori = ( (x1<x2)?true:false );
			verti = ( (y1<y2)?true:false );
	
			if(hori==true){
				xLeft = ( (x1<myPos.x)?true:false );
				xRight = ( (x2>myPos.x)?true:false );
			}
			else{
				xLeft = ( (x2<myPos.x)?true:false );
				xRight = ( (x1>myPos.x)?true:false );
			}
			if(verti==true){
				yTop = ( (y1<myPos.y)?true:false );
				yBot = ( (y2>myPos.y)?true:false );
			}
			else{
				yTop = ( (y2<myPos.y)?true:false );
				yBot = ( (y1>myPos.y)?true:false );
			}
		}
		if(	xLeft == true &&
			xRight == true &&
			yTop == true &&
			yBot == true){
				// dead blocks both transitions, so a removed node keeps its state.
				if(highlight == false && dead == false){
					highlight = true;
					SwitchColor(1);
				}
		}
		else{
			if(highlight == true && dead == false){
				SwitchColor(2);
				highlight = false;
			}
		}
	}

	/// <summary>
	/// Values other than 1 and 2 change nothing.
	/// </summary>
	public void SwitchColor(int num){
		switch(num){
			case 1://highlight
				Globals.sfx.PlayDynamic(3);
				myRend.material.SetTextureOffset ("_MainTex", new Vector2(0, 0) );
				myHighlight.enabled = true;
				transform.localScale = new Vector3(1.04f, 1.04f, 1.04f);
				break;
			case 2://normal
				myRend.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.5f) );
				transform.localScale = Vector3.one;
				myHighlight.enabled = false;
				break;
		}
	}
	
	
	public void OnGUI () {
	}
}
