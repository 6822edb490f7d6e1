/*
 * xUnit tests that play the game's scenes through text commands and then check the resulting scene
 * objects, PlayerPrefs values and printed plugin calls. xUnit makes a new instance for each test,
 * so the constructor sends Console output to a fresh writer and rebuilds the host before every
 * test. Run passes each command to Host.Run and returns the whole output captured so far. Obj and
 * Digits then look up objects by name. Console.SetOut, Engine.objects, PlayerPrefs and static
 * counters such as ScoreDisplayer's fields are shared across the process, which is why the
 * assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the example's scene on a reset engine and plays it through its commands.</summary>
public class GameTests
{
	/// <summary>
	/// One throw: wait until the ball is ready, swipe 500 px upward, then wait long enough for the
	/// next ball to come in. Round picks Casual and makes three throws, which uses all three balls
	/// and ends the round on the result screen.
	/// </summary>
	const string Throw = "wait 1.2; swipe 240 100 240 600; wait 3.2;";
	const string Round = "click Casual;" + Throw + Throw + Throw;
	/// <summary>
	/// Collects all output of one test; Contains checks therefore also see text printed by earlier
	/// Run calls in the same test.
	/// </summary>
	readonly StringWriter mOut = new ();

	public GameTests ()
	{
		Console.SetOut (mOut);
		Host.Build ();
	}

	/// <summary>Runs the commands, split at ';', and returns all that was printed so far.</summary>
	string Run (string _commands)
	{
		// Pieces are passed to Host.Run untrimmed, so they keep leading spaces, and a trailing ';'
		// as in Run (Throw) passes an empty last piece.
		foreach (var tCommand in _commands.Split (';')) Host.Run (tCommand);
		return mOut.ToString ();
	}

	/// <summary>
	/// A null result is taken to mean the object is absent, as in the Assert.Null checks. Digits
	/// relies on this: missing slots add nothing to the joined string, so "1" means only one slot
	/// is shown.
	/// </summary>
	static GameObject Obj (string _name) => GameObject.Find (_name);

	/// <summary>The sprites shown in the active digit slots NAME0, NAME1, ...</summary>
	static string Digits (string _name, int _count) => string.Concat (Enumerable.Range (0, _count).Select (i => Obj (_name + i)?.GetComponent<SpriteRenderer> ().sprite.name));

	[Fact]
	public void StartShowsTheTitleWithBannerPulsesAndLevelLock ()
	{
		var tOut = Run ("wait 1; click Level");
		// The start scene sets 60 fps and a 480x800 screen; the G key later changes the screen to
		// 640x1136.
		Assert.Equal ((60, 480, 800), (Application.targetFrameRate, Screen.width, Screen.height));
		Assert.Contains ("AdMob createBanner smartBanner BottomCenter\nAdMob hideBanner False", tOut);
		// Both mode buttons pulse in scale, so after one second their x scale is away from 1.
		Assert.NotEqual (1f, Obj ("casual").transform.localScale.x);
		Assert.NotEqual (1f, Obj ("level").transform.localScale.x);
		// With no stored best score, clicking Level leaves the lock and the title in place. The
		// level tests store BestScore 1 before clicking Level.
		Assert.NotNull (Obj ("levelModeLock"));
		Assert.NotNull (Obj ("WNDTitle(Clone)"));
	}

	[Fact]
	public void ChoosingCasualOpensPlayAndTheTutorialGoesOnALongSwipe ()
	{
		Run ("click Casual; wait 2.4");
		Assert.Null (Obj ("WNDTitle(Clone)"));
		Assert.NotNull (Obj ("WNDPlay(Clone)"));
		// The tutorial is not shown 2.4 s after Casual. A 100 px swipe at 2.6 s brings it up, and
		// a 500 px swipe removes it.
		Assert.Null (Obj ("Tutorial(Clone)"));
		Run ("wait 0.2; swipe 240 100 240 200");
		Assert.NotNull (Obj ("Tutorial(Clone)"));
		Run ("swipe 240 100 240 600");
		Assert.Null (Obj ("Tutorial(Clone)"));
	}

	[Fact]
	public void ASwipeThrowsTheBallAndTheNextOneComes ()
	{
		Run ("click Casual; wait 1.2");
		var tFirst = Obj ("Ball(Clone)");
		Assert.Equal (1f, tFirst.transform.localScale.x);
		// The hit against can1 ends the flight: the ball stops between z -9 and 19 and stays there
		// after 4 s, and the ball counter drops from 3 to 2.
		Run ("swipe 240 100 240 600; wait 0.3; hit Ball(Clone) can1");
		var tStop = tFirst.transform.position;
		Assert.InRange (tStop.z, -9f, 19f);
		Assert.Equal ("normal", tFirst.transform.renderer.material.name);
		Assert.Equal ("2", Digits ("Ball", 2));
		Run ("wait 4");
		Assert.Equal (tStop, tFirst.transform.position);
		var tSecond = Engine.objects.Last (g => g.name == "Ball(Clone)");
		// The second ball uses the "force" material. After its throw, Rotar is active and the ball
		// travels to z 19-20, and the message announces the last ball.
		Assert.Equal ("force", tSecond.transform.renderer.material.name);
		Run ("swipe 240 100 240 600; wait 1.2");
		Assert.True (tSecond.GetComponent<ballMover> ().Rotar.activeSelf);
		Assert.InRange (tSecond.transform.position.z, 19f, 20f);
		Run ("wait 2");
		Assert.Equal ("Last Ball", Obj ("Message").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void CansScoreOnceWhenOutOfViewOrHitOutsideTheirBand ()
	{
		// Two "out" events for can1 score only once, and a floor hit on can2 in its starting
		// position scores nothing, so the points show "1".
		Run ("click Casual; wait 0.1; out can1; out can1; hit can2 floor");
		Assert.Equal ("1", Digits ("Point", 4));
		Run ("hit can4 Ball(Clone)");
		var tBody = Obj ("can4").transform.rigidbody;
		Assert.False (tBody.isKinematic);
		Assert.True (tBody.useGravity);
		// The SideObj hit moves can3 down to local y -95, outside its band, so the floor hit that
		// follows scores the second point and plays the can's sound.
		Run ("hit can3 SideObj");
		Assert.Equal (-95f, Obj ("can3").transform.localPosition.y);
		Run ("hit can3 floor");
		Assert.Equal ("2", Digits ("Point", 4));
		Assert.True (Obj ("can3").transform.audio.isPlaying);
	}

	[Fact]
	public void ACasualRoundEndsWithScoreAndBestAndUnlocksLevelMode ()
	{
		// Knocking one can out over three throws gives score 1, which becomes the best score and
		// is saved. Going back to the title then removes the level-mode lock.
		Run ("click Casual;" + Throw + "out can1;" + Throw + Throw);
		Assert.Equal ("1", Digits ("Score", 4));
		Assert.Equal ("1", Digits ("Best", 4));
		Assert.Equal (1, PlayerPrefs.GetInt ("BestScore"));
		Run ("click Retry; wait 0.1");
		Assert.NotNull (Obj ("WNDTitle(Clone)"));
		Assert.Null (Obj ("levelModeLock"));
	}

	[Fact]
	public void ALevelRoundGivesStarsByBallsUsed ()
	{
		PlayerPrefs.SetInt ("BestScore", 1);
		// One throw with all four cans out ranks Excellent, fills all three stars and stores 3 for
		// Level1.
		Run ("wait 0.1; click Level; wait 1.2; swipe 240 100 240 600; out can1; out can2; out can3; out can4; wait 8");
		Assert.Equal ("Excellent", Obj ("LevelRankStatus").GetComponent<TextMesh> ().text);
		Assert.All (new[] { "Star1", "Star2", "Star3" }, s => Assert.Equal (1f, Obj (s).transform.localScale.x));
		Assert.Equal (3, PlayerPrefs.GetInt ("Level1"));
	}

	[Fact]
	public void PauseFreezesTimeAndResumeBringsItBack ()
	{
		Run ("click Casual; click Pause");
		// The platform keeps its position for 1.5 s while paused. Resume restores timeScale 1, and
		// the pause board moves back out to x 4.
		var tPlatform = Obj ("platfrom").transform.position;
		Run ("wait 1.5");
		Assert.Equal (tPlatform, Obj ("platfrom").transform.position);
		Assert.Null (Obj ("ScoreDisplayer"));
		Assert.NotNull (Obj ("BlackBackground"));
		Assert.Equal (Vector3.zero, Obj ("PauseBoard").transform.position);
		Run ("click Resume; wait 1.5");
		Assert.Equal (1f, Time.timeScale);
		Assert.NotNull (Obj ("ScoreDisplayer"));
		Assert.Null (Obj ("BlackBackground"));
		Assert.Equal (4f, Obj ("PauseBoard").transform.position.x);
	}

	[Fact]
	public void RetryReturnsWithAnInterstitialEveryThirdTimeAndTheBannerRefreshes ()
	{
		for (int i = 1; i <= 3; i++) {
			var tOut = Run (Round + "click Retry");
			Assert.NotNull (Obj ("WNDTitle(Clone)"));
			// Output accumulates over the loop, so the i == 3 check also proves that no
			// interstitial was displayed after the first or second retry.
			Assert.Contains ("AdMob requestInterstital", tOut);
			Assert.Equal (i == 3, tOut.Contains ("AdMob displayInterstital"));
		}
		Assert.DoesNotContain ("refreshAd", mOut.ToString ());
		// The banner is not refreshed during the three rounds; it refreshes only after 300 s have
		// passed, when Casual is clicked.
		Assert.Contains ("AdMob refreshAd", Run ("wait 300; click Casual"));
	}

	[Fact]
	public void RankShowsTheIndicatorThenSignsInOrRefreshes ()
	{
		// The first Rank click authenticates and places the Indicator at (0, 0, -9); a second
		// click refreshes instead.
		Assert.Contains ("GameManager Authenticate", Run ("click Rank"));
		Assert.Equal (new Vector3 (0, 0, -9), Obj ("Indicator").transform.position);
		Assert.Contains ("GameManager Refresh", Run ("click Rank"));
	}

	[Fact]
	public void MoreOpensTheStore () =>
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=Example+Games", Run ("click More"));

	[Fact]
	public void FacebookOnTheResultInitialisesFacebook () =>
		Assert.Contains ("Facebook Init", Run (Round + "click Facebook"));

	[Fact]
	public void GSavesNumberedScreenshots ()
	{
		// After two presses the stored "number" is 2, and a file numbered 1 exists for the
		// 640x1136 size.
		Run ("key G; key G");
		Assert.Equal ((640, 1136), (Screen.width, Screen.height));
		Assert.True (File.Exists ("ScreenShot-640X1136-1.png"));
		Assert.Equal (2, PlayerPrefs.GetInt ("number"));
	}

	[Fact]
	public void SoundPlaysStopsAndReports ()
	{
		Sound.Play (Sound.eSND.CUP, 0.5f, 0.3f);
		Sound.Play (Sound.eSND.BOMB);
		Assert.True (Sound.IsPlaying (Sound.eSND.CUP));
		// The test expects the second Play argument to be read back as the current time (0.5) and
		// the third as the volume (0.3); the CUP clip is 4 s long.
		Assert.Equal ((0.5f, 0.3f, 4f), (Sound.GetCurrTime (Sound.eSND.CUP), Sound.GetVolume (Sound.eSND.CUP), Sound.GetLength (Sound.eSND.CUP)));
		Sound.SetVolume (Sound.eSND.BOMB, 0.7f);
		Assert.Equal (0.7f, Sound.GetVolume (Sound.eSND.BOMB));
		Sound.Stop (Sound.eSND.CUP);
		Assert.False (Sound.IsPlaying (Sound.eSND.CUP));
		Sound.StopAll ();
		Assert.False (Sound.IsPlaying (Sound.eSND.BOMB));
	}

	[Fact]
	public void SceneEffectsRun ()
	{
		Run ("click Casual");
		// Right after Casual, the fan collider is off, Target1 is hidden and the sign swings at
		// half speed; 0.9 s later the fan collides and turns.
		Assert.False (Obj ("fan").transform.collider.enabled);
		Assert.False (Obj ("Target1").transform.renderer.enabled);
		Assert.Equal (0.5f, Obj ("sign").transform.animation["swing"].speed);
		Run ("wait 0.9");
		Assert.True (Obj ("fan").transform.collider.enabled);
		Assert.True (Obj ("fan").transform.eulerAngles.y > 0);
		Assert.Equal (-2.4f, Obj ("xtraPopUp").transform.localScale.x);
		Assert.NotEqual (0f, Obj ("Background").transform.renderer.material.GetTextureOffset ("_MainTex").x);
		// The first wall hit fades the popup and moves the wall off (0, 5, 25); a second hit 1 s
		// later puts the wall back, and the popup is destroyed 0.55 s after that.
		Run ("wait 1.5; hit wall Ball(Clone)");
		Assert.True (Obj ("xtraPopUp").transform.renderer.material.color.a < 1);
		Assert.NotEqual (new Vector3 (0, 5, 25), Obj ("wall").transform.position);
		Run ("wait 1; hit wall Ball(Clone)");
		Assert.Equal (new Vector3 (0, 5, 25), Obj ("wall").transform.position);
		Run ("wait 0.55");
		Assert.Null (Obj ("xtraPopUp"));
		// The platform moves back and forth, near x 3 at one moment and near x -3 two seconds
		// later.
		Assert.InRange (Obj ("platfrom").transform.position.x, 2.8f, 3f);
		Run ("wait 2");
		Assert.InRange (Obj ("platfrom").transform.position.x, -3f, -2.8f);
	}

	[Fact]
	public void DigitsFillFromTheRightAndClampAtTheirSlots ()
	{
		PlayerPrefs.SetInt ("BestScore", 12345);
		Run ("click Casual");
		// Values too large for the slots are clamped: 10000 points show as 9999 in four slots, and
		// 150 balls show as 99 in two.
		ScoreDisplayer.pointsGainedCount = 10000;
		ScoreDisplayer.ballsLeftCount = 150;
		Obj ("ScoreDisplayer").GetComponent<ScoreDisplayer> ().ShowChangedBallCount ();
		Run ("wait 0.1");
		Assert.Equal (("9999", "99"), (Digits ("Point", 4), Digits ("Ball", 2)));
		ScoreDisplayer.pointsGainedCount = 57;
		ScoreDisplayer.ballsLeftCount = 1;
		// With one ball left, one throw ends the round. Score 57 is shown; the best shows as 9999,
		// but the stored 12345 is kept because 57 is lower.
		Run (Throw);
		Assert.Equal (("57", "9999"), (Digits ("Score", 4), Digits ("Best", 4)));
		Assert.Equal (12345, PlayerPrefs.GetInt ("BestScore"));
	}

	[Fact]
	public void ShortOrDownwardSwipesThrowNothing ()
	{
		// A 100 px upward swipe and a downward swipe both throw nothing, so no ball is used and
		// the counter stays at 3.
		Run ("click Casual; wait 1.2; swipe 240 100 240 200; swipe 240 600 240 100");
		Assert.Equal (0, BallControl.ballUsedCount);
		Assert.Equal ("3", Digits ("Ball", 2));
	}

	[Fact]
	public void LevelStarsFallWithBallsUsedAndNoneWhileACanIsLeft ()
	{
		PlayerPrefs.SetInt ("BestScore", 1);
		// All cans go out only after two wasted throws, so three balls are used, which ranks Nice
		// and stores 1 for Level1.
		Run ("wait 0.1; click Level;" + Throw + Throw + "out can1; out can2; out can3; out can4;" + Throw + "wait 2.5");
		Assert.Equal ("Nice", Obj ("LevelRankStatus").GetComponent<TextMesh> ().text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level1"));
		var tCard = Obj ("LevelScoreCard");
		// Toggling the card off and on and then calling ShowStars (3) directly fills Star3 within
		// 2.5 s.
		tCard.SetActive (false);
		tCard.SetActive (true);
		tCard.GetComponent<starDisplayController> ().ShowStars (3);
		Run ("wait 2.5");
		Assert.Equal (1f, Obj ("Star3").transform.localScale.x);
		// Three throws that leave the cans standing rank No Star, show no stars and store -1 for
		// Level1.
		Run ("click LevelRetry; click Level;" + Throw + Throw + Throw + "wait 2.5");
		Assert.Equal ("No Star", Obj ("LevelRankStatus").GetComponent<TextMesh> ().text);
		Assert.Equal (0f, Obj ("Star1").transform.localScale.x);
		Assert.Equal (-1, PlayerPrefs.GetInt ("Level1"));
	}
}
