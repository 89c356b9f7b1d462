/*
 * Checks the kill scripts of soldiers, a jailer and a ninja against a player driven by clicks on
 * HUD buttons. The constructor builds the HUD camera, attack and jump buttons, main camera, idle
 * joystick, player and score popup, and Enemy wires a kill script to them. Touch puts the player
 * 1.5 units left of a target for one frame, and Click presses and releases the attack button over
 * two frames. Tests then read animations, time scale, score text and prefs as frames run.
 */
using System;
using UnityEngine;
using Xunit;

public class KillTests : EngineTest {
	const float dt = 1f / 30f;
	/// <summary>
	/// A kill may play any one of these player animations, so tests accept whichever is chosen.
	/// </summary>
	static readonly string[] Attacks = "attack_cutThroat attackstab00 attack01 attack02 attack03 attack04 attack05".Split(' ');
	Camera hud, cam;
	GameObject btn, jump, p, pop, blood;
	TextMesh text;

	// HUD buttons, a main camera with a speaker, the player standing still, the score popup.
	public KillTests() {
		hud = Make("hud", new Vector3(0, 0, -10), typeof(Camera)).camera;
		hud.tag = "HUDCamera";
		btn = Button("AttackButton", 0);
		jump = Button("JumpButton", 2);
		cam = Make("cam", typeof(Camera), typeof(AudioSource)).camera;
		cam.tag = "MainCamera";
		var stick = Make("stick", typeof(JoyStick)).GetComponent<JoyStick>();
		stick.cameraObject = cam.gameObject;
		stick.joystickEnabled = false;
		// At x 80 the player is 20 units from the nearest enemy until Touch moves it. Without
		// gravity it stays put. Its 3-wide collider reaches an enemy 1.5 units away because the
		// half widths 1.5 and 0.5 sum to 2.
		p = Make("player", new Vector3(80, 0, 0), typeof(Animation), typeof(Rigidbody), typeof(BoxCollider), typeof(Gorrila), typeof(GorrilaCollisionScript));
		p.rigidbody.useGravity = false;
		p.GetComponent<BoxCollider>().size = new Vector3(3, 1, 3);
		var g = p.GetComponent<Gorrila>();
		g.GorrilaObject = p;
		g.camera = cam.gameObject;
		g.moveJoystickObject = stick.gameObject;
		var c = p.GetComponent<GorrilaCollisionScript>();
		c.AttackButton = btn;
		c.HitButton = c.fightButton = jump;
		c.scoretext2 = Make("t2", typeof(TextMesh)).GetComponent<TextMesh>();
		text = Make("score", typeof(TextMesh)).GetComponent<TextMesh>();
		pop = Make("pop", typeof(TextMesh), typeof(MeshRenderer));
		// The popup starts hidden at scale 0.1; the first test sees its clone grow to 0.4.
		pop.renderer.enabled = false;
		pop.transform.localScale = Vector3.one * 0.1f;
		blood = Engine.AsPrefab(Make("Blood"));
	}

	static GameObject Button(string name, float x) {
		return Make(name, new Vector3(x, 0, 0), typeof(SpriteRenderer), typeof(BoxCollider), typeof(DialogButton));
	}

	// An enemy with three children (the third with a collider), its kill script wired as in the inspector.
	GameObject Enemy(string name, float x, Type script) {
		var e = Make(name, new Vector3(x, 0, 0), typeof(BoxCollider), typeof(Animation), script);
		for (int i = 0; i < 3; i++)
			Make("c" + i, e.transform.position).transform.parent = e.transform;
		e.transform.GetChild(2).gameObject.AddComponent<BoxCollider>();
		// dynamic lets each kill script type be wired through the same field names.
		dynamic s = e.GetComponent(script);
		s.BeetAnimationButton = btn;
		s.Blood = blood;
		s.scoreObject = pop;
		s.scoretext = text;
		return e;
	}

	SoldierScript Soldier(string name, float x) {
		var s = Enemy(name, x, typeof(SoldierScript)).GetComponent<SoldierScript>();
		s.tag = "hunt";
		s.gameObject.AddComponent<Way_Points>();
		s.GorrilaObject = p;
		s.MainCam = cam;
		s.cam2 = Make("cam2", typeof(Camera)).camera;
		s.hintBtn = Make("hint");
		// Soldiers start disabled, and touching one is expected to enable it.
		s.enabled = false;
		return s;
	}

	void Touch(Component e) {
		p.transform.position = e.transform.position - new Vector3(1.5f, 0, 0);
		Engine.Frame(dt);
	}

	void Click() {
		Input.mousePosition = hud.WorldToScreenPoint(btn.transform.position);
		Input.Set(0, true);
		Engine.Frame(dt);
		Input.Set(0, false);
		Engine.Frame(dt);
	}

