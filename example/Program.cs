// The example host: it does Unity's part for the game's scripts, on the engine stand-in in stubs/.
// It saves the chosen level as the level menu would, loads the build list (Scenes.cs) from scene 0,
// and plays with the mouse at 30 frames per second of game time until "Game Over" loads.
// Start: dotnet run --project example -- N   (N: the saved "Level", 0 free mode; none: nothing saved)
using System;
using UnityEngine;

public static class Example {
	const float FrameTime = 1f / 30f;

	/// <summary>Where the player stood when play began, when the stick was let go, and in the last
	/// frame before the scene closed.</summary>
	public static Vector3 startPosition, releasedPosition, lastPosition;

	public static void Main(string[] args) {
		Run(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
		Console.WriteLine("Scene reached: " + Application.loadedLevelName);
		Console.WriteLine("GameOver: " + PlayerPrefs.GetString("GameOver"));
		Console.WriteLine("scoreValue: " + PlayerPrefs.GetInt("scoreValue"));
		Console.WriteLine("Time: " + PlayerPrefs.GetInt("Time"));
		Console.WriteLine("Player position: " + lastPosition);
	}

	/// <summary>The game's start for a saved level (null: nothing saved, as on a new install), played
	/// to "Game Over"; the engine's state is left as it ends.</summary>
	public static void Run(int? level) {
		Scenes.Add();
		if (level.HasValue)
			PlayerPrefs.SetInt("Level", level.Value);
		Application.LoadLevel(0);
		Step();

		// The splash hands over to the intro; once its play button shows, a click on it (the intro's
		// objectives end at level 10: past it the button never shows and the run ends there).
		Until(() => GameObject.Find("PlayButton") != null, 60f);
		if (GameObject.Find("PlayButton") == null)
			return;
		Click(Camera.main, GameObject.Find("PlayButton"));

		// In GamePlay the objectives dialog's play button, through the HUD camera (free mode starts
		// without the dialog).
		Camera hud = GameObject.FindWithTag("HUDCamera").camera;
		if (GameObject.Find("PlayButton") != null)
			Click(hud, GameObject.Find("PlayButton"));
		startPosition = lastPosition;

		// The joystick knob held and dragged up (forward) for three seconds, then let go.
		Vector3 knob = hud.WorldToScreenPoint(GameObject.Find("JoyStick").transform.position);
		Input.mousePosition = knob;
		Input.Set(0, true);
		for (int i = 1; i <= 90; i++) {
			Step();
			Input.mousePosition = knob + new Vector3(0f, Mathf.Min(20f * i, 200f), 0f);
		}
		releasedPosition = lastPosition;
		Input.Set(0, false);

		// Then the level clock runs until the level ends.
		Until(() => Application.loadedLevelName == "Game Over", 2100f);
	}

	/// <summary>One frame of game time; notes where the player stands.</summary>
	static void Step() {
		Engine.Frame(FrameTime);
		GameObject player = GameObject.Find("Gorrila");
		if (player != null)
			lastPosition = player.transform.position;
	}

	static void Until(Func<bool> done, float seconds) {
		for (float t = 0f; t < seconds && !done(); t += FrameTime)
			Step();
	}

	/// <summary>A mouse press and release over an object, as a camera sees it.</summary>
	static void Click(Camera cam, GameObject target) {
		Input.mousePosition = cam.WorldToScreenPoint(target.transform.position);
		Input.Set(0, true);
		Step();
		Input.Set(0, false);
		Step();
	}
}
