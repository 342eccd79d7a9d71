// The scenes Splash, MainMenu and GamePlay, built in code in build order, with every field that a
// script reads set as Unity's inspector would. Art is blank placeholders that only have a name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Build order gives the indexes Splash 0, MainMenu 1 and GamePlay 2, which
	/// Application.LoadLevel(int) and loadedLevel use. AddScene ignores a name it already has, so
	/// calling Register again keeps the first builders.
	/// </summary>
	public static void Register ()
	{
		Engine.AddScene ("Splash", Splash);
		Engine.AddScene ("MainMenu", MainMenu);
		Engine.AddScene ("GamePlay", GamePlay);
	}

	/// <summary>
	/// The object joins the scene's list as soon as it is constructed. SetActive wakes no script
	/// while a builder runs, because Engine.Wake returns early then, and LoadPending wakes the
	/// active roots once the builder ends.
	/// </summary>
	static GameObject Make (string name, GameObject parent, bool active = true, params Type[] components)
	{
		var o = new GameObject (name, components);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Adding the click as a listener takes the place of the inspector's onClick wiring, and
	/// Program.Press invokes it.
	/// </summary>
	static Button MakeButton (string name, GameObject parent, Action click, bool active = true)
	{
		var button = Make (name, parent, active).AddComponent<Button> ();
		button.onClick.AddListener (click);
		return button;
	}

	static Text MakeText (string name, GameObject parent, bool active = true)
	{
		return Make (name, parent, active).AddComponent<Text> ();
	}

	public static void Splash ()
	{
		// Part1 to Part4 get a RectTransform as their transform. Image1 and Image2 start inactive,
		// and the splash test expects them to appear only after the parts have moved.
		var animations = Make ("Animations", null).AddComponent<Animations> ();
		var o = animations.gameObject;
		animations.part1 = Make ("Part1", o, true, typeof (RectTransform));
		animations.part2 = Make ("Part2", o, true, typeof (RectTransform));
		animations.part3 = Make ("Part3", o, true, typeof (RectTransform));
		animations.part4 = Make ("Part4", o, true, typeof (RectTransform));
		animations.img1 = Make ("Image1", o, false);
		animations.img2 = Make ("Image2", o, false);
		// This Animation sits on the same object as the script; the test checks that its IsPlaying
		// reports "ShowTextAnim".
		animations.myAnim = o.AddComponent<Animation> ();
	}

	public static void MainMenu ()
	{
		// One Canvas holds both selection scripts, plus one AudioSource and one click clip that
		// they share. The main panel starts active and the two selection panels start hidden.
		var canvas = Make ("Canvas", null);
		var levelSelection = canvas.AddComponent<LevelSelection> ();
		var playerSelection = canvas.AddComponent<PlayerSelection> ();
		var audio = canvas.AddComponent<AudioSource> ();
		var click = new AudioClip { name = "click" };
		var mainMenu = Make ("MainMenu", canvas);
		var levels = Make ("LevelSelection", canvas, false);
		var players = Make ("PlayerSelection", canvas, false);
		// Play only swaps the two panels and calls no script.
		MakeButton ("Play", mainMenu, () => { mainMenu.SetActive (false); levels.SetActive (true); });

		// The buttons are Level1 to Level10, each with a "level" sprite. The lambda's own n passes
		// the level number to PressLevel, starting at 1, while its array index is n - 1.
		levelSelection.level = Enumerable.Range (1, 10).Select (n => {
			var button = MakeButton ("Level" + n, levels, () => levelSelection.PressLevel (n));
			button.gameObject.AddComponent<Image> ().sprite = new Sprite { name = "level" };
			return button;
		}).ToArray ();
		// Both selection panels have a button named Back, and the one under the hidden panel is
		// skipped by Program.Press.
		MakeButton ("Back", levels, levelSelection.Back);
		levelSelection.dailLevelSelection = levels;
		levelSelection.dailPlayerSelection = players;
		levelSelection.mainMenu = mainMenu;
		levelSelection.audioSource = audio;
		levelSelection.buttonSound = click;
		levelSelection.lockSprite = new Sprite { name = "lock" };

		// Car1 to Car5 each carry RotateCar, and only Car1 starts active.
		playerSelection.players = Enumerable.Range (1, 5).Select (n => Make ("Car" + n, players, n == 1, typeof (RotateCar))).ToArray ();
		playerSelection.buttonNext = MakeButton ("Next", players, playerSelection.Next);
		// Previous and Buy start hidden, as do the Price and Message texts below.
		playerSelection.buttonPrevious = MakeButton ("Previous", players, playerSelection.Previous, false);
		playerSelection.buttonBuy = MakeButton ("Buy", players, playerSelection.BuyCar, false);
		playerSelection.buttonSelect = MakeButton ("Select", players, playerSelection.PressPlayer);
		MakeButton ("Back", players, playerSelection.Back);
		playerSelection.txtPrice = MakeText ("Price", players, false);
		// priceObj is the Price text's own object, so hiding it hides the text.
		playerSelection.priceObj = playerSelection.txtPrice.gameObject;
		playerSelection.message = MakeText ("Message", players, false);
		playerSelection.dailPlayerSelection = players;
		playerSelection.dailLevelSelection = levels;
		playerSelection.audioSouce = audio;
		playerSelection.buttonSound = click;

		// The loading panel starts hidden and its Fill image starts empty. The selection test
		// expects the fill to read about 0.5 after 1 s.
		playerSelection.loading = Make ("Loading", canvas, false);
		var fill = Make ("Fill", playerSelection.loading).AddComponent<Image> ();
		fill.fillAmount = 0;
		playerSelection.loading.AddComponent<Loading> ().fillImag = fill;
	}

	public static void GamePlay ()
	{
		// GameManager, LevelManager and Story share one root object, and GameManager is given the
		// LevelManager directly.
		var manager = Make ("GameManager", null);
		var gm = manager.AddComponent<GameManager> ();
		var levelManager = manager.AddComponent<LevelManager> ();
		var story = manager.AddComponent<Story> ();
		gm.audioSource = manager.AddComponent<AudioSource> ();
		gm.buttonSound = new AudioClip { name = "click" };
		gm.levelManager = levelManager;

		// There is one ground renderer with three ground materials and three fences, and every
		// fence starts inactive. The level-start test expects exactly one fence shown, with
		// GroundN matching FenceN.
		var environment = Make ("Environment", null).AddComponent<Environment> ();
		environment.myGround = Make ("Ground", environment.gameObject).AddComponent<MeshRenderer> ();
		environment.groundMaterials = Enumerable.Range (1, 3).Select (n => new Material { name = "Ground" + n }).ToArray ();
		environment.fences = Enumerable.Range (1, 3).Select (n => Make ("Fence" + n, environment.gameObject, false)).ToArray ();

		Make ("Camera", null, true, typeof (RCC_Camera));
		Make ("Waypoints", null, true, typeof (RCC_AIWaypointsContainer));
		// The tests match printed lines against these fixed ids and links.
		var ads = Make ("Ads", null).AddComponent<AdCaller> ();
		ads.bannerId = "banner-unit";
		ads.interstitialId = "interstitial-unit";
		ads.videoId = "video-unit";
		ads.moreGamesURL = "https://example.com/more-games";
		ads.rateUsURL = "https://example.com/rate";
		ads.gmailURL = "mailto:?subject=Car%20combat&body=https://example.com";
		ads.facebookURL = "https://www.facebook.com/sharer/sharer.php?u=https://example.com";
		ads.twitterURL = "https://twitter.com/intent/tweet?url=https://example.com";

		// Prefabs, kept inactive: Instantiate makes their clones.
		var spark = Make ("Spark", null, false);
		var wreck = Make ("Wreck", null, false);

		// The HUD is named GamePlay and starts inactive, like the three result panels.
		var hud = Make ("GamePlay", null, false);
		MakeButton ("Pause", hud, gm.BtnPause);
		var score = MakeText ("Score", hud);
		var health = Make ("Health", hud).AddComponent<Slider> ();
		// The slider starts at 100 of 100 and is shared by every player car.
		health.maxValue = health.value = 100;

		// Player1 to Player5 all start inactive and tagged Player. They share one slider, one
		// score text and the same wreck and spark prefabs, and each car sits at index number - 1.
		gm.players = Enumerable.Range (1, 5).Select (n => {
			var car = Make ("Player" + n, null, false, typeof (RCC_CarControllerV3));
			car.tag = "Player";
			var player = car.AddComponent<Player> ();
			player.healthSlider = health;
			player.destroyBody = wreck;
			player.sparking = spark;
			player.GM = gm;
			player.txtScore = score;
			return car;
		}).ToArray ();
		// The three spawns sit at x 20, 40 and 60, and the level-start test expects the car on one
		// of them.
		gm.playerSpwans = Enumerable.Range (1, 3).Select (n => {
			var spawn = Make ("Spawn" + n, null).transform;
			spawn.position = new Vector3 (n * 20, 0, 0);
			return spawn;
		}).ToArray ();

		// Ten inactive levels each hold Enemy1, Enemy2 and one Coin. The names repeat across
		// levels, so Program.Find returns the copy in the active level.
		levelManager.levels = Enumerable.Range (1, 10).Select (n => {
			var level = Make ("Level" + n, null, false);
			for (int e = 1; e <= 2; e++) {
				var enemy = Make ("Enemy" + e, level, true, typeof (RCC_CarControllerV3), typeof (RCC_AICarController));
				enemy.tag = "Enemy";
				enemy.AddComponent<Enemy> ().destroyBody = wreck;
				// In levels 5 and 9 the enemies stand still until they are hit.
				if (n == 5 || n == 9) {
					// The test for levels 5 and 9 expects one hit to set both of these flags back.
					enemy.isStatic = true;
					enemy.GetComponent<RCC_CarControllerV3> ().canControl = false;
				}
			}
			// The Collider is what the host's coin command hands to OnTriggerEnter.
			Make ("Coin", level, true, typeof (Coin), typeof (Collider)).tag = "Coin";
			return level;
		}).ToArray ();

		// Each button name in the panel lists is looked up here, so a name missing from this table
		// would throw a KeyNotFoundException while the scene builds.
		var actions = new Dictionary<string, Action> {
			{ "Resume", gm.BtnResume }, { "MainMenu", gm.BtnMainMenu }, { "MoreGames", gm.BtnMoreGames },
			{ "Rate", gm.BtnRateGame }, { "Next", gm.BtnNext }, { "Replay", gm.BtnReplay },
			{ "Gmail", gm.BtnGamil }, { "Facebook", gm.BtnFaceBook }, { "Twitter", gm.BtnTwitter }
		};
		// Builds an inactive root with one button per space-separated name, in the order given.
		Func<string, string, GameObject> panel = (name, buttons) => {
			var o = Make (name, null, false);
			foreach (var button in buttons.Split (' '))
				MakeButton (button, o, actions[button]);
			return o;
		};
		gm.dailGamePlay = hud;
		gm.dailPause = panel ("Paused", "Resume MainMenu MoreGames Rate");
		gm.dailLevelComplete = panel ("LevelComplete", "Next Replay MainMenu Gmail Facebook Twitter");
		gm.dailGameOver = panel ("GameOver", "Replay MainMenu MoreGames Rate");
		// The LevelComplete list starts with Next, so its first child is the Next button.
		gm.nextButton = gm.dailLevelComplete.transform.children[0].gameObject;

		story.instructionsPanel = Make ("Story", null, false);
		story.instructionsChild = Make ("StoryBox", story.instructionsPanel);
		// StoryBox starts 900 units to the left in local x.
		story.instructionsChild.transform.localPosition.x = -900;
		story.txtStory = MakeText ("StoryText", story.instructionsChild);
		MakeButton ("Ok", story.instructionsChild, story.HidInstructions);
		// The stories are indexed by level - 1. Levels 4 and 8 get the survival text and all
		// others the wreck text, as "Level 2: wreck every enemy car." in the story test.
		story.stories = Enumerable.Range (1, 10).Select (n => n == 4 || n == 8
			? "Level " + n + ": survive until the countdown runs out. One hit is fatal."
			: "Level " + n + ": wreck every enemy car.").ToArray ();
		// The timer panel holds the Minutes and Seconds texts and starts inactive.
		story.timer = Make ("Timer", null, false);
		story.minuts = MakeText ("Minutes", story.timer);
		story.seconds = MakeText ("Seconds", story.timer);
	}
}
