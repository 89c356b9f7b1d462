/*
 * Drives the level flow under the test engine: Level builds a small gameplay rig for a saved level
 * number, Click presses and releases a HUD button over two frames, and Hit puts the player onto a
 * new tagged enemy collider. Each fact then advances simulated time and checks the clock text,
 * objective labels, score, saved PlayerPrefs values and which scene ends up loaded. Level and Hit
 * share the counter x, so objective objects and enemies get distinct x positions. Level must run
 * before Click or Hit because both read hud and player.
 */
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest {
	/// <summary>
	/// One 30 fps step; every single frame these tests advance uses it.
	/// </summary>
	const float F = 1f / 30f;
	Camera hud;
	GameObject player;
	Objectives obj;
	TextMesh score, flash, clock;
	/// <summary>
	/// Shared position counter. Level steps it by 1 for each objective object and Hit by 10 for
	/// each enemy.
	/// </summary>
	float x;

	// The GamePlay scene's working parts at the saved level: the player's model, the objectives
	// dialog with play and help buttons under a HUD camera, the clock, the score and flash texts.
	void Level(int level) {
		// The level is saved before any component exists, so it is already in place when the first
		// Engine.Frame runs the new scripts.
		PlayerPrefs.SetInt("Level", level);
		// The camera sits 50 up and 10 back from the buttons at z 0 and faces +z by default, so
		// Click can project each button onto the screen.
		hud = Make("HUD", new Vector3(0, 50, -10), typeof(Camera)).camera;
		hud.tag = "HUDCamera";
		player = Make("model", typeof(Rigidbody), typeof(BoxCollider), typeof(GorrilaCollisionScript));
		// With gravity off, the model stays where Hit puts it and does not fall away during
		// Engine.Run.
		player.rigidbody.useGravity = false;
		var g = player.GetComponent<GorrilaCollisionScript>();
		g.scoretext2 = Make("score2", typeof(TextMesh)).GetComponent<TextMesh>();
		g.HitButton = Button(-6);
		g.fightButton = Button(-4);
		g.AttackButton = Make("attack");
		var play = Make("GamePlay", typeof(GamePlay), typeof(Objectives)).GetComponent<GamePlay>();
		obj = play.GetComponent<Objectives>();
		// Every public GameObject field of Objectives gets its own TextMesh object along y 20.
		// Only objectivesDialouge starts active, so the dialog shows and the other labels stay
		// hidden until play.
		foreach (var f in typeof(Objectives).GetFields())
			if (f.FieldType == typeof(GameObject)) {
				var o = Make(f.Name, new Vector3(x++, 20, 0), typeof(TextMesh));
				o.SetActive(f.Name == "objectivesDialouge");
				f.SetValue(obj, o);
			}
		obj.playButton = Button(0);
		obj.helpButton = Button(3);
		// This relies on the loop above having filled gameTimer, so it must stay after the loop.
		obj.gameTimer.AddComponent<LevelTime>();
		clock = obj.gameTimer.GetComponent<TextMesh>();
		play.joyStick = Make("joy", typeof(JoyStick));
		play.joyStick.GetComponent<JoyStick>().cameraObject = hud.gameObject;
		play.scoreObject = Make("score", typeof(TextMesh), typeof(ScoreScript));
		score = play.scoreObject.GetComponent<TextMesh>();
		flash = Make("flash", typeof(TextMesh), typeof(FlashText)).GetComponent<TextMesh>();
		// One frame lets the new components start before a test acts.
		Engine.Frame(F);
	}

	GameObject Button(float bx) {
		return Make("button", new Vector3(bx, 50, 0), typeof(SpriteRenderer), typeof(BoxCollider), typeof(DialogButton));
	}

	void Click(GameObject button) {
		// The mouse goes to the button's screen point. The press frame and the release frame both
		// see that same point.
		Input.mousePosition = hud.WorldToScreenPoint(button.transform.position);
		Input.Set(0, true);
		Engine.Frame(F);
		Input.Set(0, false);
		Engine.Frame(F);
	}

	// Moves the player into a new "Enemy" collider whose parent has the animal's tag.
	void Hit(string tag) {
		// Each call moves 10 further along x. Earlier enemies stay in the scene, so the new one
		// never sits where an older one is.
		var parent = Make(tag, new Vector3(x += 10, 0, 0));
		parent.tag = tag;
		var body = Child(parent, "body", true);
		body.AddComponent<BoxCollider>();
		body.tag = "Enemy";
		player.transform.position = body.transform.position;
		Engine.Run(0.1f);
	}

	static GameObject Child(GameObject parent, string name, bool active) {
		var c = new GameObject(name);
		c.transform.parent = parent.transform;
		c.SetActive(active);
		return c;
	}

	static string Text(GameObject go) {
		return go.GetComponent<TextMesh>().text;
	}

	[Fact]
	public void LevelClockCountsDownTheLevelsTimeToTimeUp() {
		Level(4);
		Click(obj.playButton);
		Engine.Run(5.5f);
		// Level 4 saves 180 s. Play starts after the click's two frames, so about 174.4 s remain
		// after 5.5 s, shown as minutes:seconds 2:54.
		Assert.Equal(180, PlayerPrefs.GetInt("Time"));
		Assert.Equal("2:54", clock.text);
		// This adds 175 s in 1 s steps, about 180.5 s in all, which carries the clock past zero.
		Engine.Run(175f, 1f);
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ClockStandsStillWhileTheObjectivesDialogIsShown() {
		Level(4);
		Click(obj.playButton);
		// Help reopens the dialog. The clock is then held for 200 s, longer than the level's 180
		// s, and no scene may load.
		Click(obj.helpButton);
		string shown = clock.text;
		Engine.Run(200f, 1f);
		Assert.Equal(shown, clock.text);
		Assert.Equal("", Application.loadedLevelName);
		Click(obj.playButton);
		Engine.Run(1f);
		Assert.NotEqual(shown, clock.text);
	}

	[Fact]
	public void SavedLevelIsSetUpAndOpensAfterItsKills() {
		// The full GamePlay scene is registered as index 2, so LoadLevel(2) builds the real
		// LevelsManager.
		Engine.AddScene(2, "GamePlay", Scenes.Game);
		PlayerPrefs.SetInt("Level", 3);
		Application.LoadLevel(2);
		Engine.Run(0.1f);
		Transform levels = GameObject.Find("LevelsManager").transform;
		// LevelsManager children are indexed by level number. Level 3 shows its own child and
		// hides the one before it.
		Assert.True(levels.GetChild(3).gameObject.activeSelf);
		Assert.False(levels.GetChild(2).gameObject.activeSelf);
		Assert.Equal(new Vector3(30, 0, 0), GameObject.Find("Gorrila").transform.position);

		// Level 5 opens after 4 main-gate kills; played again, it counts from 0 and starts shut.
		PlayerPrefs.SetInt("Level", 5);
		for (int run = 0; run < 2; run++) {
			Application.LoadLevel(2);
			Engine.Run(0.1f);
			// Every static counter reads 0 after a load. On the second run this holds even though
			// the first run set them all to 4.
			Assert.All(typeof(NewObjeciveScript).GetFields(), f => Assert.Equal(0, f.GetValue(null)));
			GameObject arrow = GameObject.Find("LevelsManager").transform.GetChild(5).FindChild("Arrow").gameObject;
			Collider gate = GameObject.Find("MainGateDoor_Jail").collider;
			// Three main-gate kills keep the arrow hidden and the gate solid. Setting every
			// counter to 4 opens both.
			NewObjeciveScript.totalMainGateSoldigersCount = 3;
			Engine.Frame(F);
			Assert.False(arrow.activeSelf || gate.isTrigger);
			foreach (var f in typeof(NewObjeciveScript).GetFields())
				f.SetValue(null, 4);
			Engine.Frame(F);
			Assert.True(arrow.activeSelf && gate.isTrigger);
		}

		PlayerPrefs.SetInt("Level", 8);
		Application.LoadLevel(2);
		Engine.Run(0.1f);
		GameObject point = GameObject.Find("LevelsManager").transform.GetChild(8).FindChild("ObjectivePoint").gameObject;
		// Level 8's objective point needs 7 soldiers: at 6 it stays hidden.
		NewObjeciveScript.totalSoldierCount = 6;
		Engine.Frame(F);
		Assert.False(point.activeSelf);
		NewObjeciveScript.totalSoldierCount = 7;
		Engine.Frame(F);
		Assert.True(point.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void KillingTheLevelsTargetsCompletesIt() {
		Level(2);
		// Level 2 asks for one gorila and one zebra, shown at place1 and place2. The lion label
		// stays hidden.
		Assert.Equal("x1", Text(obj.GorilaObjective));
		Assert.Equal("x1", Text(obj.zebraObjective));
		Assert.Equal(obj.place1.transform.position, obj.GorilaObjective.transform.position);
		Assert.Equal(obj.place2.transform.position, obj.zebraObjective.transform.position);
		Assert.False(obj.lionObjective.activeSelf);
		var joy = obj.GetComponent<GamePlay>().joyStick.GetComponent<JoyStick>();
		Assert.False(joy.joystickEnabled);
		Click(obj.playButton);
		Assert.False(obj.objectivesDialouge.activeSelf);
		Assert.True(obj.gameTimer.activeSelf && joy.joystickEnabled);
		Hit("zebra");
		Click(obj.helpButton);
		// After the zebra kill, the reopened dialog shows progress as killed/required.
		Assert.Equal("1/1", Text(obj.zebraObjective));
		Assert.Equal("0/1", Text(obj.GorilaObjective));
		Hit("gorila");
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		// Killing the last target completes the level and saves 25 as earnings.
		Assert.Equal(25, PlayerPrefs.GetInt("Earning"));
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HunterCountsOnlyAfterASoldierKill() {
		Level(1);
		// With soldierHitCounts at 0, the first hunter hit must not end the level. The count is
		// set back to 1 before each later hit, and only the third hit ends it.
		SoldierScript.soldierHitCounts = 0;
		Hit("hunter_parent");
		SoldierScript.soldierHitCounts = 1;
		Hit("hunter_parent");
		Assert.Equal("", Application.loadedLevelName);
		SoldierScript.soldierHitCounts = 1;
		Hit("hunter_parent");
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyHitsAddThePointsOfTheirParentsTag() {
		Level(2);
		Hit("zebra");
		Hit("lion");
		// The zebra adds 10 and the lion 20, giving 30 in total. The flash text shows only the
		// last gain, 20.
		Assert.Equal("30", score.text);
		Assert.Equal(30, PlayerPrefs.GetInt("scoreValue"));
		Assert.Equal("20", flash.text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void UnlistedTagAddsNothing() {
		Level(2);
		Hit("zebra");
		// The tiger tag adds nothing, and the flash text keeps the zebra's 10.
		Hit("tiger");
		Assert.Equal("10", score.text);
		Assert.Equal(10, PlayerPrefs.GetInt("scoreValue"));
		Assert.Equal("10", flash.text);
	}
}
