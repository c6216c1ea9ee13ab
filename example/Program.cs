// The start: does the engine's part for the game in src/ and no more. It makes the scenes of the build
// list (objects, components and wired buttons, no art), loads scene 0 and passes a player's typed
// commands, one a line: wait SECONDS, click NAME, drag NAME TARGET, key Escape, show NAME.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	// The scripts load scenes by these indices.
	public static readonly (string, Action)[] Scenes = { ("Loading", Loading), ("Dairy", Dairy), ("MainMenu", Menu), ("SceneOne", ModeSelect) };

	public static void Main () {
		Open (0);
		// Each line runs to the end before the next is read, so a wait has moved the engine on
		// before the next command is read.
		for (string line; (line = Console.ReadLine ()) != null;) Run (line);
	}

	public static void Open (int scene) {
		// Set on every Open, because the tests call Open directly and Load looks its index up in
		// this list.
		Engine.Scenes = Scenes;
		Engine.Load (scene);
	}

	public static void Run (string line) {
		// Repeated spaces collapse. A blank line or an unknown word falls through the switch, and
		// a command without its name throws on w[1].
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length > 0 ? w[0] : "") {
		case "wait":
			// Thirty frames a second, rounded: wait 1.3 gives 39 frames and wait 0.01 gives none.
			// The invariant culture makes the point the decimal mark.
			for (int i = (int) Math.Round (float.Parse (w[1], CultureInfo.InvariantCulture) * 30); i > 0; i--) Engine.Frame ();
			break;
		case "click":
		case "drag":
			// The tap runs as this frame's input, after the Starts and before the Updates. For
			// click the last word is the name itself, so the target check only finds the same
			// object again.
			Engine.Frame (() => Tap (w[1], w[w.Length - 1], w[0] == "drag"));
			break;
		case "key":
			// Frame clears the key after its Updates and coroutines, so the key is down for one
			// frame. A name that is not in KeyCode throws.
			Input.pressed = Enum.Parse<KeyCode> (w[1]);
			Engine.Frame ();
			break;
		case "show":
			GameObject o = GameObject.Find (w[1]);
			Console.WriteLine (o == null ? w[1] + " not found" : $"{o.name} at {o.transform.position} scale {o.transform.localScale}");
			break;
		}
	}

	// Lands only on an active object whose box collider is enabled and has an area.
	static void Tap (string name, string to, bool drag) {
		// An object that is not found leaves the collider null and is reported as missed, not as
		// not found.
		GameObject o = GameObject.Find (name), target = GameObject.Find (to);
		BoxCollider box = o?.GetComponent<BoxCollider> ();
		if (box == null || !box.enabled || box.size.x * box.size.y * o.transform.localScale.x * o.transform.localScale.y == 0) {
			Console.WriteLine (name + " missed");
		} else if (target == null) {
			Console.WriteLine (to + " not found");
		} else {
			// The drag moves the pointer straight onto the target's position, so a dragged object
			// lands there.
			Input.mousePosition = o.transform.position;
			o.SendMessage ("OnMouseDown");
			if (drag) {
				Input.mousePosition = target.transform.position;
				o.SendMessage ("OnMouseDrag");
			}
			o.SendMessage ("OnMouseUp");
		}
	}

	// Makes an object of each name with those components, and gives the last.
	static GameObject Make (string names, params Type[] parts) {
		GameObject o = null;
		foreach (string name in names.Split (' ')) o = new GameObject (name, parts);
		return o;
	}

	static GameObject At (this GameObject o, float x, float y) {
		o.transform.position = new Vector3 (x, y, 0);
		return o;
	}

	static GameObject Off (this GameObject o) {
		o.SetActive (false);
		return o;
	}

	static GameObject Button (string name, Component target, string message) {
		var button = Make (name, typeof (BoxCollider)).AddComponent<tk2dButton> ();
		button.targetObject = target.gameObject;
		button.messageName = message;
		return button.gameObject;
	}

	// Scaled in from nothing, with a collider that is sized later.
	static GameObject Hidden (GameObject o) {
		// The chained assignment gives both the collider size and the scale the zero vector. It
		// throws if the object has no BoxCollider.
		o.transform.localScale = o.GetComponent<BoxCollider> ().size = new Vector3 ();
		return o;
	}

	static void Loading () {
		Make ("Loading", typeof (LoadingScreen1));
		// The names are split, so this line makes two sprite objects and the next one five bare
		// objects.
		Make ("hey loading_text", typeof (SpriteRenderer));
		Make ("k i dd d o");
		Make ("click", typeof (AudioSource));
	}

	static void Menu () {
		// The whole scene is made inside Load, so an Awake here runs before the later objects
		// exist. Start comes on the next frame, when they all do.
		var menu = Make ("MainMenu").AddComponent<MainMenu> ();
		Make ("BGSound1 BGSound2 CowBoy_Sound Cow_Bell_Sound Cow_Sound Horse_Sound Button_Sound Play_Button_Sound", typeof (AudioSource));
		Make ("Title").At (0, 6);
		Hidden (Button ("Play_Button", menu, "play_btn"));
		Button ("Privacy_Button", menu, "privacy_btn");
		Button ("More_Button", menu, "more_btn");
		Button ("Restore_Button", menu, "_restore");
		Button ("Remove_Ads_Button", menu, "_remove");
		// Made inactive, so Find cannot reach it; the menu script keeps it through this field
		// instead.
		menu.revokeConsent = Button ("Revoke_Consent_Button", menu, "gdpr").Off ();
	}

	static void ModeSelect () {
		var select = Make ("SceneOne").AddComponent<SceneOne> ();
		Make ("Character").At (-8, 4);
		Make ("Farming Vegetation Dairy", typeof (_2dxFX_Teleportation));
		foreach (string mode in new[] { "Farming", "Vegetation", "Dairy" }) {
			// Sends farming_btn and so on. The button starts hidden and its jelly effect starts
			// off.
			Hidden (Button (mode + "_Play", select, mode.ToLower () + "_btn")).AddComponent<_2dxFX_Jelly> ().enabled = false;
			Make (mode + "_Sound", typeof (AudioSource));
		}
	}

	static void Dairy () {
		var game = Make ("SceneFour").AddComponent<SceneFour> ();
		Make ("Cow_Sound Button_Sound Pump_Sound Winning_Sound", typeof (AudioSource));
		Make ("Soap_Particle Brush_Particle Water_Pipe_Particle Towel_Particle Flour_Brush_Particle", typeof (ParticleSystem));
		var pipe = Button ("Water_Pipe", game, "water_btn").At (-6, -3);
		pipe.AddComponent<_2dxFX_Heat> ();
		pipe.AddComponent<_2dxFX_Jelly> ().enabled = false;
		Make ("Big_Water_Pipe", typeof (BoxCollider)).At (10, -2.1f);
		Make ("Soap Towel", typeof (BoxCollider));
		Make ("Brush", typeof (BoxCollider)).AddComponent<_2dxFX_Heat> ().enabled = false;
		Hidden (Make ("Flour_Brush", typeof (BoxCollider))).AddComponent<_2dxFX_Heat> ().enabled = false;
		// These two targets start off, so drops on them go back until the game switches them on.
		game.cow_collider = Make ("Cow_Collider", typeof (BoxCollider)).At (2, 1);
		game.flour_collider = Make ("Flour_Collider", typeof (BoxCollider)).At (2, -3).Off ();
		game.milking_collider = Make ("Milking_Collider", typeof (BoxCollider)).At (2, -1).Off ();
		game.hand1 = Make ("Hand_Indication1", typeof (ScaleScript));
		game.hand2 = Make ("Hand_Indication2").Off ();
		game.hand3 = Make ("Hand_Indication3").Off ();
		game.hand4 = Make ("Hand_Indication4").Off ();
		game.hand5 = Make ("Hand_Indication5").Off ();
		game.hand6 = Make ("Hand_Indication6").Off ();
		game.hand7 = Make ("Hand_Indication7").Off ();
		// Disabled, so its Start, and with it the bob, waits until it is enabled.
		game.hand7.AddComponent<DownArrowEffect> ().enabled = false;
		Button ("Milk", game, "milking_btn").At (10, 0.73f);
		foreach (string name in new[] { "Pipe1", "Pipe2", "Pipe3" }) Make (name, typeof (BoxCollider)).At (0, 6);
		Make ("Milk_Can").At (-10, -1.72f);
		// Taps on the cow miss until this collider is enabled.
		Button ("Cow", game, "cow_btn").GetComponent<BoxCollider> ().enabled = false;
		Button ("Home_Button", game, "home_btn").At (0, -8);
		Button ("Replay_Button", game, "replay_btn").At (-10, -4);
		Button ("Rate_Button", game, "rate_btn").At (10, -4);
	}
}