	[Fact]
	public void AttackButtonKillsTouchedSoldierOnceThenPlayResumes() {
		var a = Soldier("Soldier", 100);
		var b = Soldier("HunterMain", 120);
		var path = Make("path", typeof(PathWay));
		Make("node", new Vector3(100, 0, 50)).transform.parent = path.transform;
		var w = a.GetComponent<Way_Points>();
		w.path = path.GetComponent<PathWay>();
		w.objectToMoveTowards = path.transform.GetChild(0);
		b.GetComponent<Way_Points>().enabled = false;
		Make("scoreText", typeof(TextMesh), typeof(ScoreScript));
		btn.SetActive(false);
		Engine.Frame(dt);
		Touch(a);
		Assert.True(btn.activeSelf && btn.renderer.enabled && a.enabled);
		Click();
		Assert.Equal("Untagged", a.tag);
		Assert.False(w.enabled || a.transform.GetChild(2).collider.enabled);
		Assert.True(p.transform.forward.x > 0.99f);
		Assert.Contains(Attacks, n => p.animation.IsPlaying(n));
		Assert.True(a.animation.IsPlaying("Daying_on_back"));
		var bl = GameObject.Find("Blood(Clone)");
		var pc = GameObject.Find("pop(Clone)");
		Assert.True(bl && pc.renderer.enabled);
		Assert.Equal("15", pc.GetComponent<TextMesh>().text);
		Assert.Equal("15", text.text);
		// The kill halves the time scale and takes away control and the jump button.
		Assert.Equal(0.5f, Time.timeScale);
		var g = p.GetComponent<Gorrila>();
		Assert.False(g.enabled || jump.renderer.enabled);
		Engine.Run(2.2f);
		// After 2.2 s the popup clone is at scale 0.4, risen to y 1 and faded to alpha 0, while
		// blood and popup still exist.
		Assert.Equal(0.4f, pc.transform.localScale.x, 3);
		Assert.Equal(1f, pc.transform.position.y, 3);
		Assert.Equal(0f, pc.renderer.material.color.a, 3);
		Assert.True(bl && pc);
		Engine.Run(3.7f);
		Assert.False(bl || pc || g.enabled);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Run(0.2f);
		// Blood, popup and control are gone at 5.9 s with time still at 0.5. By 6.1 s time is back
		// to 1 and control and both buttons have returned.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(g.enabled && btn.GetComponent<DialogButton>().enabled && jump.renderer.enabled && jump.GetComponent<DialogButton>().enabled);
		Assert.True(p.transform.localRotation == Quaternion.identity);
		Touch(b);
		Click();
		Assert.True(b.animation.IsPlaying("Daying_on_back"));
		// The second soldier, named HunterMain, brings the score to 30 and counts as one main gate
		// soldier.
		Assert.Equal(30, PlayerPrefs.GetInt("scoreValue"));
		Assert.Equal(1, NewObjeciveScript.totalMainGateSoldigersCount);
		var zebra = Make("zebra", new Vector3(140, 0, 0));
		zebra.tag = "zebra";
		var body = Make("body", zebra.transform.position, typeof(BoxCollider));
		body.transform.parent = zebra.transform;
		body.tag = "Enemy";
		// Touching a child tagged Enemy under a parent tagged zebra adds 10 points without a
		// click.
		Touch(body.transform);
		Assert.Equal(40, PlayerPrefs.GetInt("scoreValue"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TouchedJailerDiesDropsKeyAndSlowsTimeFor2_5s() {
		var j = Enemy("jailer", 100, typeof(JailerDeath)).GetComponent<JailerDeath>();
		j.tag = "Jailer";
		j.enabled = false;
		j.Player = p;
		var key = Make("Key", j.transform.position);
		key.transform.parent = j.transform;
		key.SetActive(false);
		btn.SetActive(false);
		Engine.Frame(dt);
		Touch(j);
		Assert.True(btn.activeSelf && btn.renderer.enabled && j.enabled);
		Click();
		Assert.True(j.animation.IsPlaying("Civilian_death") && key.activeSelf);
		int jailers = NewObjeciveScript.totalJailerCount;
		Assert.Equal("15", text.text);
		Engine.Run(4f);
		Assert.Equal(0.6f, Time.timeScale);
		Engine.Run(0.3f);
		Assert.Equal(1f, Time.timeScale);
		Click();
		// A second click on the dead jailer changes neither the score nor the jailer count.
		Assert.Equal(15, PlayerPrefs.GetInt("scoreValue"));
		Assert.Equal(jailers, NewObjeciveScript.totalJailerCount);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void NinjaDiesHidesItsAreaAndSlowsTimeFor3s() {
		var n = Enemy("ninja", 100, typeof(ninjaDeathscript)).GetComponent<ninjaDeathscript>();
		n.PlayerNinja = p;
		n.NinjaArea = Make("area");
		Engine.Frame(dt);
		// There is no Touch here: the ninja is 20 units off and the click alone starts the kill.
		Click();
		Assert.True(n.animation.IsPlaying("S_Die_fall_backward") && p.animation.IsPlaying("A_Attack_1"));
		Assert.False(n.NinjaArea.activeSelf);
		Assert.Equal("15", text.text);
		Engine.Run(3.7f);
		Assert.True(p.animation.IsPlaying("A_Attack_2"));
		Engine.Run(3.6f);
		// Time is still 0.4 at 7.3 s after the kill and back to 1 by 7.6 s.
		Assert.Equal(0.4f, Time.timeScale);
		Engine.Run(0.3f);
		Assert.Equal(1f, Time.timeScale);
		Click();
		Assert.Equal(15, PlayerPrefs.GetInt("scoreValue"));
		Assert.Empty(Engine.errors);
	}
}
