/*
 * Runs a drag-to-draw-a-square game: the player drags a rectangle over the background, and on
 * release its two side lengths are compared to grade how close it is to a square. Update turns the
 * press and drag points into world positions on ref1 and ref2 by raycasting. Calculate grades the
 * side lengths and picks a label, and CheckBox passes the pass or fail result to each active Node,
 * then reads Globals.jennyScore to see what changed. Score, currentLevel and tallyPt drive
 * level-ups, respawns and the game-over panel. Start must run first because it creates
 * selectionLine and leaves gameOver true, which blocks input until StartGame or Restarty clears
 * it.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MyDragBoxJenny : MonoBehaviour
{
	public bool freshStart;
	public int currentLevel;
	public GameObject tutorial;
	/// <summary>
	/// Indexed from 0 to currentLevel-1, and ClearStuff always touches 0 to 3, so the array must be
	/// at least as long as the highest level reachable and never shorter than 4.
	/// </summary>
	public Node[] myBox;
	public Transform ref1;
	public Transform ref2;
	public Transform ref3;
	public TextMesh scoreText;
	public TextMesh scoreShade;
	public Transform resultRoot;
	public TextMesh resultText;
	public Material myLineMat;
	public Material matRed;
	public Material matGreen;
	public Material matYellow;
	public Material matDotted;
	public Material levelUpMat;
	public GameObject levelUp;
	public MyRevMob myRev;
	public Trophy myTrophy;
	public GameObject myReward;
	public SpriteAnimator tally;
	public float textureScale = 4f;
	public Color[] resultColor;
	public GameObject bgAudio;
	public AudioClip bg0;
	public AudioClip bg1;
	public AudioClip bg2;
	public AudioClip bg3;
	bool tutPercent;
	public GameObject uniRater;
	
	VectorLine selectionLine;
	Vector2 originalPos;
	Vector2 finalPos;
	/// <summary>
	/// Unity layer masks: 0x100 is bit 8, so background raycasts hit only layer 8; boxLayer's 0x200
	/// selects layer 9.
	/// </summary>
	int backLayer = 0x100;
	int boxLayer = 0x200;
	RaycastHit hit;
	RaycastHit hit2;
	Ray ray;
	Ray ray2;
	bool validHit;
	/// <summary>
	/// Rounds cleared since the last level-up; zeroed after UpgradeLevel and on restart.
	/// </summary>
	int tallyPt;
	bool lvlUpRainbow;
	public Color[] rainbow;
	public ParticleSystem lvlUpParticle;
	/// <summary>
	/// Corner coordinates and side lengths of the latest drag, written in Update and read again by
	/// Calculate on release.
	/// </summary>
	float x1;
	float x2;
	float y1;
	float y2;
	float hori;
	float verti;
	float percent;
	int score;
	/// <summary>
	/// While true, Update ignores all touches.
	/// </summary>
	bool gameOver;
	public GameObject gameOverPanel;
	public GameObject hiScoreTxt;
	public TextMesh finalScore;
	public TextMesh bestScore;

	IEnumerator Start()
	{
		yield return null;
		// When Dummy1 is missing, BestScore is reset to 0 even if it already exists.
		if(!PlayerPrefs.HasKey("Dummy1"))
		{
			PlayerPrefs.SetInt("Dummy1", 0);
            PlayerPrefs.SetInt("BestScore", 0);
		}
		if(!PlayerPrefs.HasKey("BestScore")) PlayerPrefs.SetInt("BestScore", 0);
		this.selectionLine = new VectorLine("Selection", new Vector2[5], Color.white, this.myLineMat, 13f, LineType.Continuous);
		this.selectionLine.capLength = 1.5f;
		// Input stays blocked until StartGame or Restarty clears this.
		this.gameOver = true;
		base.StartCoroutine(this.myTrophy.CheckTrophy(true));
	}

	public IEnumerator StartGame()
	{
		this.bgAudio.audio.clip = this.bg1;
		this.bgAudio.audio.Play();
		this.scoreText.renderer.enabled = true;
		this.scoreShade.renderer.enabled = true;
		this.currentLevel = 1;
		this.tallyPt = 0;
		this.tally.UpdateTally(this.tallyPt);
		this.score = 0;
		this.scoreText.text = "0";
		this.scoreShade.text = "0";
		// gameOver is cleared right after Respawn starts, so dragging is possible while boxes are
		// still appearing 0.1 s apart.
		yield return new WaitForSeconds(1f);
		base.StartCoroutine(this.Respawn());
		this.gameOver = false;
		this.ResetTutorialPercent();
		base.StartCoroutine(this.ShowTutorial());
	}
	
	IEnumerator ShowTutorial()
	{
		yield return new WaitForSeconds(0.5f);
		this.tutorial.SetActive(true);
	}

	/// <summary>
	/// Parks the result label off-screen at x = 100 with scale 0.8, alpha 0.9 and white text, ready
	/// to act as the live percentage preview in the first round.
	/// </summary>
	void ResetTutorialPercent()
	{
		this.resultText.transform.parent.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		this.resultText.transform.parent.position = new Vector3(100f, 0f, 0f);
		Color color = this.resultText.renderer.material.color;
		color.a = 0.9f;
		this.resultText.renderer.material.color = color;
		this.resultText.color = Color.white;
	}
	
	void Update()
	{
		if (!this.gameOver)
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// A press that starts on a box sends ErrorTap and sets validHit false, so the drag
				// and the release are ignored until the next press.
				if (Physics.Raycast(this.ray, out this.hit, 100f, this.boxLayer))
				{
					this.validHit = false;
					this.hit.collider.SendMessage("ErrorTap");
				}
				else
				{
					this.validHit = true;
					this.selectionLine.lineWidth = 25f;
					this.selectionLine.material = this.matDotted;
					this.selectionLine.SetColor(Color.white);
					// Kept in screen pixels; it is converted to world space by raycast every frame
					// of the drag.
					this.originalPos = Input.mousePosition;
				}
			}
			if (Input.GetMouseButton(0) && this.validHit)
			{
				this.selectionLine.MakeRect((Vector3)this.originalPos, Input.mousePosition);
				this.selectionLine.Draw();
				this.finalPos = Input.mousePosition;
				this.ray = Camera.main.ScreenPointToRay(this.originalPos);
				this.ray2 = Camera.main.ScreenPointToRay(this.finalPos);
				// Each ref moves only when its ray hits the background, so a point dragged off it
				// keeps its last position.
				if (Physics.Raycast(this.ray, out this.hit, 100f, this.backLayer))
				{
					this.ref1.position = this.hit.point;
				}
				if (Physics.Raycast(this.ray2, out this.hit2, 100f, this.backLayer))
				{
					this.ref2.position = this.hit2.point;
				}
				this.x1 = this.ref1.position.x;
				this.x2 = this.ref2.position.x;
				this.y1 = this.ref1.position.y;
				this.y2 = this.ref2.position.y;
				this.hori = ((this.x1 < this.x2) ? (this.x2 - this.x1) : (this.x1 - this.x2));
				this.verti = ((this.y1 < this.y2) ? (this.y2 - this.y1) : (this.y1 - this.y2));
				// Only before the first point is scored does the label follow the drag and show
				// the live ratio.
				if (this.score == 0)
				{
					this.ref3.position = (this.ref1.position - this.ref2.position) * 0.5f + this.ref2.position;
					this.resultRoot.position = this.ref3.position;
					// Shorter side over longer side: hori 2, verti 1.5 gives 0.75, and Ceil(75)
					// shows "75%". When both sides are zero the ratio falls back to 1, which shows
					// 100%.
					this.percent = ((this.hori > this.verti) ? (this.verti / this.hori) : (this.verti > 0f ? this.hori / this.verti : 1f));
					this.percent = Mathf.Ceil(this.percent * 100f);
					this.resultText.text = this.percent + "%";
				}
				// C# % keeps the sign, so the offset runs through (-1, 0]: at Time.time 1.3 it is
				// -2.6 % 1 = -0.6, and the dashes crawl along the line.
				this.selectionLine.SetTextureScale(1f, -Time.time * 2f % 1f);
			}
			if (Input.GetMouseButtonUp(0) && this.validHit)
			{
				if (this.score == 0)
				{
					// The preview label grows to full size before Calculate writes the grade into
					// it.
					this.resultText.transform.parent.localScale = new Vector3(1f, 1f, 1f);
				}
				this.Calculate();
			}
		}
	}

	void Calculate()
	{
		this.ref3.position = (this.ref1.position - this.ref2.position) * 0.5f + this.ref2.position;
		// The difference is in hundredths of a world unit, so the 5/10/15/20 bands are absolute,
		// not relative to size. Ceil runs before Abs, so a negative -12.5 becomes 12 while a
		// positive 12.5 becomes 13. Example: hori 2.0 and verti 1.875 give 12.5, then 13, so the
		// result is "98% Nice!".
		float difference = Mathf.Ceil((this.hori - this.verti) * 100f);
		difference = Mathf.Abs(difference);
		this.percent = ((this.hori > this.verti) ? (this.verti / this.hori) : (this.hori / this.verti));
		this.percent = Mathf.Ceil(this.percent * 100f);
		if (difference <= 5f)
		{
			this.resultText.color = this.resultColor[0];
			this.resultText.text = "100%\nPerfect!";
			base.StartCoroutine(this.CheckBox(true));
			return;
		}
		if (difference <= 10f)
		{
			this.resultText.color = this.resultColor[1];
			this.resultText.text = "99%\nGreat!";
			base.StartCoroutine(this.CheckBox(true));
			return;
		}
		if (difference <= 15f)
		{
			this.resultText.color = this.resultColor[1];
			this.resultText.text = "98%\nNice!";
			base.StartCoroutine(this.CheckBox(true));
			return;
		}
		if (difference <= 20f)
		{
			this.resultText.color = this.resultColor[2];
			this.resultText.text = "97%\nDecent";
			base.StartCoroutine(this.CheckBox(true));
			return;
		}
		// Large rectangles can miss every band and still pass here: hori 10 and verti 9.75 give a
		// difference of 25 but a ratio of 97.5, which rounds up to 98, so the grade is "98% Good".
		if (this.percent >= 97f)
		{
			this.resultText.color = this.resultColor[2];
			this.resultText.text = this.percent + "%\nGood";
			base.StartCoroutine(this.CheckBox(true));
			return;
		}
		this.resultText.color = this.resultColor[3];
		// The integer Range excludes its upper bound, so one of the four messages below is picked.
		int message = UnityEngine.Random.Range(0, 4);
		if (message == 0)
		{
			this.resultText.text = this.percent + "%\nOh No!";
		}
		else if (message == 1)
		{
			this.resultText.text = this.percent + "%\nToo low!";
		}
		else if (message == 2)
		{
			this.resultText.text = this.percent + "%\nUnlucky!";
		}
		else if (message == 3)
		{
			this.resultText.text = this.percent + "%\nFail!";
		}
		base.StartCoroutine(this.CheckBox(false));
	}
	
	IEnumerator CheckBox(bool passed)
	{
		// The nodes report their results through Globals.jennyScore, so the value before the round
		// is kept to measure the change.
		int oldScore = Globals.jennyScore;
		for (int i = 0; i < this.currentLevel; i++)
		{
			if (passed == true)
			{
				this.myBox[i].HideJenny(1);
			}
			else
			{
				this.myBox[i].HideJenny(2);
			}
		}
		// The check reads jennyScore 0.1 s later, so only changes the nodes make within that time
		// count.
		yield return new WaitForSeconds(0.1f);
		// If nothing changed, the round ends with a red flash and no game over, and the player can
		// draw again.
		if (Globals.jennyScore == oldScore)
		{
			this.selectionLine.material = this.matRed;
			base.StartCoroutine(this.Pulse("red"));
			Globals.sfx.PlaySound(6);
			yield break;
		}
		if(Globals.jennyScore > oldScore && passed == true)
		{
			this.resultRoot.position = this.ref3.position;
			this.resultRoot.animation.Play();
			// Only the Perfect band uses resultColor[0], so it alone gets the green flash.
			if (this.resultText.color == this.resultColor[0])
			{
				this.selectionLine.material = this.matGreen;
				base.StartCoroutine(this.Pulse("green"));
			}
			else
			{
				this.selectionLine.material = this.matYellow;
				base.StartCoroutine(this.Pulse("yellow"));
			}
			yield return new WaitForSeconds(0.2f);
			// Score rises by exactly what the nodes added to jennyScore during this round.
			this.score += Globals.jennyScore - oldScore;
			this.UpdateText(1);
		}
		else
		{
			this.resultRoot.position = this.ref3.position;
			this.resultRoot.animation.Play();
			this.selectionLine.material = this.matRed;
			base.StartCoroutine(this.Pulse("none"));
			base.StartCoroutine(this.GameOverPanel());
		}
		// A round is complete once jennyScore reaches the number of active boxes. It is then
		// zeroed for the next round, and CheckLevel decides whether to level up or respawn.
		if (Globals.jennyScore >= this.currentLevel && passed == true)
		{
			yield return new WaitForSeconds(0.2f);
			this.tallyPt++;
			this.tally.UpdateTally(this.tallyPt);
			Globals.jennyScore = 0;
			this.CheckLevel();
		}
		if (this.tutorial.activeSelf && this.score > 0)
		{
			this.tutorial.animation.Play("TutorialExit");
			yield return new WaitForSeconds(0.5f);
			this.tutorial.SetActive(false);
		}
	}
	
	void CheckLevel()
	{
		// Thresholds 8, 24, 48, 80, 120, 168 and 224 are separated by gaps of 16, 24, 32 and so
		// on. An exact match is required, so a score that jumps past a threshold simply respawns.
		switch (this.score)
		{
		case 8:
			base.StartCoroutine(this.UpgradeLevel());
			break;
		case 24:
			base.StartCoroutine(this.UpgradeLevel());
			break;
		case 48:
			base.StartCoroutine(this.UpgradeLevel());
			break;
		case 80:
			base.StartCoroutine(this.UpgradeLevel());
			break;
		case 120:
			base.StartCoroutine(this.UpgradeLevel());
			break;
		case 168:
			base.StartCoroutine(this.UpgradeLevel());
			break;
		case 224:
			base.StartCoroutine(this.UpgradeLevel());
			break;
		default:
			base.StartCoroutine(this.Respawn());
			break;
		}
	}
	
	IEnumerator Pulse(string type)
	{
		Material currentMat = null;
		float i;
		switch (type)
		{
		case "green":
			currentMat = this.matGreen;
			this.selectionLine.Draw();
			break;
		case "yellow":
			currentMat = this.matYellow;
			this.selectionLine.Draw();
			break;
		case "red":
			currentMat = this.matRed;
			this.selectionLine.Draw();
			if (this.score == 0)
			{
				this.ResetTutorialPercent();
			}
			break;
		case "none":
			currentMat = this.matRed;
			this.selectionLine.Draw();
			break;
		}
		// Alpha is set to 0.8, rises 0.02 for 10 frames to 1.0, then falls 0.02 for 50 frames to
		// 0. Each stage is snapped at its end, so float drift cannot build up. The change is made
		// on the Material itself, so it stays at 0 until the next pulse.
		Color startColor = currentMat.color;
		startColor.a = 0.8f;
		currentMat.color = startColor;
		i = 0f;
		while (i < 10f)
		{
			Color fadeIn = currentMat.color;
			fadeIn.a = currentMat.color.a + 0.02f;
			currentMat.color = fadeIn;
			yield return null;
			i += 1f;
		}
		Color fullColor = currentMat.color;
		fullColor.a = 1f;
		currentMat.color = fullColor;
		i = 0f;
		while (i < 50f)
		{
			Color fadeOut = currentMat.color;
			fadeOut.a = currentMat.color.a - 0.02f;
			currentMat.color = fadeOut;
			yield return null;
			i += 1f;
		}
		Color endColor = currentMat.color;
		endColor.a = 0f;
		currentMat.color = endColor;
	}

	IEnumerator HideBox()
	{
		// Hides the active boxes one at a time, 0.1 s apart.
		int i = 0;
		while (i < this.currentLevel)
		{
			this.myBox[i].Hide();
			yield return new WaitForSeconds(0.1f);
			i++;
		}
	}
	
	IEnumerator UpgradeLevel()
	{
		this.lvlUpRainbow = true;
		this.StartCoroutine(this.CycleColor());
		this.levelUp.animation.Play();
		this.lvlUpParticle.Play();
		// The new box index is included in the SetLimits loop below, because the loop runs after
		// the increment.
		this.currentLevel++;
		this.bgAudio.audio.Stop();
		// The music clip changes only at levels 3, 5 and 7; other levels replay the current clip
		// when RestartSound resumes it 2.2 s later.
		if (this.currentLevel == 3)
		{
			this.bgAudio.audio.clip = this.bg2;
		}
		if (this.currentLevel == 5)
		{
			this.bgAudio.audio.clip = this.bg3;
		}
		if (this.currentLevel == 7)
		{
			this.bgAudio.audio.clip = this.bg0;
		}
		Globals.sfx.PlaySound(4);
		this.StartCoroutine(this.RestartSound());
		for (int i = 0; i < this.currentLevel; i++)
		{
			this.myBox[i].SetLimits(this.currentLevel);
		}
		// The rainbow, the tally reset and the respawn wait 4 s for the level-up effects.
		yield return new WaitForSeconds(4f);
		this.tallyPt = 0;
		this.tally.UpdateTally(this.tallyPt);
		this.lvlUpRainbow = false;
		this.StartCoroutine(this.Respawn());
	}
	
	IEnumerator RestartSound()
	{
		yield return new WaitForSeconds(2.2f);
		this.bgAudio.audio.Play();
	}
	
	IEnumerator CycleColor()
	{
		// The flag is checked only after a full 10-colour cycle of about 1 s, so the cycle can
		// finish after the flag is cleared. The rainbow array needs at least 10 entries.
		while (this.lvlUpRainbow)
		{
			int y = 0;
			while (y < 10)
			{
				this.levelUpMat.color = this.rainbow[y];
				yield return new WaitForSeconds(0.1f);
				y++;
			}
			yield return null;
		}
	}
	
	IEnumerator Respawn()
	{
		int i = 0;
		while (i < this.currentLevel)
		{
			// Each active box is engaged with the current score, 0.1 s apart; at level 4 the last
			// box starts 0.3 s after the first.
			this.myBox[i].Engage(this.score);
			yield return new WaitForSeconds(0.1f);
			i++;
		}
	}
	
	void UpdateText(int type)
	{
		// Type 1 plays a sound and type 3 a dynamic sound; the type 2 used by Restarty only
		// refreshes the text, with no sound.
		if (type == 1)
		{
			Globals.sfx.PlaySound(2);
		}
		else if(type == 3)
		{
			Globals.sfx.PlayDynamic1(2);
		}
		this.scoreText.text = this.scoreShade.text = this.score.ToString();
		this.scoreText.animation.Play();
	}
	
	IEnumerator GameOverPanel()
	{
		this.bgAudio.animation.Play("BGGameOver");
		if (this.tutorial.activeSelf)
		{
			this.tutorial.SetActive(false);
		}
		Globals.sfx.PlaySound(7);
		int myBestScore = PlayerPrefs.GetInt("BestScore");
		bool getHigh = false;
		// The score is saved and read back, and one frame passes before the Facebook submit and
		// the trophy check. A non-record score of 48 or more asks uniRater instead.
		if(this.score > myBestScore)
        {
			PlayerPrefs.SetInt("BestScore", this.score);
			myBestScore = PlayerPrefs.GetInt("BestScore");
			yield return null;
			print("Its a new highscore, so im initiating submitting to facebook");
			if(FB.IsLoggedIn)
				Globals.myFB.Scoring(myBestScore);
			else
				print("But im not logged in so i cant submit score");
			base.StartCoroutine(this.myTrophy.CheckTrophy(false));
			this.hiScoreTxt.SetActive(true);
			getHigh = true;
        }
		else if(this.score >= 48)
			this.uniRater.SendMessage("CheckRate");
			
		this.bestScore.text = "Best Score: " + myBestScore;
		this.gameOver = true;
		this.finalScore.text = "Score: 0";
		this.scoreText.renderer.enabled = false;
		this.scoreShade.renderer.enabled = false;
		// The banner appears 0.5 s in and the panel 1 s in; then the boxes get HideJenny(3) 0.1 s
		// apart.
		yield return new WaitForSeconds(0.5f);
		this.myRev.ShowBanner();
		yield return new WaitForSeconds(0.5f);
		this.gameOverPanel.SetActive(true);
		this.gameOverPanel.animation.Play("GameOverReplay");
		int n = 0;
		while (n < this.currentLevel)
		{
			this.myBox[n].HideJenny(3);
			yield return new WaitForSeconds(0.1f);
			n++;
		}
		yield return new WaitForSeconds(0.3f);
        if (!this.myReward.activeSelf)
        {
            // A jingle plays only if the reward object is not showing.
            if (getHigh == true)
                Globals.sfx.PlaySound(5);
            else if (getHigh == false)
                Globals.sfx.PlaySound(11);
        }

		float timer = 0;
		int scoreCount = 0;
		while (timer < 1f)
		{
			// Counts up from 0 toward score + 1 over about one second, and the int cast truncates:
			// score 20 at timer 0.5 gives 10.5, which shows 10. The loop stops before timer
			// reaches 1, so the line after it writes the exact score.
			scoreCount = (int)Mathf.Lerp(0f, this.score + 1, timer);
			this.finalScore.text = "Score: " + scoreCount;
			timer += Time.deltaTime;
			yield return null;
		}
		this.finalScore.text = "Score: " + this.score;
	}
	
	void SoundCheck()
	{
		// A pitch of 0 means the game-over music animation has run, so the restart animation
		// brings it back.
		if (this.bgAudio.GetComponent<AudioSource>().pitch == 0f)
		{
			this.bgAudio.animation.Play("BGRestart");
		}
	}

	void Restart()
	{
		this.StartCoroutine(this.Restarty());
	}
	
	IEnumerator Restarty()
	{
		this.hiScoreTxt.SetActive(false);
		// Clips change only from level 3 onward, so at levels 1 and 2 bg1 is still loaded and
		// keeps playing.
		if (this.currentLevel > 2)
		{
			this.bgAudio.audio.clip = this.bg1;
			this.bgAudio.audio.Play();
		}
		this.ResetTutorialPercent();
		this.bgAudio.animation.Play("BGRestart");
		Globals.jennyScore = 0;
		this.tallyPt = 0;
		this.tally.UpdateTally(this.tallyPt);
		base.StartCoroutine(this.myRev.HideBanner());
		this.gameOverPanel.animation.Play("GameOverExit");
		this.score = 0;
		this.currentLevel = 1;
		// With currentLevel just set to 1, only box 0 gets new limits.
		for (int i = 0; i < this.currentLevel; i++)
		{
			this.myBox[i].SetLimits(this.currentLevel);
		}
		this.UpdateText(2);
		yield return new WaitForSeconds(0.5f);
		this.scoreText.renderer.enabled = true;
		this.scoreShade.renderer.enabled = true;
		yield return new WaitForSeconds(0.4f);
		this.gameOverPanel.SetActive(false);
		// Input opens after about 0.9 s, once the panel's exit animation has had time to play.
		this.gameOver = false;
		base.StartCoroutine(this.Respawn());
		base.StartCoroutine(this.ShowTutorial());
	}
	
	public IEnumerator ClearStuff()
	{
		print("WE CLEARING??");
		this.tutorial.SetActive(false);
		this.gameOverPanel.SetActive(false);
		this.hiScoreTxt.SetActive(false);
		base.StartCoroutine(this.myRev.HideBanner());
		// This blocks input, then moves the first four boxes off-screen to x = 100 one at a time,
		// whatever the current level is.
		this.gameOver = true;
		for (int i = 0; i < 4; i++)
		{
			Vector3 position = this.myBox[i].transform.position;
			position.x = 100;
			this.myBox[i].transform.position = position;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	void OnGUI()
	{

	}

}
