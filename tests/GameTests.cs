/*
 * Drives the game end to end: each test seeds stored values through Prefs, loads a scene with Load
 * or StartLevel, feeds lines in the host's command grammar to Run, and asserts on scene objects,
 * stored values and printed output. Time moves only by wait commands, in whole 0.02 s frames, so
 * every delay below is a frame count, and "wait 0.6" is 30 frames. The helpers build on each
 * other. StartLevel dismisses the story, Wreck rams one enemy to destruction, and CompleteLevel
 * wrecks both enemies and waits out the delay before the result panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
	static void StartLevel (int level)
	{
		Prefs.LevelNo = level;
		Load ("GamePlay");
		// The story test still sees the panel after Ok plus 0.4 s and sees it gone by 0.6 s, so
		// 0.6 s is enough for play to start.
		Run ("press Ok", "wait 0.6");
	}

	static void Wreck (string enemy, int hits = 5)
	{
		// The first 20-against-10 ram leaves a fresh enemy at 80, and five such rams wreck it. The
		// short wait gives frames for the queued removal to run.
		for (int i = 0; i < hits; i++)
			Run ("hit " + enemy + " 20 10");
		Run ("wait 0.1");
	}

	static void CompleteLevel ()
	{
		Wreck ("Enemy1");
		Wreck ("Enemy2");
		// LevelComplete appears between 2 and 5 s after the last wreck, as the unlock test pins
		// down.
		Run ("wait 5");
	}

	static string Text (string name)
	{
		return Find (name).GetComponent<Text> ().text;
	}

	static bool Shown (string name)
	{
		return Find (name) != null;
	}

	[Fact]
	public void SplashSlidesThePartsInThenLoadsTheMainMenu ()
	{
		Program.Start ();
		// 1.1 s is 55 frames, and by then Part1 sits at 150 while the images are still hidden.
		Run ("wait 1.1");
		Assert.Equal (150, Find ("Part1").transform.localPosition.x);
		Assert.False (Shown ("Image1"));
		Run ("wait 3.2");
		Assert.Equal (new float[] { 54, -30, -127 }, new[] { "Part2", "Part3", "Part4" }.Select (p => Find (p).transform.localPosition.x));
		Assert.True (Shown ("Image1") && Shown ("Image2"));
		Assert.True (Find ("Animations").GetComponent<Animation> ().IsPlaying ("ShowTextAnim"));
		// The splash still stands 8.8 s in and MainMenu's Canvas is up by 9.4 s.
		Run ("wait 4.5");
		Assert.True (Shown ("Animations"));
		Run ("wait 0.6");
		Assert.True (Shown ("Canvas"));
	}

	[Fact]
	public void LevelsPastUnlockLevelAreLockedAndALevelOpensCarSelection ()
	{
		// With UnlockLevel 3, Level1 to Level3 can be pressed. Level4 is disabled and shows the
		// lock sprite, so pressing it finds no enabled button and the level panel stays.
		Prefs.UnlockLevel = 3;
		Load ("MainMenu");
		Run ("press Play");
		Assert.True (Find ("Level3").GetComponent<Button> ().enabled);
		Assert.False (Find ("Level4").GetComponent<Button> ().enabled);
		Assert.Equal (new[] { "level", "lock" }, new[] { "Level3", "Level4" }.Select (l => Find (l).GetComponent<Image> ().sprite.name));
		Run ("press Level4");
		Assert.True (Shown ("LevelSelection"));
		Run ("press Back");
		Assert.True (Shown ("MainMenu") && !Shown ("LevelSelection"));
		Run ("press Play", "press Level3");
		Assert.Equal (3, Prefs.LevelNo);
		Assert.True (Shown ("PlayerSelection") && !Shown ("LevelSelection"));
	}

	[Fact]
	public void ShowroomShowsOneSpinningCarWithBuyOrSelect ()
	{
		// The buying test shows that buying Car2 sets Player1, so Player2 = 1 owns Car3. Car2
		// therefore offers Buy at 1000, and Car3 offers Select.
		Prefs.Player2 = 1;
		Load ("MainMenu");
		Run ("press Play", "press Level1");
		Assert.False (Shown ("Previous"));
		Run ("press Next");
		Assert.True (Shown ("Car2") && !Shown ("Car1") && Shown ("Buy") && !Shown ("Select"));
		Assert.Equal ("1000", Text ("Price"));
		Run ("press Next");
		Assert.True (Shown ("Car3") && Shown ("Select") && !Shown ("Buy") && !Shown ("Price"));
		Run ("press Next", "press Next");
		Assert.True (Shown ("Car5") && !Shown ("Next"));
		Assert.Equal ("4000", Text ("Price"));
		Run ("press Previous", "press Previous", "press Previous", "press Previous");
		Assert.True (Shown ("Car1") && Shown ("Select") && !Shown ("Previous"));
		var car = Find ("Car1").transform;
		float before = car.rotation.eulerAngles.y;
		Run ("wait 1");
		// 50 frames at timeScale 1 should turn the car 10 degrees.
		Assert.Equal (10, car.rotation.eulerAngles.y - before, 2);
	}

	[Fact]
	public void BuyingTakesThePriceOrShowsTheMessageForTwoSeconds ()
	{
		// 2500 buys Car2 at 1000 and leaves 1500, which is too little for Car3. That message stays
		// past 1.9 s and is gone by 2.1 s.
		Prefs.Score = 2500;
		Load ("MainMenu");
		Run ("press Play", "press Level1", "press Next", "press Buy");
		Assert.Equal (new[] { 1500, 1 }, new[] { Prefs.Score, Prefs.Player1 });
		Assert.True (Shown ("Select") && !Shown ("Buy"));
		Run ("press Next", "press Buy");
		Assert.Equal (new[] { 1500, 0 }, new[] { Prefs.Score, Prefs.Player2 });
		Assert.Equal ("Your current money (1500) is less than the price", Text ("Message"));
		Run ("wait 1.9");
		Assert.True (Shown ("Message"));
		Run ("wait 0.2");
		Assert.False (Shown ("Message"));
	}

	[Fact]
	public void SelectingACarStoresItAndLoadsTheLevelAfterTheBar ()
	{
		// Owning Car2 lets Select store PlayerNo 2. The bar is half full at 1 s and the level is
		// loaded by 2.1 s.
		Prefs.Player1 = 1;
		Load ("MainMenu");
		Run ("press Play", "press Level1", "press Next", "press Select");
		Assert.Equal (2, Prefs.PlayerNo);
		Run ("wait 1");
		Assert.Equal (0.5, Find ("Fill").GetComponent<Image> ().fillAmount, 1);
		Run ("wait 1.1");
		Assert.True (Shown ("Player2") && Shown ("Level1") && !Shown ("Player1"));
	}

	[Fact]
	public void LevelStartPlacesTheChosenCarInTheStoredLevel ()
	{
		Prefs.LevelNo = 3;
		Prefs.PlayerNo = 4;
		// With Sound 0 the test expects AudioListener.pause to be set, the banner hidden and an
		// interstitial shown on arrival.
		Prefs.Sound = 0;
		Load ("GamePlay");
		var car = Find ("Player4").transform;
		Assert.True (Shown ("Level3") && !Shown ("Level1") && !Shown ("Player1"));
		Assert.Contains (car.position.x, new float[] { 20, 40, 60 });
		Assert.Same (car, Object.FindObjectOfType<RCC_Camera> ().playerCar);
		Assert.Same (car, Object.FindObjectOfType<RCC_AIWaypointsContainer> ().target);
		// Exactly one fence is shown, and the ground material carries its number: Fence2 goes with
		// Ground2.
		string fence = new[] { "Fence1", "Fence2", "Fence3" }.Single (Shown);
		Assert.Equal ("Ground" + fence.Substring (5), Find ("Ground").GetComponent<MeshRenderer> ().material.name);
		Assert.True (AudioListener.pause);
		Assert.Equal ("ad: banner hidden", LastLine ("ad: banner"));
		Assert.Contains ("ad: interstitial interstitial-unit shown", output.ToString ());
	}

	[Fact]
	public void StoryFreezesPlayUntilOkSlidesItOut ()
	{
		Prefs.LevelNo = 2;
		Load ("GamePlay");
		Run ("wait 1");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("Level 2: wreck every enemy car.", Text ("StoryText"));
		Run ("press Ok", "wait 0.4");
		Assert.True (Shown ("Story"));
		Run ("wait 0.2");
		Assert.False (Shown ("Story"));
		Assert.Equal (1, Time.timeScale);
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void CountdownRunsOncePlayStartsAndCompletesTheLevel ()
	{
		Prefs.LevelNo = 4;
		Load ("GamePlay");
		Run ("wait 1");
		// Before Ok the clock already reads 02:59. Ok plus 2 s gives 02:57, and 181 s more runs
		// past the three minutes.
		Assert.Equal ("02:59", Text ("Minutes") + ":" + Text ("Seconds"));
		Run ("press Ok", "wait 2");
		Assert.Equal ("02:57", Text ("Minutes") + ":" + Text ("Seconds"));
		Run ("wait 181");
		Assert.True (Shown ("LevelComplete") && !Shown ("Timer"));
	}

	[Fact]
	public void RammingFasterDamagesTheEnemyInSlowMotionAndAWreckPays ()
	{
		StartLevel (1);
		var enemy = Find ("Enemy1").GetComponent<Enemy> ();
		// A faster ram takes the enemy to 80, scores 5 and slows time to 0.4, which is back to 1
		// after 2.6 s. Four more rams wreck the enemy: 5 rams × 5 plus 50 for the wreck gives 75.
		Run ("hit Enemy1 20 10");
		Assert.Equal (80, enemy.health);
		Assert.Equal ("5", Text ("Score"));
		Assert.Equal (0.4f, Time.timeScale);
		Run ("wait 2.6");
		Assert.Equal (1, Time.timeScale);
		Wreck ("Enemy1", 4);
		Assert.False (Shown ("Enemy1"));
		Assert.True (Shown ("Wreck(Clone)"));
		Assert.Equal (5 * 5 + 50, Prefs.Score);
	}

	[Fact]
	public void RammingRulesForTiesSpeedsAndAFasterEnemy ()
	{
		StartLevel (1);
		var enemy = Find ("Enemy1").GetComponent<Enemy> ();
		var player = Find ("Player1").GetComponent<Player> ();
		// A tie still costs 20, a 60-against-10 ram only 10 more, and the score then totals 9.
		// Faster enemies cost the player 5 and then 3 without touching the enemy.
		Run ("hit Enemy1 10 10");
		Assert.Equal (80, enemy.health);
		Run ("hit Enemy1 60 10");
		Assert.Equal (70, enemy.health);
		Assert.Equal (5 + 4, Prefs.Score);
		Run ("hit Enemy1 10 20");
		Assert.Equal (95, player.health);
		Run ("hit Enemy1 10 60");
		Assert.Equal (92, Find ("Health").GetComponent<Slider> ().value);
		Assert.Equal (70, enemy.health);
	}

	[Fact]
	public void InLevelsFiveAndNineAHitFreesTheEnemyAndAWreckPaysDouble ()
	{
		StartLevel (9);
		var enemy = Find ("Enemy2");
		Assert.False (enemy.GetComponent<RCC_CarControllerV3> ().canControl);
		// In level 9 the test expects the first ram to free the enemy and the wreck to pay 100
		// instead of 50.
		Run ("hit Enemy2 20 10");
		Assert.True (enemy.GetComponent<RCC_CarControllerV3> ().canControl);
		Assert.False (enemy.isStatic);
		Wreck ("Enemy2", 4);
		Assert.Equal (5 * 5 + 100, Prefs.Score);
	}

	[Fact]
	public void InLevelsFourAndEightOneHitIsFatalAndStopsTheCountdown ()
	{
		StartLevel (8);
		// In level 8 even a slower ram removes the player. The seconds then freeze, and "Game Over
		// Function" is printed exactly once.
		Run ("hit Enemy1 2 10", "wait 0.1");
		Assert.False (Shown ("Player1"));
		string clock = Text ("Seconds");
		Run ("wait 10");
		Assert.Equal (clock, Text ("Seconds"));
		Assert.True (Shown ("GameOver"));
		Assert.Single (output.ToString ().Split ('\n'), l => l.Trim () == "Game Over Function");
		StartLevel (4);
		// Level 4 also ends after one faster ram, and no points are stored.
		Run ("hit Enemy1 20 10", "wait 3.1");
		Assert.True (Shown ("GameOver"));
		Assert.Equal (0, Prefs.Score);
	}

	[Fact]
	public void AWreckedPlayerSendsEnemiesBackAndGameOverShowsThreeSecondsLater ()
	{
		StartLevel (1);
		// Twenty rams by a much faster enemy wreck the player, and both enemies are then expected
		// to follow waypoints.
		for (int i = 0; i < 20; i++)
			Run ("hit Enemy1 2 30");
		Run ("wait 0.1");
		Assert.False (Shown ("Player1"));
		Assert.All (new[] { "Enemy1", "Enemy2" }, e => Assert.Equal (RCC_AICarController.AIType.FollowWaypoints, Find (e).GetComponent<RCC_AICarController> ()._AIType));
		// 2.9 s after the wreck GameOver is still hidden, and at 3.1 s it shows with time frozen.
		Run ("wait 2.8");
		Assert.False (Shown ("GameOver"));
		Run ("wait 0.2");
		Assert.True (Shown ("GameOver") && !Shown ("GamePlay"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TheLastWreckRaisesTheUnlockAndShowsLevelComplete ()
	{
		// Only beating the highest unlocked level raises the unlock, here from 2 to 3.
		Prefs.UnlockLevel = 2;
		StartLevel (2);
		Wreck ("Enemy1");
		Wreck ("Enemy2");
		Assert.Equal (3, Prefs.UnlockLevel);
		Run ("wait 2");
		Assert.False (Shown ("LevelComplete"));
		Run ("wait 3");
		Assert.True (Shown ("LevelComplete") && Shown ("Next"));
	}

	[Fact]
	public void OlderLevelsKeepTheUnlockLevelTenHidesNextAndLateGameOverShowsNothing ()
	{
		Prefs.UnlockLevel = 3;
		StartLevel (1);
		CompleteLevel ();
		// Level 10 with UnlockLevel 3 keeps 3 and shows no Next button.
		StartLevel (10);
		Wreck ("Enemy1");
		Wreck ("Enemy2", 4);
		Run ("hit Enemy2 20 10");
		// A GameOver called right after the winning wreck must not replace LevelComplete.
		Object.FindObjectOfType<GameManager> ().GameOver ();
		Run ("wait 8");
		Assert.Equal (3, Prefs.UnlockLevel);
		Assert.True (Shown ("LevelComplete") && Shown ("Replay") && !Shown ("Next"));
		Assert.False (Shown ("GameOver"));
	}

	[Fact]
	public void ACoinPaysFiftyAndComesBackThreeSecondsLater ()
	{
		StartLevel (1);
		var coin = Find ("Coin");
		float before = coin.transform.rotation.eulerAngles.z;
		Run ("wait 1");
		// The coin turns 100 degrees in 1 s, and taking it scores 50. It is gone at 2.9 s and back
		// by 3.1 s.
		Assert.Equal (100, coin.transform.rotation.eulerAngles.z - before, 1);
		Run ("coin Coin");
		Assert.Equal ("50", Text ("Score"));
		Run ("wait 2.9");
		Assert.False (coin.activeSelf);
		Run ("wait 0.2");
		Assert.True (coin.activeSelf);
	}

	[Fact]
	public void PauseFreezesWithAdsResumeAndMainMenuRestoreTime ()
	{
		StartLevel (1);
		Run ("press Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("Paused") && !Shown ("GamePlay"));
		Assert.Equal ("ad: banner shown", LastLine ("ad: banner"));
		Assert.Contains ("ad: interstitial video-unit shown", output.ToString ());
		Run ("press Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Shown ("GamePlay") && !Shown ("Paused"));
		Assert.Equal ("ad: banner hidden", LastLine ("ad: banner"));
		// One 0.02 s frame lets the queued load run, since LoadPending is the first step of a
		// frame.
		Run ("press Pause", "press MainMenu", "wait 0.02");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Shown ("Canvas"));
	}

	[Fact]
	public void ReplayReloadsTheLevelAndNextPlaysTheFollowingOne ()
	{
		StartLevel (1);
		CompleteLevel ();
		// Replay reloads the same level with its story shown again.
		Run ("press Replay", "wait 0.02");
		Assert.True (Shown ("Level1") && Shown ("Story") && !Shown ("LevelComplete"));
		Run ("press Ok", "wait 0.6");
		CompleteLevel ();
		Run ("press Next", "wait 0.02");
		Assert.Equal (2, Prefs.LevelNo);
		Assert.True (Shown ("Level2") && !Shown ("Level1"));
	}

	[Fact]
	public void LinksOpenTheirURLs ()
	{
		StartLevel (1);
		Run ("press Pause", "press MoreGames", "press Rate", "press Resume");
		CompleteLevel ();
		Run ("press Gmail", "press Facebook", "press Twitter");
		// Trim drops a trailing carriage return, and Substring(10) drops the "open URL: " prefix.
		// The links are expected in the order pressed.
		var urls = output.ToString ().Split ('\n').Where (l => l.StartsWith ("open URL: ")).Select (l => l.Trim ().Substring (10));
		Assert.Equal (new[] { "https://example.com/more-games", "https://example.com/rate", "mailto:?subject=Car%20combat&body=https://example.com",
			"https://www.facebook.com/sharer/sharer.php?u=https://example.com", "https://twitter.com/intent/tweet?url=https://example.com" }, urls);
	}

	[Fact]
	public void TestingModePlaysAndStoresTheTestLevel ()
	{
		// The builder sets testing and testLevel before any Awake runs, because scripts are woken
		// only after the builder returns.
		Engine.AddScene ("Testing", () => {
			Scenes.GamePlay ();
			var levelManager = Object.FindObjectOfType<LevelManager> ();
			levelManager.testing = true;
			levelManager.testLevel = 7;
		});
		Load ("Testing");
		Assert.True (Shown ("Level7") && !Shown ("Level1"));
		Assert.Equal (7, Prefs.LevelNo);
	}
}
