/*
 * Runs a touch game where the player drags a rectangle on screen and is scored on how close it is
 * to a square. Update follows touch 0, raycasts both drag corners onto the background into ref1
 * and ref2, and stores the width and height. On release, Calculate checks that every active box
 * reports highlighted, grades the shape, and starts WinRound or LoseRound. Score and currentLevel
 * are shared by all the coroutines: scores of 5 and 10 raise the level, which sets how many myBox
 * entries are used. GameOverPanel sets gameOver, which stops input until Restarty clears it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyDragBoxTouch : MonoBehaviour{
	
	public int currentLevel;
	public GameObject tutorial;
	public Node[] myBox;
	public Transform ref1, ref2, ref3; 
	public TextMesh scoreText, resultText;
	public Transform resultRoot;
	public Material myLineMat, matRed, matGreen, matDotted;
	public GameObject levelUp;
	public MyRevMob myRev;
	
	/// <summary>
	/// Passed as the first argument of SetTextureScale on each drag frame; the second argument,
	/// -Time.time * 2 % 1, scrolls the dotted texture over time.
	/// </summary>
	private float textureScale = 4.0f; // Change this to make the texture smaller or larger
	private VectorLine selectionLine;
	private Vector2 originalPos, finalPos;
	private Color[] lineColors;
	private RaycastHit hit, hit2;
	private Ray ray, ray2;
	/// <summary>
	/// Layer mask given to Physics.Raycast, so only colliders on the matching layer move ref1 and
	/// ref2.
	/// </summary>
	private int backLayer = 256;
	/// <summary>
	/// hori and verti are the world-space width and height of the dragged rectangle and are never
	/// negative; Calculate reads the values left by the last Moved frame.
	/// </summary>
	private float x1, x2, y1, y2, hori, verti, percent;
	private int score;
	private bool gameOver;
	
	public GameObject 
	gameOverPanel;
	
	public TextMesh 
	finalScore, 
	bestScore;

	
	/// <summary>
	/// Waits one second before the first spawn, then polls every 0.3 s until the first point is
	/// scored, and only then hides the tutorial.
	/// </summary>
	public IEnumerator Start(){
		
		if(!PlayerPrefs.HasKey("BestScore"))
			PlayerPrefs.SetInt("BestScore", 0);
		
		gameOver = false;
		currentLevel = 1;
		score = 0;
		lineColors = new Color[4];
		// The line has five points, enough for MakeRect to draw a closed rectangle.
		selectionLine = new VectorLine("Selection", new Vector2[5], Color.white, myLineMat , 3, LineType.Continuous);
		selectionLine.capLength = 1.5f;
		scoreText.text = "0";
		
		yield return new WaitForSeconds(1);
		StartCoroutine(Respawn());
		while (score < 1)
		yield return new WaitForSeconds(.3f);
		tutorial.SetActive(false);
		 
	}//func
	
	public void Update(){
		
		if(!gameOver){
		if ( Input.touchCount > 0 ) {
			
			// Draw line on touch start
			if (Input.GetTouch(0).phase == TouchPhase.Began) {     
				selectionLine.lineWidth = 3;
				selectionLine.material = matDotted;
				selectionLine.SetColor(Color.white);
				originalPos = Input.GetTouch(0).position;
				selectionLine.MakeRect(originalPos, Input.GetTouch(0).position);
			}       
			
			// Update line while dragging
			if (Input.GetTouch(0).phase == TouchPhase.Moved) { 
				selectionLine.MakeRect(originalPos, Input.GetTouch(0).position);
				selectionLine.Draw();
				finalPos = Input.GetTouch(0).position;
				
				ray = Camera.main.ScreenPointToRay(originalPos);
				ray2 = Camera.main.ScreenPointToRay(finalPos);
				
				// When a ray misses, that ref keeps its earlier position, so the measured size can
				// come from an older hit.
				if(Physics.Raycast(ray, out hit, 100, backLayer))ref1.position = hit.point;
				if(Physics.Raycast(ray2, out hit2, 100, backLayer))ref2.position = hit2.point;
				
				x1 = ref1.position.x;
				x2 = ref2.position.x;
				y1 = ref1.position.y;
				y2 = ref2.position.y;
				
				hori = (x1>=x2)?(x1-x2):(x2-x1);
				verti = (y1>=y2)?(y1-y2):(y2-y1);
				 
				selectionLine.SetTextureScale(textureScale, -Time.time * 2 % 1);
			}//draw
			
			// Finish line on touch end
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				Calculate();
			}
			// A cancelled touch is graded the same way as a released one.
			if (Input.GetTouch(0).phase == TouchPhase.Canceled) {
				Calculate();
			}
		}//input
		}//game over check
	}//update
	
	void Calculate(){
		// ref3 is the midpoint of the two corners, and the result label is moved there.
		ref3.position = ((ref1.position - ref2.position)*.5f) + ref2.position;
		
		bool check = true;
		
		// Every box up to currentLevel must report isHighlight; a single failure gives a red pulse
		// with no win, loss or score change.
		for(int i=0;i<currentLevel;i++)
		if(!myBox[i].isHighlight()) 
		check = false;
		
		if(!check){
			selectionLine.material = matRed;
			StartCoroutine(Pulse("red"));
		}else{
			// The gap is scaled by 100 and rounded up by Ceil before Abs, so a negative gap rounds
			// toward zero. Example: hori 1.5 and verti 1.25 give 25, which is above 15, so the
			// round is lost and percent shows 1.25 / 1.5 = 0.833, ceiled to "84%".
			float myDiff = Mathf.Ceil((hori-verti)*100);
			myDiff = Mathf.Abs(myDiff);
			
			percent = (hori <= verti)? hori/verti: verti/hori;
			percent = Mathf.Ceil(percent * 100);
			
			
			// Gaps of 5 or less, 10 or less and 15 or less all win the round; only the label and
			// its colour differ.
			if(myDiff <= 5){
				resultText.color = Color.cyan;
				resultText.text = "Perfect!";
				
				selectionLine.material = matGreen;
				StartCoroutine(Pulse("green"));
				StartCoroutine(WinRound());
			}else if(myDiff <= 10){
				resultText.color = Color.green;
				resultText.text = "Great!";
				
				selectionLine.material = matGreen;
				StartCoroutine(Pulse("green"));
				StartCoroutine(WinRound());
			}else if(myDiff <= 15){
				resultText.color = Color.yellow;
				resultText.text = "Good";
				selectionLine.material = matGreen;
				StartCoroutine(Pulse("green"));
				StartCoroutine(WinRound());
			}else{
				resultText.color = Color.red;
				resultText.text = percent + "%";
				selectionLine.material = matRed;
				StartCoroutine(Pulse("red"));
				StartCoroutine(LoseRound());
			}
			
			resultRoot.position = ref3.position;
			resultRoot.animation.Play();
		}
		
	}//calculate
	
	
	
	public IEnumerator WinRound(){
		
		StartCoroutine(HideBox());
		yield return new WaitForSeconds(.2f);
		// Score rises 0.2 s after hiding begins, and CheckLevel must run after the increment
		// because it tests the new value.
		score ++;
		UpdateText(1);
		
		CheckLevel();
		
	}//func
	
	public IEnumerator LoseRound(){

		// A miss after scoring ends the game, while a miss at zero score resets to level 1 and
		// spawns again.
		if(score != 0)
			StartCoroutine(GameOverPanel());
		else{
			for(int i=0;i<currentLevel;i++){
				myBox[i].Hide();
				yield return new WaitForSeconds(.1f);
			}
			score = 0;
			currentLevel = 1;
			
			for(int j=0;j<currentLevel;j++)
				myBox[j].SetLimits(currentLevel);
			
			UpdateText(2);
			StartCoroutine(Respawn());
		}
		
	}//func
	
	public void CheckLevel(){
		// Only the exact scores 5 and 10 raise the level, so at most three boxes are used and
		// myBox needs at least three entries; every other score respawns at once.
		switch(score){
			case 5:
				StartCoroutine(UpgradeLevel());
				break;
			case 10:
				StartCoroutine(UpgradeLevel());
				break;
			default:
				StartCoroutine(Respawn());
				break;
		}
	}//func
	
	public IEnumerator Pulse(string type){
		
		Material currentMat = null;
		Color matColor;
		float i;
		
		switch(type){
			case "green":
			currentMat = matGreen;
			selectionLine.lineWidth = 5;
			selectionLine.Draw();
			break;
			case "red":
			currentMat = matRed;
			selectionLine.lineWidth = 8;
			selectionLine.Draw();
			break;
		}
		
		matColor = currentMat.color;
		matColor.a = .8f;
		currentMat.color = matColor;
		
		// Alpha starts at 0.8 and rises by 0.02 for ten frames, snaps to 1, then falls by 0.02 for
		// fifty frames and ends at 0, about sixty frames in all, on the shared material.
		for(i = 0;i < 10;i ++){
			matColor = currentMat.color;
			matColor.a = currentMat.color.a + .02f;
			currentMat.color = matColor;
			yield return null;
		}
		
		matColor = currentMat.color;
		matColor.a = 1;
		currentMat.color = matColor;
		
		for(i = 0;i < 50;i ++){
			matColor = currentMat.color;
			matColor.a = currentMat.color.a - .02f;
			currentMat.color = matColor;
			yield return null;
		}
		
		matColor = currentMat.color;
		matColor.a = 0;
		currentMat.color = matColor;
			
	}//pulse
	
	public IEnumerator HideBox(){
		
		for(int i=0;i<currentLevel;i++){
			myBox[i].Hide();
			yield return new WaitForSeconds(.1f);
		}
		
	}//func
	
	public IEnumerator UpgradeLevel(){
		
		levelUp.animation.Play();
		// Limits are set for every box at the new level before a four-second wait, and only then
		// does Respawn run.
		currentLevel ++;
		
		Globals.sfx.PlaySound(4);
		
		for(int i=0;i<currentLevel;i++)
			myBox[i].SetLimits(currentLevel);
		
		yield return new WaitForSeconds(4); 
		StartCoroutine(Respawn());
	} 
	
	public IEnumerator Respawn(){
		
		// Boxes are engaged one every 0.1 s, in index order.
		for(int i=0;i<currentLevel;i++){
			myBox[i].Engage(currentLevel);
			yield return new WaitForSeconds(.1f);
		}
		
	}//func
	
	public void UpdateText(int type){
		
		// Type 1 also plays the scoring sound; any other value only refreshes the text.
		if(type == 1)
			Globals.sfx.PlaySound(2);
		
		scoreText.text = score.ToString();
		scoreText.animation.Play();
	}//func
	
	
	public IEnumerator GameOverPanel(){
		
		Globals.sfx.PlaySound(7);
		
		int myBestScore = PlayerPrefs.GetInt("BestScore");
		// The stored best is read back after saving, so the label shows what PlayerPrefs holds.
		if(score > myBestScore){
			PlayerPrefs.SetInt("BestScore", score);
			myBestScore = PlayerPrefs.GetInt("BestScore");
		}
		bestScore.text = "Best Score: " + myBestScore;
		
		gameOver = true;
		
		finalScore.text = "Score: " + 0;
		
		yield return new WaitForSeconds(1);
		
		myRev.ShowBanner();
		
		gameOverPanel.SetActive(true);
		
		for(int i=0;i<currentLevel;i++){
			myBox[i].Hide();
			yield return new WaitForSeconds(.1f);
		}
		
		yield return new WaitForSeconds(.3f);
		
		Globals.sfx.PlaySound(5);
		
		scoreText.renderer.enabled = false;
		
		float timer = 0;
		int scoreCount = 0;
	while(timer < 1){
		// Lerp counts from 0 toward score + 1 over one second and the cast truncates; with score 7
		// at timer 0.5 it shows 4. The loop stops once timer reaches 1, so the count shown never
		// exceeds score.
		scoreCount = (int)Mathf.Lerp(0, score+1, timer);
		finalScore.text = "Score: " + scoreCount;
		timer += Time.deltaTime;
		yield return null;
	}
		
	}//func GameOverPanel
	
	public void Restart(){
		StartCoroutine(Restarty());
	}//func restart
	
	/// <summary>
	/// Score and level reset at once, but gameOver stays true for one more second, so touches are
	/// ignored until Respawn starts.
	/// </summary>
	public IEnumerator Restarty(){
		StartCoroutine(myRev.HideBanner());
		gameOverPanel.SetActive(false);
		score = 0;
		currentLevel = 1;
		for(int i=0;i<currentLevel;i++)
			myBox[i].SetLimits(currentLevel);
		UpdateText(2);
		scoreText.renderer.enabled = true;
		
		yield return new WaitForSeconds(1);
		gameOver = false;
		StartCoroutine(Respawn());
		
	}//restart
	
}//class
