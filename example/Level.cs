// Plays the Unity engine's part for touchControl: builds the level's scene in code, with a blank
// placeholder for each field, calls Start, then turns each line of standard input into frames of
// Update and prints what the level shows.
using System;
using System.Linq;
using UnityEngine;

public static class Level {
	public static touchControl control;

	// Arguments: the can group, then optionally the "Music" setting (0 plays).
	public static void Main (string[] args)
	{
		PlayerPrefs.SetInt ("canGroupId", int.Parse (args [0]));
		if (args.Length > 1) {
			PlayerPrefs.SetInt ("Music", int.Parse (args [1]));
		}
		Load ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Play (line);
			Console.WriteLine (Show ());
		}
	}

	public static void Load ()
	{
		GameObject.scene.Clear ();
		Application.onLoadLevel = name => Load ();
		// A swipe up a third of the screen's height rises 2 world units at the projected depth.
		Camera.main = new GameObject ().AddComponent<Camera> ();
		Camera.main.nearClipPlane = 2.9f;
		Camera.main.fieldOfView = 90;
		Camera.main.pixelWidth = Camera.main.pixelHeight = 600;
		control = new GameObject ().AddComponent<touchControl> ();
		control.BackgroundMusic = new GameObject ();
		control.BackgroundMusic.AddComponent<AudioSource> ();
		control.ball = new GameObject ().AddComponent<Rigidbody> ();
		control.ball.transform.position = new Vector3 (0, 0, 5);
		foreach (string name in "cricketball Tennisball baseball volleyball basketball Football Fireball Hockeyball".Split (' ')) {
			GameObject ball = Prefab (name);
			ball.AddComponent<Rigidbody> ();
			ball.AddComponent<Collider> ().isTrigger = true;
			ball.AddComponent<Animation> ();
			typeof (touchControl).GetField (name).SetValue (control, ball);
		}
		control.gloves = Prefab ("Gloves_Anim");
		control.Bulb = Prefab ("Bulb");
		control.chainanimation = Prefab ("chainAnimation");
		control.BG = Objects (8);
		control.scoreboard = new GameObject ();
		control.scoreboard1 = new GameObject ();
		control.Canstand = new GameObject ();
		control.ballLeftText = Objects (7);
		control.ball5LeftText = Objects (5);
		for (int i = 1; i <= 6; i++) {
			typeof (touchControl).GetField ("audio" + i).SetValue (control, new AudioClip { name = "audio" + i });
		}
		control.gameObject.SendMessage ("Start");
	}

	// Prefabs are assets, not objects of the scene.
	static GameObject Prefab (string name)
	{
		GameObject prefab = new GameObject ();
		prefab.name = name;
		GameObject.Destroy (prefab);
		return prefab;
	}

	static GameObject[] Objects (int count)
	{
		return Enumerable.Range (0, count).Select (i => new GameObject ()).ToArray ();
	}

	// "swipe X1 Y1 X2 Y2": Fire1 down at one screen point, up at the other in the next frame;
	// "space": Space held for a frame; "touch N": N fingers on the screen for a frame.
	public static void Play (string line)
	{
		string[] w = line.Split (' ');
		if (w [0] == "swipe") {
			Frame (0, int.Parse (w [1]), int.Parse (w [2]), "Fire1", null, KeyCode.None);
			Frame (0, int.Parse (w [3]), int.Parse (w [4]), null, "Fire1", KeyCode.None);
		} else {
			Frame (w [0] == "touch" ? int.Parse (w [1]) : 0, 0, 0, null, null, w [0] == "space" ? KeyCode.Space : KeyCode.None);
		}
	}

	static void Frame (int touches, int x, int y, string down, string up, KeyCode key)
	{
		Input.touchCount = touches;
		Input.mousePosition = new Vector3 (x, y, 0);
		Input.buttonDown = down;
		Input.buttonUp = up;
		Input.key = key;
		control.gameObject.SendMessage ("Update");
	}

	// The ball waiting at the spawn point is the trigger; thrown balls are not.
	public static GameObject Ball (bool waiting)
	{
		return GameObject.scene.LastOrDefault (g => g.GetComponent<Collider> ()?.isTrigger == waiting);
	}

	public static string Show ()
	{
		AudioSource music = control.BackgroundMusic.GetComponent<AudioSource> ();
		LineRenderer line = GameObject.Find ("LineRenderer")?.GetComponent<LineRenderer> ();
		return "balls " + touchControl.ballCount + " | " + (control.scoreboard.activeSelf ? "scoreboard" : "")
			+ (control.scoreboard1.activeSelf ? "scoreboard1" : "") + " | markers " + Bits (control.ballLeftText)
			+ " " + Bits (control.ball5LeftText) + " | BG " + Bits (control.BG) + " | waiting " + Ball (true)?.name
			+ " | thrown " + Text (Ball (false)?.GetComponent<Rigidbody> ().velocity) + " | music " + (music.isPlaying ? music.clip.name : "none")
			+ " | canstand " + (control.Canstand.activeSelf ? "shown" : "hidden") + " |"
			+ string.Concat (new[] { "Bulb", "Gloves_Anim", "chainAnimation" }.Where (n => GameObject.Find (n + "(Clone)") != null).Select (n => " " + n))
			+ " | line " + string.Join (" ", line?.positions.Select (p => Text (p)) ?? new string[0]);
	}

	public static string Bits (GameObject[] objects)
	{
		return string.Concat (objects.Select (g => g.activeSelf ? '1' : '0'));
	}

	static string Text (Vector3? v)
	{
		return v == null ? "" : $"({v.Value.x:0.##}, {v.Value.y:0.##}, {v.Value.z:0.##})";
	}
}
