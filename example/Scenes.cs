// The example host's build list: each scene is built in code as a scene file would be read, with the
// game's scripts attached and their inspector fields set. Missing art is blank placeholder objects.
using System;
using UnityEngine;

public static class Scenes {
	/// <summary>The build list. "Game Over" is outside this commit: it has no entry, and loading it
	/// only names the scene.</summary>
	public static void Add() {
		Engine.AddScene(0, "Splash", Splash);
		Engine.AddScene(1, "Objective", Intro);
		Engine.AddScene(2, "GamePlay", Game);
	}

	public static void Splash() {
		Make("SplashScreen", null, Vector3.zero, typeof(SplashScreenScript));
	}

	/// <summary>The objective intro: the saved level's objective typed into a TextMesh, then its play
	/// button, seen by the main camera, shows.</summary>
	public static void Intro() {
		Make("Main Camera", null, new Vector3(0f, 0f, -10f), typeof(Camera)).tag = "MainCamera";
		GameObject loading = Make("loading", null, new Vector3(0f, -1f, 0f), typeof(TextMesh));
		loading.SetActive(false);
		GameObject play = Make("PlayButton", null, new Vector3(3f, -2f, 0f), typeof(SpriteRenderer), typeof(BoxCollider));
		play.AddComponent<Skip_Text>().loading = loading;
		play.SetActive(false);
		var strip = Make("ObjectiveStrip", null, Vector3.zero, typeof(AudioSource)).AddComponent<objectiveStrip>();
		strip.ObjectiveTextt = Make("ObjectiveText", null, new Vector3(0f, 1f, 0f), typeof(TextMesh));
		strip.PlayButton = play;
	}

