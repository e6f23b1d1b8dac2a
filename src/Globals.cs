/*
 * Keeps game-wide state in static fields, copying inspector-assigned references into them so other
 * scripts reach them through the class. Start resets score and scene and places the camera on the
 * menu or game position. One second later it builds the static Faller array. StartGame and
 * BacktoMenu slide the camera horizontally between the two positions and set scene, which the back
 * key reads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Globals : MonoBehaviour {
	public MyDragBoxJenny script1;
	public static SoundMaster sfx;
	public SoundMaster sfxx;
	public static ParticleSystem poof;
	public ParticleSystem pooff;

	public static int fallCount;
	public static Faller[] faller;
	public GameObject[] fallerr;
	
	public AudioSource bgAudio;

	public static int jennyScore;

	public static bool hsActive;
	public Transform cam,cam1Pos,cam2Pos;
	
	public static MyFaceBook myFB;
	public MyFaceBook myFBB;

	public bool startonMenu;
	public AudioClip bg0;
	public static int scene;

	public IEnumerator Start () {
		Application.targetFrameRate = 60;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;

		// init globals
		jennyScore = 0;
		fallCount = 0;
		scene = 0;
		
		// Until these assignments run, static fields such as sfx, poof and myFB are still null for
		// any script that reads them.
		sfx = sfxx;
		poof = pooff;
		hsActive = false;
		myFB = myFBB;
		if(startonMenu)
			Menu();
		else
		{
			cam.position = cam2Pos.position;
			script1.enabled = true;
		}
		yield return new WaitForSeconds(1);

		// This array is built only after the one-second wait, so Globals.faller is null until
		// then.
		faller = new Faller[fallerr.Length];
		for(int i=0; i<fallerr.Length; i++)
		faller[i] = fallerr[i].GetComponent<Faller>();
		print ("Fallers initialised");
	}

	public void Menu () {
		cam.position = cam1Pos.position;
	}
	
	public void SetHS (bool active) {
		hsActive = active;
	}

	public IEnumerator StartGame () {
		float t = 0;
		float currCam = cam.position.x;
		sfx.PlaySound(10);
		StartCoroutine(script1.StartGame());

		while(t <= 1)
		{
			// A rate of 2 makes the slide take about half a second; SmoothStep eases both ends,
			// and the assignment after the loop snaps to the exact target.
			t+= Time.deltaTime*2;
			float value = Mathf.Lerp(currCam, cam2Pos.position.x,Mathf.SmoothStep(0,1,t));
			Vector3 camPos = cam.position; camPos.x = value; cam.position = camPos;
			yield return null;
		}
		scene = 1;
		cam.position = cam2Pos.position;
	}
	
	public IEnumerator BacktoMenu () {
		scene = 0;
		bgAudio.audio.clip = bg0;
		bgAudio.audio.Play();
		SoundChecker();
		
		float t = 0;
		float currCam = cam.position.x;
		StartCoroutine(script1.ClearStuff());
		while(t <= 1)
		{
			t+= Time.deltaTime*2;
			float value = Mathf.Lerp(currCam, cam1Pos.position.x,Mathf.SmoothStep(0,1,t));
			Vector3 camPos = cam.position; camPos.x = value; cam.position = camPos;
			yield return null;
		}
		cam.position = cam1Pos.position;
	}
	public void SoundChecker () {
		if(bgAudio.pitch == 0)
			bgAudio.animation.Play("BGRestart");
	}
}
