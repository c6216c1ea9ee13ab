/*
 * Drives the game through Program.Run exactly as typed commands would, sending Console output to a
 * StringWriter and checking both the logged lines and the objects' state. Play starts a fresh log
 * and a fresh scene, and Run carries on in that same scene. Static state survives between tests:
 * GameManager's level, PlayerPrefs, the consent status and AppStore.paid. So each test sets the
 * parts of it that it relies on and puts back what it changes.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each loading its scene from the start's build list.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	static StringWriter output;

	/// <summary>
	/// The writer is swapped in before Open, so the log begins with that scene's own "scene" line.
	/// </summary>
	static string Play (int scene, string commands) {
		Console.SetOut (output = new StringWriter ());
		Program.Open (scene);
		return Run (commands);
	}

	// Typed commands, as the start passes them; gives all that was printed since the scene loaded.
	static string Run (string commands) {
		foreach (string line in commands.Split ('\n')) Program.Run (line);
		return output.ToString ();
	}

	/// <summary>
	/// Escaping makes dots and brackets match literally; overlapping hits are not counted.
	/// </summary>
	static int Count (string text, string line) { return Regex.Matches (text, Regex.Escape (line)).Count; }
	static GameObject Find (string name) { return GameObject.Find (name); }

	[Fact]
	public void StartFadesPulsesClicksThenLoadsTheMenu () {
		// With level 0 the loading screen moves on to the menu; level 2 in the next test keeps it
		// there.
		GameManager.Instance.level = 0;
		Console.SetOut (output = new StringWriter ());
		// Main reads until input ends, so it returns after this wait of 39 frames and Run carries
		// on from that frame.
		Console.SetIn (new StringReader ("wait 1.3\n"));
		Program.Main ();
		Assert.Contains ("scene Loading", output.ToString ());
		Assert.Equal (1, Find ("hey").GetComponent<SpriteRenderer> ().color.a);
		Assert.True (Find ("k").transform.localScale.x > 1);
		Assert.Equal (1, Find ("o").transform.localScale.x);
		Run ("wait 0.8");
		Assert.Equal (1, Find ("loading_text").GetComponent<SpriteRenderer> ().color.a);
		string text = Run ("wait 2.5");
		// Run's text holds everything logged since the scene loaded, so all the click sounds up to
		// this point are counted.
		Assert.Equal (4, Count (text, "click plays"));
		Assert.Contains ("scene MainMenu", text);
	}

	[Fact]
	public void LoadingScreenStaysWhenLevelIsSet () {
		GameManager.Instance.level = 2;
		Assert.DoesNotContain ("scene MainMenu", Play (0, "wait 6"));
	}

	[Fact]
	public void ModeSelectBringsInTheModesBeforeItsButtonsTakeTaps () {
		// The first click comes on frame 1, while Hidden still holds the button at zero scale, so
		// it misses.
		string text = Play (3, "click Dairy_Play\nwait 5");
		Assert.Contains ("Dairy_Play missed", text);
		// Each .*\n.* allows no more than one line break, so the three lines must come in this
		// order on consecutive lines.
		Assert.Matches ("Farming_Animation_Finsih.*\n.*Vegetation_Animation_Finsih.*\n.*Dairy_Animation_Finsih", text);
		Assert.True (Find ("Dairy").GetComponent<_2dxFX_Teleportation> ().Teleportation <= 0.01f);
		Assert.Equal ("(-4.19, -1.17, 0.00)", Find ("Character").transform.position.ToString ());
		// A precision of 2 compares the values rounded to two decimals.
		Assert.Equal (1, Find ("Farming_Play").transform.localScale.x, 2);
		Assert.True (Find ("Vegetation_Play").GetComponent<_2dxFX_Jelly> ().enabled);
	}

	[Theory]
	[InlineData ("Farming", 1)]
	[InlineData ("Vegetation", 3)]
	[InlineData ("Dairy", 2)]
	public void ModeButtonSetsTheLevelAndLoadsTheGame (string mode, int level) {
		// The wait of 5 seconds lets the buttons grow first. All three modes load scene Dairy,
		// index 1, and set the levels 1, 3 and 2 in turn.
		string text = Play (3, "wait 5\nclick " + mode + "_Play\nwait 1");
		Assert.Contains (mode + "_Sound plays", text);
		Assert.Equal (level, GameManager.Instance.level);
		Assert.Contains ("scene Dairy", text);
	}

	[Fact]
	public void EscapeInModeSelectGoesBackToTheMenu () {
		// The wait of 0.1 seconds is 3 frames, so Start has run before the frame in which the key
		// is pressed.
		Assert.Contains ("scene MainMenu", Play (3, "wait 0.1\nkey Escape"));
	}

	[Fact]
	public void PulseGrowsByATenthAndBack () {
		Play (1, "wait 0.5");
		// After 15 frames the y scale stands about a tenth above 1; 15 frames later it is back
		// near 1.
		Assert.InRange (Find ("Hand_Indication1").transform.localScale.y, 1.09f, 1.1f);
		Run ("wait 0.5");
		Assert.InRange (Find ("Hand_Indication1").transform.localScale.y, 1f, 1.01f);
	}

	static void FreshMenu () {
		// Both values are static and survive other tests, so every menu test that reads them
		// resets them here.
		MoPubAndroid.CurrentConsentStatus = MoPubAndroid.Consent.Status.Unknown;
		PlayerPrefs.SetInt ("RemoveAds", 0);
	}

	[Fact]
	public void MenuOpensWithConsentBannerMusicAndPlayButton () {
		FreshMenu ();
		string text = Play (2, "click Play_Button\nwait 1.8\nclick Play_Button");
		Assert.Matches ("scene MainMenu\n.*consent dialog.*\n.*banner requested.*\n.*banner shown.*\n.*BGSound1 plays", text);
		// The click on frame 1 and the one about 1.8 seconds later both miss.
		Assert.Equal (2, Count (text, "Play_Button missed"));
		Assert.Equal (1.3f, Find ("Title").transform.position.y, 2);
		Assert.Equal (1, Find ("Play_Button").transform.localScale.x, 2);
		// 11.2 seconds is 336 frames, and the counts also take in the lines logged before this
		// call.
		text = Run ("wait 11.2");
		Assert.Contains ("CowBoy_Sound plays", text);
		Assert.Equal (2, Count (text, "Cow_Bell_Sound plays"));
		Assert.Equal (2, Count (text, "Horse_Sound plays"));

		Program.Open (2);
		Find ("BGSound1").GetComponent<AudioSource> ().Play ();
		Assert.Contains ("BGSound2 plays", Run ("wait 0.1"));
	}

	[Fact]
	public void RevokedConsentHidesItsButtonForGood () {
		FreshMenu ();
		// The first click works and turns the button off. The second then finds nothing and is
		// counted as missed.
		string text = Play (2, "wait 0.1\nclick Revoke_Consent_Button\nwait 0.1\nclick Revoke_Consent_Button");
		Assert.Equal (1, Count (text, "Revoke_Consent_Button missed"));
		// The denied status carries into the reopened menu, so no dialog is shown, and Find skips
		// the inactive button.
		text = Play (2, "wait 0.1");
		Assert.DoesNotContain ("consent dialog", text);
		Assert.Null (Find ("Revoke_Consent_Button"));
	}

	[Fact]
	public void RemoveAdsChangesNothingUnpaidAndKeepsTheBannerAwayOncePaid () {
		FreshMenu ();
		Assert.Contains ("store: buy remove_ads: not paid", Play (2, "click Remove_Ads_Button"));
		Assert.Contains ("banner shown", Play (2, "wait 0.1"));

		// paid is cleared in finally, so later tests see an unpaid store even if Play throws.
		AppStore.paid.Add ("remove_ads");
		try {
			Play (2, "click Remove_Ads_Button");
		} finally {
			AppStore.paid.Clear ();
		}
		Assert.DoesNotContain ("banner", Play (2, "wait 0.1"));
		// Put back for tests that do not call FreshMenu.
		PlayerPrefs.SetInt ("RemoveAds", 0);
	}

	[Fact]
	public void RestoreWithNothingPaidRestoresNothing () {
		FreshMenu ();
		Assert.Contains ("store: restore remove_ads: not paid", Play (2, "click Restore_Button"));
		Assert.Contains ("banner shown", Play (2, "wait 0.1"));
	}

	[Theory]
	[InlineData ("Privacy_Button", "open http://studio.example/privacy-policy.html")]
	[InlineData ("More_Button", "open https://play.google.com/store/apps/dev?id=DEVELOPER_ID")]
	public void LinkButtonsSoundThenOpenTheirPage (string button, string page) {
		// Six frames in, the sound has played but the page is not open yet; three frames later it
		// is.
		string text = Play (2, "click " + button + "\nwait 0.2");
		Assert.Contains ("Button_Sound plays", text);
		Assert.DoesNotContain (page, text);
		Assert.Contains (page, Run ("wait 0.1"));
	}

	[Fact]
	public void PlayLoadsTheModeSelect () {
		string text = Play (2, "wait 2\nclick Play_Button\nwait 0.4");
		Assert.Contains ("Play_Button_Sound plays", text);
		Assert.Contains ("scene SceneOne", text);
	}

	[Fact]
	public void DairyGameWashesAndMilksTheCowToTheEndButtons () {
		string text = Play (1, "click Water_Pipe\nwait 1.5\ndrag Big_Water_Pipe Cow_Collider\ndrag Soap Cow_Collider\nwait 2\n"
			+ "drag Brush Cow_Collider\nwait 2.5\nclick Water_Pipe\nwait 1.5\ndrag Big_Water_Pipe Cow_Collider\nwait 2\n"
			+ "drag Towel Cow_Collider\nwait 3\ndrag Flour_Brush Flour_Collider\nwait 3\nclick Milk\nwait 1\n"
			+ "drag Pipe1 Milking_Collider\ndrag Pipe2 Milking_Collider\ndrag Pipe3 Milking_Collider\nwait 0.5");
		// The bob swings between 0 and -0.3 and takes half a second each way, so these two checks
		// catch the bottom and then the top.
		Assert.InRange (Find ("Hand_Indication7").transform.position.y, -0.3f, -0.25f);
		Run ("wait 0.5");
		Assert.InRange (Find ("Hand_Indication7").transform.position.y, -0.05f, 0);
		text = Run ("click Cow\nwait 9\nshow Home_Button\nshow Replay_Button\nshow Rate_Button");
		// Each (.*\n)* lets any number of lines fall between the names on either side of it.
		Assert.Matches ("Soap_Particle.*\n.*Brush_Particle(.*\n)*.*Water_Pipe_Particle.*\n.*Towel_Particle.*\n.*Flour_Brush_Particle(.*\n)*.*Done(.*\n)*.*Pump_Sound plays(.*\n)*.*Winning_Sound plays", text);
		for (int hand = 2; hand <= 6; hand++) Assert.Null (Find ("Hand_Indication" + hand));
		Assert.Contains ("Home_Button at (0.00, -2.60, 0.00)", text);
		// Only the x coordinate is compared for the last two buttons.
		Assert.Contains ("Replay_Button at (-1.99, ", text);
		Assert.Contains ("Rate_Button at (3.19, ", text);
		Assert.Contains ("scene MainMenu", Run ("click Home_Button\nwait 0.4"));
	}

	[Fact]
	public void EndButtonsFlipValueAndLoadTheMenuOrOpenTheStore () {
		PlayerPrefs.SetInt ("Value", 0);
		Assert.Contains ("scene MainMenu", Play (1, "click Home_Button\nwait 0.4"));
		// Home sets Value to 1 and Replay sets it to 2; Home again brings it back to 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Value"));
		Assert.Contains ("scene MainMenu", Play (1, "click Replay_Button\nwait 0.4"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Value"));
		Play (1, "click Home_Button\nwait 0.4");
		Assert.Equal (1, PlayerPrefs.GetInt ("Value"));
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.farming.simulator", Play (1, "click Rate_Button\nwait 0.4"));
	}

	[Fact]
	public void DroppedOffItsTargetGoesBackAndNothingFollows () {
		Play (1, "click Water_Pipe\nwait 1.5\ndrag Big_Water_Pipe Water_Pipe\ndrag Soap Cow_Collider");
		// The pipe goes back to where the tap picked it up, not to its made position of (10,
		// -2.1).
		Assert.Equal ("(3.95, -2.10, 0.00)", Find ("Big_Water_Pipe").transform.position.ToString ());
		Assert.Equal ("(0.00, 0.00, 0.00)", Find ("Soap").transform.position.ToString ());
		Assert.Null (Find ("Hand_Indication2"));
	}

	[Fact]
	public void TwoPipesLeaveTheMilkingOpen () {
		// With only two pipes the cow's collider stays disabled, so the last click misses.
		string text = Play (1, "click Milk\nwait 1\ndrag Pipe1 Milking_Collider\ndrag Pipe2 Milking_Collider\nclick Cow");
		Assert.DoesNotContain ("Done", text);
		Assert.Contains ("Cow missed", text);
		Assert.NotNull (Find ("Hand_Indication6"));
	}
}
