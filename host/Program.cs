// The start: does the Unity player's part. Loads Splash, runs frames, then reads one typed command a
// line: the screen, the clock, the touches and the physics that the scripts would get from Unity.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	const string Usage = "commands: wait SECONDS | press NAME | hit ENEMY PLAYERSPEED ENEMYSPEED | coin NAME | show | quit";

	public static void Main ()
	{
		// Start queues Splash and runs one 0.02 s frame, whose first step builds and wakes the
		// scene, so the first command read already meets a live scene; end of input stops the loop
		// just as quit does.
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Command (line);
	}

	public static void Start ()
	{
		Scenes.Register ();
		Application.LoadLevel ("Splash");
		Engine.Run (Engine.Step);
	}

	/// <summary>
	/// The first active object of that name, in the scene's order.
	/// </summary>
	public static GameObject Find (string name)
	{
		return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
	}

	public static void Command (string line)
	{
		var words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Each word after the first becomes a number, or NaN where it does not parse, so each
		// command checks only the positions it uses: "hit Enemy1 20 10" gives NaN, 20, 10, and
		// only the last two are tested. The invariant culture makes "0.5" parse the same on any
		// locale.
		float[] numbers = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray ();
		// A blank line matches no branch and prints nothing, while an unknown or malformed line
		// prints the usage. "wait 0.5" runs 0.5 / 0.02 = 25 frames.
		if (words.Length == 2 && words[0] == "wait" && !float.IsNaN (numbers[0]))
			Engine.Run (numbers[0]);
		else if (words.Length == 2 && words[0] == "press")
			Press (words[1]);
		else if (words.Length == 4 && words[0] == "hit" && !numbers.Skip (1).Any (float.IsNaN))
			Hit (words[1], numbers[1], numbers[2]);
		else if (words.Length == 2 && words[0] == "coin")
			Coin (words[1]);
		else if (words.Length == 1 && words[0] == "show")
			Show ();
		else if (words.Length > 0)
			Console.WriteLine (Usage);
	}

	static void Press (string name)
	{
		// Only an enabled button on an active object counts, and the first one in scene order
		// wins. Of the two Back buttons in MainMenu, the one on the panel that is shown is
		// pressed.
		var button = Engine.objects.Where (o => o.activeInHierarchy && o.name == name)
			.Select (o => o.GetComponent<Button> ()).FirstOrDefault (b => b != null && b.enabled);
		if (button == null)
			Console.WriteLine ("no active, enabled button " + name);
		else
			button.onClick.Invoke ();
	}

	static void Hit (string enemyName, float playerSpeed, float enemySpeed)
	{
		// The speeds are set before the collision is sent, so OnCollisionEnter on the player's
		// scripts sees the command's values. The contact point is the enemy's position, and both
		// cars must carry RCC_CarControllerV3, as every car that Scenes builds does.
		var player = UnityEngine.Object.FindObjectOfType<Player> ();
		var enemy = Find (enemyName);
		if (player == null || enemy == null || enemy.GetComponent<Enemy> () == null) {
			Console.WriteLine ("no active player or enemy " + enemyName);
			return;
		}
		player.gameObject.GetComponent<RCC_CarControllerV3> ().speed = playerSpeed;
		enemy.GetComponent<RCC_CarControllerV3> ().speed = enemySpeed;
		var contact = new ContactPoint { point = enemy.transform.position };
		player.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = enemy, contacts = new[] { contact } });
	}

	static void Coin (string name)
	{
		var player = UnityEngine.Object.FindObjectOfType<Player> ();
		var coin = Find (name);
		// The coin's Collider is the argument that OnTriggerEnter on the player's scripts
		// receives.
		if (player == null || coin == null || coin.GetComponent<Collider> () == null)
			Console.WriteLine ("no active player or coin " + name);
		else
			player.gameObject.SendMessage ("OnTriggerEnter", coin.GetComponent<Collider> ());
	}

	static void Show ()
	{
		Console.WriteLine ("scene: " + SceneManager.GetSceneAt (0).name + ", timeScale " + Time.timeScale.ToString (CultureInfo.InvariantCulture));
		foreach (var o in Engine.objects.Where (o => o.transform.parent == null))
			Show (o, "  ");
	}

	static void Show (GameObject o, string indent)
	{
		// An object that is switched off is skipped together with its subtree, so the listing
		// holds only what is active in the hierarchy. A disabled Button is marked; an enabled one
		// is not.
		if (!o.activeSelf)
			return;
		var line = indent + o.name;
		var text = o.GetComponent<Text> ();
		var button = o.GetComponent<Button> ();
		var image = o.GetComponent<Image> ();
		var slider = o.GetComponent<Slider> ();
		if (text != null)
			line += " Text \"" + text.text + "\"";
		if (button != null && !button.enabled)
			line += " Button disabled";
		if (image != null)
			line += " Image " + (image.sprite != null ? image.sprite.name : "none") + " fill " + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture);
		if (slider != null)
			line += " Slider " + slider.value + "/" + slider.maxValue;
		Console.WriteLine (line);
		foreach (var child in o.transform.children)
			Show (child.gameObject, indent + "  ");
	}
}
