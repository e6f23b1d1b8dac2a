using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyDragBox : MonoBehaviour 
{
	public int currentLevel;			// Stores the current level.
	public GameObject tutorial;			// Tutorial object.
	
	// Random Cube Box, and new objects
	public Node[] myBox;				// Array that stores the larger cubes that will be tappable.
	public Transform ref1;				// reference point for my selection.
	public Transform ref2;				// reference point for my selection.
	public Transform ref3;				// reference point for my selection result.
	
	// GUI Text object     
	public TextMesh scoreText;			// The current score.
	public Transform resultRoot;		// The root of the result comparison.
	public TextMesh resultText;			// The result of the comparison (in percentage value of user selection vs actual box).
	
	// VectorLine
	public Material myLineMat;			// the dragBox's material.
	private VectorLine selectionLine;	// my selections lines.

	// Materials to modulate pulsating effect if wrong or correct.
	public Material matRed;				// Incorrect selection.
	public Material matGreen;			// correct selection.
	public Material matDotted;			// Initial selection (white/invisible)
	
	// Coords for my Drag & Drop selection mechanic..
	private Vector2 originalPos;			// The initial point where to drag selection happened.
	private Vector2 finalPos;				// The final point where the drag selection ended.
	
	// Important color ref to modulate the pulsating effect.
	private Color[] lineColors;			// to store all colors.
	
	// Raycast hit details from the start and final points of the drag.
	private RaycastHit hit;
	private RaycastHit hit2;
	private Ray ray;
	private Ray ray2;
	private int backLayer = 1 << 8; 	// TapBox layer.
	
	// Float info about the X, Y and Position values from raycast hit on TapBox.
	private float x1,x2,y1,y2;
	private float hori,verti;			// Horizontal and Vertical values from raycast hits differents.
	private float percent;				// Value to be used for percentage calculations.
	
	// Score stuff.
	private int score;		// Current score.
	private bool gameOver;	// If player has lost.
	
	// Level up hints to user "Great", "Awesome!"
	public GameObject levelUp;
	
	// Game Over panel, buttons, ads callback, etc..
	public MyRevMob myRev;
	public GameObject gameOverPanel;
	public TextMesh finalScore, bestScore;
	
	// Selection texture distortion.
	public float textureScale = 4.0f; 

	public virtual IEnumerator Start () 
	{	
		// Highscore blank attribution if none exist.
		if (!PlayerPrefs.HasKey("BestScore"))
			PlayerPrefs.SetInt("BestScore", 0);
		
		// Defaults on start.
		gameOver = false;
		currentLevel = 1;
		score = 0;
		
		// Initialize score color stuff.
		lineColors = new Color[4];
		
		// Create the new line vector
		selectionLine = new VectorLine("Selection", new Vector2[5], Color.white, myLineMat, 13.0f, LineType.Continuous);
		selectionLine.capLength = 1.5f;
		
		// Starting text GUI defaults;
		scoreText.text = "0";
		
		yield return new WaitForSeconds(1);
		
		// Spawn first tap box.
		StartCoroutine(Respawn ());
		
		// Won't hide tutorial until first the first drag&drop is completed.
		while(score < 1)
			yield return new WaitForSeconds(0.3f);
		
		// Hides Tutorial.
		tutorial.SetActive(false);
	}
	
	// Update is called once per frame	
	public virtual void Update () 
	{
		if (!gameOver)
		{
	        // Left mouse pressed = First Point of my Drag && Drop (and defaults stuff).
	        if( Input.GetMouseButtonDown(0))
			{
				// Select line material
				selectionLine.lineWidth = 3.0f;
				selectionLine.material = matDotted;
				selectionLine.SetColor(Color.white);
				
				// Get the starting point.
				originalPos = Input.mousePosition;
			}
			
			// Holding my left mouse button over TapBox
			if (Input.GetMouseButton (0))
			{
				// Draws my initial & final rect
				selectionLine.MakeRect ((Vector3)originalPos, Input.mousePosition);
				selectionLine.Draw ();
				
				// Assigning my final point of the drag
				finalPos = Input.mousePosition;
				
				// making a raycast of both points on touch to select my box
				ray = Camera.main.ScreenPointToRay(originalPos);
				ray2 = Camera.main.ScreenPointToRay(finalPos);
				if (Physics.Raycast(ray, out hit, 100,backLayer)) ref1.position = hit.point;
				if (Physics.Raycast(ray2, out hit2, 100,backLayer)) ref2.position = hit2.point;
		
				/*
				 *  All the following calculates the absolute horizontal and vertical abosulte values 
				 *	to select over the box. Because we don't know exactly how the user will be using the box
				 *	we must account for all the combinations possible, and from all the directions from start
				 *  to end drag bases, or points. For that we got to calculate backwards and forwards.
				 */
				x1 = ref1.position.x;
				x2 = ref2.position.x;
				
				y1 = ref1.position.y;
				y2 = ref2.position.y;
				
				hori = (x1 >= x2) ? x1 - x2 : x2 - x1;
				verti = (y1 >= y2) ? y1 - y2 : y2 - y1;
				
				// Selection around the selected box texture animation
				selectionLine.SetTextureScale(textureScale, -Time.time*2 % 1);
			}
		
		    // Left mouse button has been released = Second point of my Drag and Drop & Calculating the horiz and vertical differences.
		    if(Input.GetMouseButtonUp(0)) Calculate();
		}
	}
	
	// All the calculation stuff happens here.
	public virtual void Calculate ()
	{
		// Finding and assigning the middle box position value, for my visual result.
		ref3.position = ((ref1.position - ref2.position)*0.5f + ref2.position);
		
		/*
		 * Checking if the values selected correspond to the box method, returning false if it wasn't selected correctly.
		 * As an example, a 3d cube reads like: left,right,up,down,front,back
		 * We have to check if the incoming value is one of them.
		 * Initial condition (which staggered the whole of the boolean) has been set as TRUE.
		 */
		bool valueCorrect = true;
		for (int i=0;i<currentLevel;i++)
		{
			// Condition that breaks the whole of the boolean being always TRUE. Only if is false on the array comparison.
			if (myBox[i].isHighlight() == false)
				valueCorrect = false;
		}
		
		// If box it is not selected correctly it fails and restarts the game.
		if (valueCorrect == false)
		{
			// Set the pulsation material to the wrong color
			selectionLine.material = matRed;
			StartCoroutine(Pulse("red"));
			Globals.sfx.PlaySound(6);
		}
		else
		{ // If the select method was performed correctly, we go ahead with percentage calculation.
			// Here's my final percentage calculations
			float diffPercentage = Mathf.Ceil((hori - verti) * 100);
			diffPercentage = Mathf.Abs(diffPercentage);
		
			// Percentage Calculations.
			percent = (hori <= verti) ? hori/verti : verti/hori;
			percent = Mathf.Ceil(percent * 100);
			
			if (diffPercentage <= 5)
			{
				resultText.color = Color.cyan;
				resultText.text = "100%\nPerfect!";
				selectionLine.material = matGreen;
				StartCoroutine(Pulse("green"));
				
				StartCoroutine(WinRound(2));			
			}
			else if (diffPercentage <= 10)
			{
				resultText.color = Color.green;
				resultText.text = "99%\nGreat!";
				selectionLine.material = matGreen;
				StartCoroutine(Pulse("green"));
				
				StartCoroutine(WinRound(1));
			}
			else if (diffPercentage <= 15)
			{
				resultText.color = Color.yellow;
				resultText.text = "98%\nGood";
				selectionLine.material = matGreen;
				StartCoroutine(Pulse("green"));
				
				StartCoroutine(WinRound(1));
			}
			else	// Loser
			{
				resultText.color = Color.red;
				resultText.text = percent+"%";
				selectionLine.material = matRed;
				StartCoroutine(Pulse("red"));
				
				StartCoroutine(LoseRound());
			}
			
			// Selection result shows on screen and plays animation.
			resultRoot.position = ref3.position;
			resultRoot.animation.Play();
		}
	}
	
	public virtual IEnumerator WinRound (int type)
	{
		// Hide current box on the row, then...
		StartCoroutine(HideBox());
		yield return new WaitForSeconds(0.2f);
		// Increase level and respawn a new box row.
		score++;
		
		if (type == 2) UpdateText(3);	// Perfect score
		else UpdateText(1); // Normal round
			
		CheckLevel();
	}
	
	// Lost round ...
	public virtual IEnumerator LoseRound ()
	{
		// If player has some score, he goes to the Game Over function.
		if (score != 0) StartCoroutine(GameOverPanel());
		
		// If its his first round going badly, everything defaults to initials.
		else
		{
			// Hide my box to give a feeling of "rebooting".
	        Globals.sfx.PlaySound(7);
			for (int i=0;i<currentLevel;i++)
			{
				myBox[i].Hide();
				yield return new WaitForSeconds(0.1f);
			}
			
			// re default values.
			score = 0;
			currentLevel = 1;
			for (int j=0; j<currentLevel; j++) myBox[j].SetLimits(currentLevel);
			UpdateText(2);
			StartCoroutine(Respawn());
		}
	}
	
	// Check in which level scenario we are first (3 and 20 trigger a level up), else we spawn default boxes.
	public virtual void CheckLevel()
	{
		switch(score)
		{
		case 3:
			StartCoroutine(UpgradeLevel());
			break;
		case 20:
			StartCoroutine(UpgradeLevel());
			break;
		default:
			StartCoroutine(Respawn());
			break;
		}
	}

	// Modulation of the pulsating light/effect.
	public virtual IEnumerator Pulse(string type)
	{
		Material currentMat = null;
		float i;
		
		// Selecting the type of the material and selection line width.
		switch(type)
		{
		case "green":
			currentMat = matGreen;
			selectionLine.lineWidth = 5;
			selectionLine.Draw ();
			break;
		case "red":
			currentMat = matRed;
			selectionLine.lineWidth = 8;
			selectionLine.Draw ();
			break;
		}
	
		// Defaults light color to first predefined color.
		currentMat.color = new Color(currentMat.color.r, currentMat.color.g, currentMat.color.b, 0.8f);
		
		// Smooth flare grow in alpha.
		for(i=0; i<10; i++)
		{
			currentMat.color = new Color(currentMat.color.r, currentMat.color.g, currentMat.color.b, (currentMat.color.a + .02f));
			yield return null;
		}
		
		// Defaults to maximum intensity.
		currentMat.color = new Color(currentMat.color.r, currentMat.color.g, currentMat.color.b, 1.0f);
		
		// Smooth flare decay in alpha.
		for(i=0; i<50; i++)
		{
			currentMat.color = new Color(currentMat.color.r, currentMat.color.g, currentMat.color.b, (currentMat.color.a - .02f));
			yield return null;
		}
		
		// Significant reduction in brightness.
		currentMat.color = new Color(currentMat.color.r, currentMat.color.g, currentMat.color.b, 0);
	}
	
	public virtual IEnumerator HideBox ()
	{
		for (int i=0;i<currentLevel;i++)
		{
			myBox[i].Hide();
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public virtual IEnumerator UpgradeLevel ()
	{
		levelUp.animation.Play ();
		currentLevel++;
		Globals.sfx.PlaySound(4);
		
		for (int i=0; i<currentLevel; i++) myBox[i].SetLimits(currentLevel);
		yield return new WaitForSeconds(4);
		StartCoroutine(Respawn());
	}	
	
	public virtual IEnumerator Respawn ()
	{
		for (int i=0;i<currentLevel;i++)
		{
			myBox[i].Engage(currentLevel);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public virtual void UpdateText (int type)
	{
		if (type == 1) Globals.sfx.PlaySound(2);
		else if (type == 3) Globals.sfx.PlayDynamic1(2);
		scoreText.text = score.ToString();
		scoreText.animation.Play();
	}
	
	// Game Over Panel Stuff.
	public virtual IEnumerator GameOverPanel ()
	{
		// Always plays losing sound.
        Globals.sfx.PlaySound(7);
		
		// GetBestScore
		int myBestScore = PlayerPrefs.GetInt("BestScore");
		// Attribute new BestScore if comparison is true.
		if (score > myBestScore)
		{
			// Attribute player's score to highscore in case higher.
			PlayerPrefs.SetInt("BestScore", score);
			
			// Get new best score value.
			myBestScore = PlayerPrefs.GetInt("BestScore");
		}
		
		bestScore.text = "Best Score: "+myBestScore;
		
		// Smooth panel transition for animation/user feeling stuff.
		gameOver = true;
		finalScore.text = "Score: 0";
		yield return new WaitForSeconds(1);
		
		// Asks for ad.
		myRev.ShowBanner();
		
		// Game Over panel activation.
		gameOverPanel.SetActive(true);
		
		// Hide all the GUI.		
		for (int i=0;i<currentLevel;i++)
		{
			myBox[i].Hide();
			yield return new WaitForSeconds(0.1f);
		}
		
		// Swoosh Green selection thing.
		yield return new WaitForSeconds(0.3f);	
        Globals.sfx.PlaySound(5);	
		
		// Plays score animation coming inside Panel.
		scoreText.renderer.enabled = false;
		float timer = 0;
		int scoreCount = 0;
		while (timer<1)
		{
			scoreCount = (int)Mathf.Lerp(0,score+1,timer);
			finalScore.text = "Score: "+scoreCount;
			timer += Time.deltaTime;
			yield return null;
		}
	}
	
	// RESTART the whole of it.
	public virtual void Restart ()
	{
		StartCoroutine(Restarty());
	}

	// Peculiarities for restart function.
	public virtual IEnumerator Restarty ()
	{
		StartCoroutine(myRev.HideBanner());
		gameOverPanel.SetActive(false);
			
		score = 0;
		currentLevel = 1;
		for (int i=0; i<currentLevel; i++) myBox[i].SetLimits(currentLevel);
		UpdateText(2);
		scoreText.renderer.enabled = true;
		
		yield return new WaitForSeconds(1);
		
		gameOver = false;
		StartCoroutine(Respawn());
	}
	
	// Debug info until we have something polished on screen.
	public virtual void OnGUI () 
	{
		GUI.Box (new Rect (5,60,100,50), "hori: "+hori.ToString("f1")+"\nverti: "+verti.ToString("f1"));
	}
	
}
