/*
 * Plays the game through its own commands and checks the scenes' objects, texts, saved scores and
 * log. Each test calls Start, which clears or seeds PlayerPrefs.txt, sends Engine output into log
 * and builds a scene. Do then feeds commands such as click, wait, drag, touch and key to
 * Program.Run in order, so state carries from one command to the next. Around works out drag
 * rectangles from where the boxes are, so tests need not know the layout. Parallel runs are turned
 * off because the engine objects, input and prefs are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program on a scene as the example does, and plays it with the
/// example's own commands.</summary>
public class GameTests
{
	/// <summary>
	/// Receives the engine's output once Start points Engine.output at it; Logged matches
	/// substrings, so "plays miss" finds a line wherever the words sit.
	/// </summary>
	readonly List<string> log = new List<string>();

	/// <summary>
	/// The file is deleted first so a score saved by an earlier test does not leak in. A best of -1
	/// leaves no file, so no score is saved; any best from 0 up writes one, e.g. Start(1, 7) gives
	/// BestScore=7.
	/// </summary>
	void Start(int scene, int best = -1)
	{
		File.Delete("PlayerPrefs.txt");
		if (best >= 0)
			File.WriteAllText("PlayerPrefs.txt", "Dummy1=0\nBestScore=" + best);
		Engine.output = log.Add;
		Scenes.Start(scene);
	}

	/// <summary>
	/// Goes from the menu into the game; after the 2 seconds the camera is on the play field, as
	/// PlayMovesToTheGameWithTheFirstBoxAtTheOrigin checks.
	/// </summary>
	void Play()
	{
		Start(1);
		Do("click PlayButton", "wait 2");
	}

	/// <summary>
	/// Runs the commands one after another, so later ones see what earlier ones changed, such as a
	/// drag and then a wait that lets the round end.
	/// </summary>
	void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	static GameObject Named(string name) { return Scenes.Named(name); }
	static Vector3 At(string name) { return Named(name).transform.position; }
	static string Text(string name) { return Named(name).GetComponent<TextMesh>().text; }
	static MyDragBoxJenny Jenny { get { return Named("MyDragBoxJenny").GetComponent<MyDragBoxJenny>(); } }
	bool Logged(string text) { return log.Any(line => line.Contains(text)); }

	/// <summary>A w by h drag centred on the boxes in play; 0 stands for a side that holds them all.</summary>
	void Around(float w, float h, string how = "drag")
	{
		// Boxes in play are Node objects within 50 of the origin on x; boxes parked further off,
		// as Node0 at x 100 after Return, are left out. With no such box, Min throws.
		Vector3[] p = Engine.objects.Where(o => o.name.StartsWith("Node") && Math.Abs(o.transform.position.x) < 50).Select(o => o.transform.position).ToArray();
		float x0 = p.Min(v => v.x), x1 = p.Max(v => v.x), y0 = p.Min(v => v.y), y1 = p.Max(v => v.y);
		// The side is the larger span plus 1.5, a margin of 0.75 each way; for one box at the
		// origin it is 1.5, so Around(0, 0) drags from -0.75 -0.75 to 0.75 0.75.
		float side = Math.Max(x1 - x0, y1 - y0) + 1.5f, cx = (x0 + x1) / 2, cy = (y0 + y1) / 2;
		w = w == 0 ? side : w;
		h = h == 0 ? side : h;
		// Invariant formatting writes numbers with a point as decimal mark whatever the machine's
		// culture.
		Do(FormattableString.Invariant($"{how} {cx - w / 2} {cy - h / 2} {cx + w / 2} {cy + h / 2}"));
	}

	void Lose()
	{
		// A 4 by 1 drag is far from square; with the only box at the origin it runs from -2 -0.5
		// to 2 0.5, and the 3 seconds let the game over show.
		Around(4, 1);
		Do("wait 3");
	}

	[Fact]
	public void LogoLoadsTheGameAfter3Seconds()
	{
		Start(0);
		// Waiting 2.9 and then 0.2 more seconds puts the two checks on either side of the 3 second
		// mark.
		Do("wait 2.9");
		Assert.Null(Named("PlayButton"));
		Do("wait 0.2");
		// GameObject.Find returns only live objects, so this also shows that the button is active.
		Assert.NotNull(GameObject.Find("PlayButton"));
	}

	[Fact]
	public void MenuStartsWithItsScenery()
	{
		Start(1);
		float cloud = At("Clouds").x;
		Do("wait 1");
		Assert.Equal(-10, At("Main Camera").x);
		Assert.True(At("Clouds").x > cloud);
		Assert.True(Named("Sun").transform.eulerAngles.z < 0);
		Assert.Equal(1000, Named("Ground").renderer.material.renderQueue);
		Assert.Equal(0.505f, Named("MenuButton").renderer.material.GetTextureOffset("_MainTex").y);
		Assert.True(Named("Silhouette0").activeSelf);
		Assert.False(Named("Char0").activeSelf);
		Assert.False(Named("Sparkle").renderer.enabled);
		Assert.DoesNotContain(log, line => line.StartsWith("Exception"));
	}

	[Fact]
	public void PlayMovesToTheGameWithTheFirstBoxAtTheOrigin()
	{
		Play();
		Assert.Equal(new Vector3(0, 0, -10), At("Main Camera"));
		Assert.Equal(new Vector3(0, 0, -0.5f), At("Node0"));
		Assert.Equal(1, Globals.scene);
		Assert.True(Logged("BGAudio plays bg1"));
	}

	[Fact]
	public void SquareDragScoresAndADragWithNoBoxKeepsTheScore()
	{
		Play();
		Assert.True(Named("Tutorial").activeSelf);
		// A 2 by 2 square centred on the first box at the origin.
		Do("drag -1 -1 1 1", "wait 1");
		Assert.Equal("1", Text("Score"));
		Assert.Equal("100%\nPerfect!", Text("ResultText"));
		Assert.Equal(1 / 9f, Named("Tally").renderer.material.GetTextureOffset("_MainTex").x);
		Assert.False(Named("Tutorial").activeSelf);
		// This drag lies away from the box at the origin, so it catches nothing and the score
		// stays at 1.
		Do("drag 2.8 -5 3.6 -4.2", "wait 1");
		Assert.Equal("1", Text("Score"));
		Assert.True(Logged("SoundMaster plays miss"));
		Assert.False(Named("GameOverPanel").activeSelf);
	}

	[Fact]
	public void TapOnABoxShowsAnError()
	{
		Play();
		Do("click Node0");
		Assert.Equal(1.1f, Named("Node0").transform.localScale.x);
		Do("wait 1");
		Assert.Equal(1f, Named("Node0").transform.localScale.x);
		Assert.True(Logged("DynamicSound plays error"));
		Assert.Equal("0", Text("Score"));
	}

	[Fact]
	public void EightGoodRoundsBringLevelTwo()
	{
		Play();
		for (int i = 0; i < 8; i++)
		{
			// Each 2 by 2 drag is centred on the boxes in play; the longer wait after the eighth
			// round gives the level change time.
			Around(2, 2);
			Do("wait 1");
		}
		Do("wait 4");
		Assert.Equal(2, Jenny.currentLevel);
		Assert.True(Logged("SoundMaster plays levelup"));
		// Level two puts two boxes in play.
		Assert.Equal(2, Engine.objects.Count(o => o.name.StartsWith("Node") && Math.Abs(o.transform.position.x) < 50));
	}

	[Fact]
	public void FarFromSquareEndsTheGameAndKeepsTheBest()
	{
		Play();
		Do("drag -1 -1 1 1", "wait 1");
		Lose();
		Assert.True(Named("GameOverPanel").activeSelf);
		Assert.Equal("Score: 1", Text("FinalScore"));
		Assert.Equal("Best Score: 1", Text("BestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
		Assert.True(Named("NewBest").activeSelf);
		Assert.True(Logged("But im not logged in"));
	}

	[Fact]
	public void RetryStartsAgain()
	{
		Play();
		Do("drag -1 -1 1 1", "wait 1");
		Lose();
		Do("click RetryButton", "wait 2");
		Assert.False(Named("GameOverPanel").activeSelf);
		Assert.Equal("0", Text("Score"));
		Assert.Equal(1, Jenny.currentLevel);
		Assert.Equal(new Vector3(0, 0, -0.5f), At("Node0"));
	}

	[Fact]
	public void ReturnGoesBackToTheMenu()
	{
		Play();
		Do("click Return", "wait 1");
		Assert.Equal(-10, At("Main Camera").x);
		Assert.Equal(0, Globals.scene);
		Assert.Equal(100, At("Node0").x);
		Assert.True(Logged("BGAudio plays bg0"));
	}

	[Fact]
	public void BackKeyLeavesTheGameThenQuits()
	{
		Play();
		Do("key escape", "wait 1");
		Assert.Equal(-10, At("Main Camera").x);
		Assert.False(Engine.quit);
		Do("key escape");
		Assert.True(Engine.quit);
		Assert.True(Logged("QUITTING GAME"));
	}

	[Fact]
	public void BestScorePanelShowsTheSavedScoreAndTheBackKeyClosesItFirst()
	{
		// Seeds a saved best of 7, which the panel's label must show.
		Start(1, 7);
		Do("click HiScoreButton", "wait 0.5");
		Assert.Equal("7", Named("HiScoreLabel").GetComponent<UILabel>().text);
		Assert.True(Globals.hsActive);
		Assert.False(Named("MenuButtons").activeSelf);
		Do("key escape", "wait 0.1");
		Assert.False(Named("HiScorePanel").activeSelf);
		Assert.True(Named("MenuButtons").activeSelf);
		Assert.False(Globals.hsActive);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void ARecordOverAThresholdShowsTheRewardScreen()
	{
		Play();
		for (int i = 0; i < 3; i++)
		{
			Around(2, 2);
			Do("wait 1");
		}
		Lose();
		Assert.True(Named("RewardScreen").activeSelf);
		Assert.True(Named("Unlock0").activeSelf);
		Assert.Equal("Red", Text("CharName"));
		Assert.True(Named("Char0").activeSelf);
		Assert.True(Logged("SoundMaster plays reward3"));
		Assert.True(Logged("RewardScreen plays reward"));
		Do("wait 2", "click RewardClose", "wait 0.5");
		Assert.False(Named("RewardScreen").activeSelf);
	}

	[Fact]
	public void TrophiesUnlockSilentlyOnTheMenu()
	{
		Start(1, 10);
		Do("wait 0.5");
		Assert.True(Named("Char1").activeSelf);
		Assert.False(Named("Silhouette1").activeSelf);
		Assert.False(Named("Char2").activeSelf);
		Assert.False(Named("RewardScreen").activeSelf);
		// A second Start in the same test reseeds the file with the largest int and expects the
		// last trophy, Char7, to unlock with no exception.
		Start(1, int.MaxValue);
		Do("wait 0.5");
		Assert.True(Named("Char7").activeSelf);
		Assert.DoesNotContain(log, line => line.StartsWith("Exception"));
	}

	[Fact]
	public void ResetScoreClearsTheBestAndOnlyADoublePressLogsOut()
	{
		Start(1, 10);
		Do("click PostToWall", "wait 0.1", "click ResetScore", "wait 1.5");
		Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
		Assert.Contains("BestScore=0", File.ReadAllText("PlayerPrefs.txt"));
		Assert.False(Named("Char0").activeSelf);
		Assert.True(FB.IsLoggedIn);
		// Two clicks with no wait between them make the double press that logs out; the single
		// click earlier kept the login.
		Do("click ResetScore", "click ResetScore", "wait 0.1");
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void PostToWallLogsInAndPostsTheBest()
	{
		Start(1, 5);
		Do("click PostToWall");
		Assert.True(FB.IsLoggedIn);
		Assert.True(Logged("FB.Feed Best Score: 5"));
	}

	[Fact]
	public void RateOpensTheStoreAndOptionsAndRateAnswer()
	{
		Start(1);
		Do("click RateButton", "click Options", "click Rate");
		Assert.Contains("OpenURL market://details?id=YOUR_PACKAGE_NAME", log);
		Assert.Contains("OPTIONS", log);
		Assert.Contains("RATE", log);
	}

	[Fact]
	public void SixthGameOverShowsTheFullscreenAdThenEveryTenth()
	{
		Play();
		for (int i = 1; i <= 16; i++)
		{
			Lose();
			// The camera moves to y 20 only after the 6th and the 16th loss, and clicking
			// YellowPanel brings it back to 0.
			Assert.Equal(i == 6 || i == 16 ? 20 : 0, At("Main Camera").y);
			if (i == 6 || i == 16)
				Do("click YellowPanel", "wait 1");
			Assert.Equal(0, At("Main Camera").y);
			Do("click RetryButton", "wait 1.5");
		}
		Assert.True(Logged("RevMob: banner shown"));
		Assert.True(Logged("RevMob: fullscreen shown"));
	}

	[Fact]
	public void AdsSampleButtonsActAfterStartSession()
	{
		Start(4);
		Do("click Show Banner");
		Assert.False(Logged("RevMob: banner shown"));
		Do("click Start Session", "click Show Banner", "click Show Popup");
		Assert.True(Logged("RevMob: banner shown"));
		Assert.True(Logged("RevMob: popup shown"));
	}

	[Fact]
	public void ClassicModeScoresASquareDrag()
	{
		Start(2);
		Do("wait 1.5");
		Around(2, 2);
		Do("wait 1");
		Assert.Equal("1", Text("Score"));
		Assert.Equal("100%\nPerfect!", Text("ResultText"));
	}

	[Fact]
	public void TouchModeScoresASquareTouch()
	{
		Start(3);
		Do("wait 1.5");
		Around(2, 2, "touch");
		Do("wait 1");
		Assert.Equal("1", Text("Score"));
		Assert.Equal("Perfect!", Text("ResultText"));
	}

	[Fact]
	public void DraggingACurvePointMovesItAndTheLine()
	{
		Start(5);
		// The asserts allow a difference in the 3rd and 2nd decimal place, since the point's place
		// comes from float maths.
		Do("drag 0.3 0.3 0.6 0.6");
		Assert.Equal(0.6f, At("Point0").y, 3);
		Assert.Equal(320, DrawCurve.use.line.points[0].x, 2);
		Assert.Equal(480, DrawCurve.use.line.points[0].y, 2);
	}

	[Fact]
	public void ButtonsGrowOnHover()
	{
		Start(1);
		Hover("Options");
		Assert.Equal(1.1f, Named("Options").transform.localScale.x);
		Hover("PlayButton");
		Assert.Equal(1f, Named("Options").transform.localScale.x);
		Assert.Equal(1.1f, Named("PlayButton").transform.localScale.x, 3);
	}

	void Hover(string name)
	{
		// Puts the mouse over the named object's screen position without pressing, then runs one
		// short frame so the hover can take effect.
		Input.SetMouse(Camera.main.WorldToScreenPoint(At(name)), false);
		Do("wait 0.02");
	}

	[Fact]
	public void GradesFollowHowSquareTheDragIs()
	{
		Play();
		(float w, float h, string grade)[] rounds = { (8, 7.75f, "97%\nGood"), (2, 2, "100%\nPerfect!"), (2, 1.925f, "99%\nGreat!"), (2, 1.875f, "98%\nNice!"), (2, 1.825f, "97%\nDecent") };
		foreach ((float w, float h, string grade) r in rounds)
		{
			Around(r.w, r.h);
			Do("wait 1");
			Assert.Equal(r.grade, Text("ResultText"));
		}
		Assert.Equal("5", Text("Score"));
		Lose();
		// The losing text is matched by its form only: a percentage and one of four phrases.
		Assert.Matches("^[0-9]+%\n(Oh No!|Too low!|Unlucky!|Fail!)$", Text("ResultText"));
		Assert.True(Named("GameOverPanel").activeSelf);
	}

	[Fact]
	public void ABoxOnTheDragsEdgeIsOutside()
	{
		Play();
		// The box at the origin lies on the drag's left edge, x 0, and is counted as outside.
		Do("drag 0 -1 2 1", "wait 1");
		Assert.Equal("0", Text("Score"));
		Assert.True(Logged("SoundMaster plays miss"));
	}

	[Fact]
	public void ARecordGoesToFacebookWhenLoggedIn()
	{
		Start(1);
		// Posting first logs in, so the record of 1 made after that is sent as a score.
		Do("click PostToWall", "click PlayButton", "wait 2", "drag -1 -1 1 1", "wait 1");
		Lose();
		Assert.True(Logged("FB.API POST /me/scores score=1"));
	}

	[Fact]
	public void LevelsComeAt8And24AndRatingIsAskedFrom48()
	{
		Start(1, 1000);
		Do("click PlayButton", "wait 2");
		for (int round = 1; round <= 24; round++)
		{
			// Around(0, 0) drags the tight square around all boxes. After rounds 8, 16 and 24 a 5
			// second wait lets the level change, so the level is 1 through round 7, 2 through 15,
			// 3 through 23 and 4 at round 24.
			Around(0, 0);
			Do(round % 8 == 0 ? "wait 5" : "wait 1");
			Assert.Equal(round < 8 ? 1 : round < 16 ? 2 : round < 24 ? 3 : 4, Jenny.currentLevel);
		}
		Assert.Equal("48", Text("Score"));
		// An 11 wide drag is far from square and loses; with 48 points the rating request is
		// logged.
		Around(11, 0);
		Do("wait 3");
		Assert.True(Logged("UniRate: asks the player to rate the game"));
	}

	[Fact]
	public void ClassicModeResetsOnAFirstLostRound()
	{
		Start(2);
		Do("wait 1.5");
		Lose();
		// In classic mode a first lost round plays the game over sound, but instead of showing the
		// panel it resets the score to 0 and puts the boxes back near the origin.
		Assert.False(Named("GameOverPanel").activeSelf);
		Assert.True(Logged("SoundMaster plays gameover"));
		Assert.Equal("0", Text("Score"));
		Assert.InRange(At("Node0").x, -3, 3);
	}
}