	/// <summary>The "GamePlay" scene: the world (ground, player, main camera), and the HUD seen by its
	/// own camera far above the world (joystick, buttons, score, level clock, objectives).</summary>
	public static void Game() {
		// The ground's top face is y = 0.
		Make("Ground", null, new Vector3(0f, -0.5f, 0f), typeof(BoxCollider)).transform.localScale = new Vector3(2000f, 1f, 2000f);
		GameObject mainCamera = Make("Main Camera", null, new Vector3(0f, 8f, -12f), typeof(Camera), typeof(AudioSource));
		mainCamera.tag = "MainCamera";
		mainCamera.transform.rotation = Quaternion.Euler(20f, 0f, 0f);
		// The gate that levels 5 and 10 open.
		Make("MainGateDoor_Jail", null, new Vector3(0f, 1f, 500f), typeof(BoxCollider), typeof(Animation));

		GameObject hud = Make("HUD Camera", null, new Vector3(0f, 1000f, -10f), typeof(Camera));
		hud.tag = "HUDCamera";
		GameObject knob = Make("JoyStick", hud, new Vector3(-6f, -3f, 10f), typeof(BoxCollider));
		knob.AddComponent<JoyStick>().cameraObject = hud;
		GameObject jump = Button(hud, "JumpButton", new Vector3(6f, -3f, 10f));
		GameObject hit = Button(hud, "HitButton", new Vector3(6f, -1f, 10f));
		GameObject fight = Button(hud, "fightButton", new Vector3(4f, -3f, 10f));
		GameObject attack = Button(hud, "AttackButton", new Vector3(4f, -1f, 10f));
		Button(hud, "PauseButton", new Vector3(7f, 4f, 10f));
		hit.SetActive(false);
		attack.SetActive(false);
		GameObject score = Make("Score", hud, new Vector3(-7f, 4f, 10f), typeof(TextMesh), typeof(ScoreScript));
		GameObject timer = Make("gameTimer", hud, new Vector3(0f, 4f, 10f), typeof(TextMesh), typeof(LevelTime));
		timer.SetActive(false);

		// The objectives dialog: a target icon (with its count text) for each animal, the place
		// slots the level's icons move to, and the play button; help and pause beside it.
		var objectives = Make("Objectives", hud, new Vector3(0f, 0f, 10f)).AddComponent<Objectives>();
		var gamePlay = objectives.gameObject.AddComponent<GamePlay>();
		gamePlay.joyStick = knob;
		gamePlay.scoreObject = score;
		GameObject dialog = Make("ObjectivesDialog", objectives.gameObject, Vector3.zero);
		objectives.objectivesDialouge = dialog;
		objectives.playButton = Button(dialog, "PlayButton", new Vector3(0f, -2f, 0f));
		objectives.helpButton = Button(objectives.gameObject, "HelpButton", new Vector3(7f, 2f, 0f));
		objectives.pause_Dialog = Make("PauseDialog", objectives.gameObject, Vector3.zero);
		objectives.pause_Dialog.SetActive(false);
		objectives.gameTimer = timer;
		string[] targets = { "panther", "zebra", "lion", "elephant", "cheeta", "deer", "hipo", "wolf", "beer", "Gorila", "Hunter", "Fox", "Soldier" };
		for (int i = 0; i < targets.Length; i++) {
			GameObject icon = Make(targets[i] + "Objective", dialog, new Vector3(i - 6f, 3f, 0f));
			Make("Count", icon, Vector3.zero, typeof(TextMesh));
			icon.SetActive(false);
			Set(objectives, targets[i] + "Objective", icon);
		}
		for (int i = 1; i <= 8; i++)
			Set(objectives, "place" + i, Make("place" + i, dialog, new Vector3(2f * i - 9f, 1f, 0f)));

		// The player: the mover with its controller, and the model that animates and collides.
		GameObject player = Make("Gorrila", null, Vector3.zero);
		var gorrila = player.AddComponent<Gorrila>();
		player.GetComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
		GameObject model = Make("GorrilaModel", player, Vector3.zero, typeof(Animation), typeof(Rigidbody));
		model.rigidbody.isKinematic = true;
		var box = model.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		gorrila.moveJoystickObject = knob;
		gorrila.GorrilaObject = model;
		gorrila.camera = mainCamera;
		gorrila.AlarmAlert = Make("AlarmLights", null, new Vector3(0f, 5f, 0f));
		gorrila.AlarmAlert.SetActive(false);
		var collision = model.AddComponent<GorrilaCollisionScript>();
		collision.Player1 = player;
		collision.AttackButton = attack;
		collision.HitButton = hit;
		collision.fightButton = fight;
		collision.JumpBtn = jump;
		collision.hintBtn = objectives.helpButton;
		collision.Joystick_Obj = knob;
		collision.objectiveDialog = dialog;
		collision.scoretext2 = score.GetComponent<TextMesh>();

		// A child per level (0 is free mode) that LevelsManager activates, and the player's start
		// position per level; level 5 has its "Arrow" and level 8 its "ObjectivePoint", hidden.
		GameObject levels = Make("LevelsManager", null, Vector3.zero);
		GameObject positions = Make("PlayerPositionController", null, Vector3.zero);
		for (int i = 0; i <= 15; i++) {
			Make("Level" + i, levels, Vector3.zero).SetActive(false);
			Make("Position" + i, positions, new Vector3(10f * i, 0f, 0f));
		}
		Make("Arrow", levels.transform.GetChild(5).gameObject, Vector3.zero).SetActive(false);
		Make("ObjectivePoint", levels.transform.GetChild(8).gameObject, Vector3.zero).SetActive(false);
		levels.AddComponent<LevelsManager>();
		// The level's objective counts, zeroed as the scene loads.
		Make("NewObjeciveScript", null, Vector3.zero, typeof(NewObjeciveScript));
		positions.AddComponent<PlayerPositionController>().player = player;
	}

	/// <summary>A HUD button: a blank sprite, a collider and DialogButton.</summary>
	static GameObject Button(GameObject parent, string name, Vector3 position) {
		return Make(name, parent, position, typeof(SpriteRenderer), typeof(BoxCollider), typeof(DialogButton));
	}

	/// <summary>An object under a parent (or at the root) at a local position, with components.</summary>
	static GameObject Make(string name, GameObject parent, Vector3 position, params Type[] components) {
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>Sets a script's serialized field by its name, as the inspector does.</summary>
	static void Set(MonoBehaviour script, string field, object value) {
		script.GetType().GetField(field).SetValue(script, value);
	}
}
