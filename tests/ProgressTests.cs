/*
 * Tests that preferences survive a fresh instance and return to their defaults, and that timed
 * activator and destructor components act on schedule. Each test starts from the base class's
 * reset state, then sets up values or a registered scene. It advances game time with typed wait
 * commands and checks objects by name or the captured console output.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class ProgressTests : Play
{
	[Fact]
	public void ProgressIsSavedLoadedAgainAndResetToTheDefaults ()
	{
		Prefs.Score = 1234;
		Prefs.Player2 = 1;
		Prefs.LevelNo = 3;
		Prefs.PlayerNo = 3;
		Prefs.UnlockLevel = 4;
		Prefs.Sound = 0;
		// A new instance reads PlayerPrefs, as the game does after a restart.
		var restarted = (Preferences) Activator.CreateInstance (typeof (Preferences), true);
		Assert.Equal (new[] { 1234, 1, 3, 3, 4, 0 }, new[] { restarted.Score, restarted.Player2, restarted.LevelNo, restarted.PlayerNo, restarted.UnlockLevel, restarted.Sound });

		Prefs.Reset ();
		Assert.Equal (new[] { 0, 0, 1, 1, 1, 1 }, new[] { Prefs.Score, Prefs.Player2, Prefs.LevelNo, Prefs.PlayerNo, Prefs.UnlockLevel, Prefs.Sound });
		// The fallback of -1 comes back, so Reset removes the stored key rather than writing 0.
		Assert.Equal (-1, PlayerPrefs.GetInt ("Score", -1));
	}

	[Fact]
	public void TimedObjectsActAfterTheirDelays ()
	{
		Engine.AddScene ("Timed", () => {
			var shown = new GameObject ("Shown");
			shown.SetActive (false);
			new GameObject ("Activator").AddComponent<TimedObjectActivator> ().entries.entries = new[] {
				new TimedObjectActivator.Entry { target = shown, action = TimedObjectActivator.Action.Activate, delay = 1 },
				new TimedObjectActivator.Entry { target = new GameObject ("Hidden"), action = TimedObjectActivator.Action.Deactivate, delay = 1 },
				new TimedObjectActivator.Entry { target = new GameObject ("Doomed"), action = TimedObjectActivator.Action.Destroy, delay = 1 },
				new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 2 }
			};
			var detaching = new GameObject ("Detaching", typeof (TimedObjectDestructor));
			// The flag is private, so reflection sets it; the children are then meant to outlive
			// their parent.
			typeof (TimedObjectDestructor).GetField ("m_DetachChildren", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue (detaching.GetComponent<TimedObjectDestructor> (), true);
			new GameObject ("Freed").transform.parent = detaching.transform;
			var whole = new GameObject ("Whole", typeof (TimedObjectDestructor));
			new GameObject ("Taken").transform.parent = whole.transform;
		});
		Load ("Timed");
		// With the 0.02 load wait this is about 0.92 s, before any 1 s delay; the inactive Shown
		// is not found.
		Run ("wait 0.9");
		Assert.Equal (new[] { false, true, true, true, true, true }, new[] { "Shown", "Hidden", "Doomed", "Detaching", "Whole", "Taken" }.Select (n => Find (n) != null));

		Run ("wait 0.2");
		// By about 1.12 s, Freed outlives its destroyed parent, while Taken goes with Whole.
		Assert.Equal (new[] { true, false, false, false, true, false, false }, new[] { "Shown", "Hidden", "Doomed", "Detaching", "Freed", "Whole", "Taken" }.Select (n => Find (n) != null));

		// By about 2.12 s the reload entry has rebuilt the scene, so Shown is inactive again and a
		// second scene line is logged.
		Run ("wait 1");
		Assert.Null (Find ("Shown"));
		Assert.Equal (2, output.ToString ().Split ('\n').Count (l => l.Trim () == "scene: Timed"));
	}
}
