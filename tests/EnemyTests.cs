/*
 * Runs enemy scripts through the Engine frame by frame and asserts animations, agent speeds,
 * positions, scene loads and prefs at chosen moments. Helpers wire each scene: Ape makes a
 * grounded player whose button and stick stay off, Patrol adds a one-node path, Zombie shares one
 * player and health bar among a test's zombies, and Hunter, Gunner and Enemy<T> wire their own
 * scripts. Shots samples clones each frame and reports how long each lived. The fields are filled
 * again in every test because xUnit makes a new instance for each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest {
	const float dt = 1f / 30f;

	static GameObject Prefab(string name, params Type[] components) {
		return Engine.AsPrefab(Make(name, components));
	}

	// The player on the ground: Gorrila, its stick at rest.
	static GameObject Ape(Vector3 at) {
		// The jump button and joystick are disabled so nothing but the test moves the ape. The
		// ground box is centred at y -11 with height 20, so its top is at y -1.
		Make("JumpButton", typeof(DialogButton)).GetComponent<DialogButton>().enabled = false;
		Make("ground", new Vector3(0, -11, 0), typeof(BoxCollider)).transform.localScale = new Vector3(99, 20, 99);
		var ape = Make("ape", at, typeof(Animation), typeof(BoxCollider), typeof(Gorrila));
		var g = ape.GetComponent<Gorrila>();
		g.GorrilaObject = g.camera = ape;
		g.moveJoystickObject = Make("stick", typeof(JoyStick));
		g.moveJoystickObject.GetComponent<JoyStick>().enabled = false;
		return ape;
	}

	// Way_Points standing still on a one-node path.
	static Way_Points Patrol(GameObject go) {
		var w = go.AddComponent<Way_Points>();
		w.path = Make("path", typeof(PathWay)).GetComponent<PathWay>();
		w.objectToMoveTowards = Make("node", new Vector3(0, 0, 40)).transform;
		w.objectToMoveTowards.parent = w.path.transform;
		return w;
	}

	// Runs frames; lists the clones as they die, with their life in tenths of a second.
	static string Shots(float seconds, params string[] names) {
		string log = "";
		var born = new Dictionary<string, float>();
		// The 1e-4 margin absorbs float drift from summing dt. Thirty steps of 1/30 can land just
		// under 1, which would otherwise run a 31st frame, so Shots(1) runs exactly 30 frames.
		for (float t = 0f; t < seconds - 1e-4f; t += dt) {
			Engine.Frame(dt);
			foreach (string n in names)
				if (GameObject.Find(n + "(Clone)")) {
					if (!born.ContainsKey(n))
						born[n] = Time.time;
				} else if (born.Remove(n, out float at))
					log += n + Mathf.RoundToInt((Time.time - at) * 10) + " ";
		}
		return log;
	}

	GameObject player, bar;

	// A zombie at the origin, the player 20 away, one wander point.
	GameObject Zombie(string name) {
		if (player == null) {
			Make("cam", typeof(Camera), typeof(AudioSource)).tag = "MainCamera";
			player = Make("player", new Vector3(0, 0, 20), typeof(BoxCollider), typeof(Animation));
			player.layer = LayerMask.NameToLayer("ZUESlayer");
			player.tag = "Player";
			player.transform.localScale = new Vector3(5, 1, 5);
			bar = Make("bar");
			bar.transform.localScale = new Vector3(0.05f, 1, 1);
		}
		// The rigidbody is kinematic so physics does not push the zombie. One empty attack clip
		// slot, one wander point at x -30 and one body collider complete the wiring.
		var z = Make(name, typeof(Animation), typeof(AudioSource), typeof(BoxCollider), typeof(Rigidbody), typeof(NavMeshAgent), typeof(ZombiesAI));
		z.tag = "zombies";
		z.rigidbody.isKinematic = true;
		var ai = z.GetComponent<ZombiesAI>();
		ai.ZUES_Player = player;
		ai.ZUES_playerTransform = player.transform;
		ai.HealthBar = bar;
		ai.ZombiAttackClips = new AudioClip[1];
		ai.DestinationPoint_Parent = Make("points");
		Make("point", new Vector3(-30, 0, 0)).transform.parent = ai.DestinationPoint_Parent.transform;
		ai.zombieBodyColliders = new[] { Make("arm", typeof(BoxCollider)) };
		return z;
	}

	[Fact]
	public void ZombieWandersRunsAtThePlayerAndBitesItToDeath() {
		var z = Zombie("VAMPIRE");
		Engine.Run(1.2f);
		Assert.True(z.animation.IsPlaying("walk"));
		// The zombie walks from the origin toward the wander point at x -30 and is at x -3.2 after
		// 1.2 s.
		Assert.Equal("(-3.2, 0.0, 0.0)", z.transform.position.ToString());
		// An offset of (6,0,8) puts the player 10 units away, and one frame later the walk has
		// become a run at speed 3.5.
		player.transform.position = z.transform.position + new Vector3(6, 0, 8);
		Engine.Frame(dt);
		Assert.True(z.animation.IsPlaying("run") && z.GetComponent<NavMeshAgent>().speed == 3.5f);
		Engine.Run(1.5f);
		Assert.True(z.animation.IsPlaying("attack1"));
		// A forward of (0.6,0,0.8) is (6,0,8) divided by its length 10, so the zombie faces the
		// player while biting.
		Assert.Equal("(0.6, 0.0, 0.8)", z.transform.forward.ToString());
		Engine.Run(1);
		Assert.Equal("Player", player.tag);
		Engine.Run(1);
		Assert.True(player.tag == "Untagged" && player.animation.IsPlaying("die00"));
		Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
		Engine.Run(1);
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EachZombieKindWalksAndRunsAtItsSpeed() {
		// With the player 20 away each kind walks at its own speed; once it is 10 away all four
		// run at 3, while VAMPIRE ran at 3.5 in the test above.
		var agents = new[] { "UNDEAD", "GHOUL", "skeleton_knight", "MUMMY" }.Select(k => Zombie(k).GetComponent<NavMeshAgent>()).ToArray();
		Engine.Frame(dt);
		Assert.Equal("1 1.6 1.8 1.8", string.Join(" ", agents.Select(a => a.speed)));
		player.transform.position = new Vector3(0, 0, 10);
		Engine.Frame(dt);
		Assert.Equal("3 3 3 3", string.Join(" ", agents.Select(a => a.speed)));
	}

	[Fact]
	public void OnLevelSixTheFirstBiteEndsTheGame() {
		PlayerPrefs.SetInt("Level", 6);
		Zombie("MUMMY");
		Engine.Frame(dt);
		player.transform.position = new Vector3(0, 0, 2);
		Engine.Run(1.1f);
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void APlayerWeaponKillsTheZombieOnce() {
		var z = Zombie("GHOUL");
		var ai = z.GetComponent<ZombiesAI>();
		// The sword starts 3 units off and moves onto the zombie one frame later, so contact
		// begins during play rather than at creation.
		var sword = Make("sword", new Vector3(0, 0, 3), typeof(BoxCollider));
		sword.tag = "playerweapons";
		Engine.Frame(dt);
		sword.transform.position = Vector3.zero;
		Engine.Frame(dt);
		Assert.True(z.animation.IsPlaying("ZombiegetHit") && z.rigidbody == null);
		Assert.False(ai.enabled || z.collider.enabled || z.GetComponent<NavMeshAgent>().enabled || ai.zombieBodyColliders[0].collider.enabled);
		Engine.Run(3.9f);
		Assert.True(z != null);
		Engine.Run(0.2f);
		Assert.True(z == null);
		// The base constructor zeroed totalSoldierCount, so a 1 here means exactly one kill was
		// counted, worth 15 points.
		Assert.Equal("15 1", PlayerPrefs.GetInt("scoreValue") + " " + NewObjeciveScript.totalSoldierCount);
	}

	[Fact]
	public void SoldierTurretWarnsTurnsFiresAndReloadsAtAPlayerAhead() {
		Make("timer", typeof(Timer)).tag = "Timer";
		// The target starts at (5,0,-5), behind a soldier facing +z, and is later moved ahead to
		// (5,0,5).
		var target = Make("target", new Vector3(5, 0, -5), typeof(GorrilaCollisionScript));
		target.GetComponent<GorrilaCollisionScript>().enabled = false;
		target.transform.parent = Make("ape").transform;
		var s = Make("soldier", typeof(Animation), typeof(SoldierAI));
		var w = Patrol(s);
		var ai = s.GetComponent<SoldierAI>();
		ai.lookAtTarget = target.transform;
		Engine.Run(1);
		Assert.False(s.animation.isPlaying);
		target.transform.position = new Vector3(5, 0, 5);
		Engine.Run(0.5f);
		Assert.True(s.animation.IsPlaying("FireReady_standing") && !w.enabled);
		Engine.Run(3);
		// After 3 s the soldier's forward x lies between 0.6 and 0.7, near the 0.707 of the
		// direction (5,0,5).
		Assert.InRange(s.transform.forward.x, 0.6f, 0.7f);
		Engine.Run(6.4f);
		// Two rounds remain at 10.9 s. After another 0.2 s the magazine holds between 8 and 14
		// again.
		Assert.Equal(2, ai.bulletsFirePerMagazine);
		Engine.Run(0.2f);
		Assert.InRange(ai.bulletsFirePerMagazine, 8, 14);
		target.transform.position = new Vector3(5, 0, 10);
		Engine.Frame(dt);
		Assert.True(s.animation.IsPlaying("Pointing_standing") && w.enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TimerTicksOncePerDurationSkipsPausesAndStopResets() {
		var t = Make("timer", typeof(Timer)).GetComponent<Timer>();
		Func<float, string> after = s => {
			Engine.Run(s);
			return t.Toggle() ? "1" : "0";
		};
		t.SetTimeDuration(1);
		t.StartTimer();
		// With a 1 s duration there is no tick at 0.9 s, one at 1.1 s, and none on an immediate
		// second read.
		Assert.Equal("010", after(0.9f) + after(0.2f) + after(0));
		t.pause();
		Assert.Equal("0", after(5));
		t.resume();
		// Active running time reaches 1.9 s and then 2.2 s, and the second tick appears only at
		// the second read, so the five paused seconds did not count.
		Assert.Equal("01", after(0.8f) + after(0.3f));
		Assert.Equal(2, t.GetToggleCount());
		t.Stop();
		Assert.Equal("0", after(2));
		Assert.Equal(0, t.GetToggleCount());
	}

	GameObject ape;
	Camera main, cam2;
	bool PlayerMoves { get { return ape.GetComponent<Gorrila>().enabled; } }

	GameObject Hunter() {
		// The ape stands 8 units from the hunter at the origin. Only the main camera starts
		// enabled, and the hunter's path walker starts off.
		ape = Ape(new Vector3(0, 0, 8));
		ape.layer = LayerMask.NameToLayer("ShipsLayer_Hunter");
		main = Make("main", typeof(Camera)).camera;
		cam2 = Make("cam2", typeof(Camera)).camera;
		cam2.enabled = false;
		var h = Make("hunter", typeof(Animation), typeof(BoxCollider), typeof(HunterScript));
		h.tag = "hunt";
		var hs = h.GetComponent<HunterScript>();
		hs.Gorrila_Object = ape;
		hs.CamMain = main;
		hs.Cam2 = cam2;
		hs.Blood = Prefab("blood");
		Patrol(h).enabled = false;
		return h;
	}

	[Fact]
	public void AHunterNearForFourSecondsKillsThePlayer() {
		var h = Hunter();
		// The ape survives 3.9 s within 8 units. By 4.2 s the view has switched to cam2, the ape
		// plays Death2 and the hunter runs along its path.
		Engine.Run(3.9f);
		Assert.True(main.enabled && PlayerMoves);
		Engine.Run(0.3f);
		Assert.False(main.enabled || PlayerMoves);
		Assert.True(cam2.enabled && ape.animation.IsPlaying("Death2") && h.animation.IsPlaying("Run") && h.GetComponent<Way_Points>().enabled);
		Engine.Run(4.7f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.3f);
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
	}

	[Fact]
	public void AHunterMetAgainCountsItsFourSecondsAnew() {
		Hunter();
		Engine.Run(1);
		// At z 13 the ape is out of reach for 2 s. Back at 8, another 3.5 s still leaves it alive,
		// though it has now spent 4.5 s near in total, so the count restarted.
		ape.transform.position = new Vector3(0, 0, 13);
		Engine.Run(2);
		ape.transform.position = new Vector3(0, 0, 8);
		Engine.Run(3.5f);
		Assert.True(main.enabled && PlayerMoves);
		Engine.Run(0.7f);
		Assert.False(main.enabled || PlayerMoves);
	}

	[Fact]
	public void ATigerKillsTheHunterWhichThenNeverAttacks() {
		var h = Hunter();
		var tiger = Make("Tiger", new Vector3(3, 0, 0), typeof(BoxCollider), typeof(Rigidbody));
		tiger.rigidbody.useGravity = false;
		Engine.Run(1);
		tiger.transform.position = Vector3.zero;
		Engine.Run(0.5f);
		Assert.True(ape.animation.IsPlaying("Attack2") && h.animation.IsPlaying("Daying_on_belt"));
		Assert.False(main.enabled || PlayerMoves || !cam2.enabled);
		Engine.Run(1);
		Assert.True(ape.animation.IsPlaying("Clean"));
		// About 3.6 s after contact the main camera and control return. Six more seconds with the
		// ape still 8 units from the hunter bring no attack.
		Engine.Run(1.6f);
		Assert.True(main.enabled && PlayerMoves && !cam2.enabled);
		Engine.Run(6);
		Assert.True(main.enabled && ape.animation.IsPlaying("idle02"));
	}

	static T Enemy<T>(string layer, Vector3 at) where T : Component {
		var go = Make(typeof(T).Name, at, typeof(BoxCollider), typeof(Animation), typeof(AudioSource), typeof(T));
		go.layer = LayerMask.NameToLayer(layer);
		return go.GetComponent<T>();
	}

	[Fact]
	public void RangedEnemiesShootWhilePlayRunsAndTheWarriorIsInTheArea() {
		var warrior = Make("Warrior", typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource));
		warrior.rigidbody.useGravity = false;
		Make("area", typeof(BoxCollider), typeof(AreaControl)).collider.isTrigger = true;
		var a = Enemy<EnemyArcher>("ArcherLayer", new Vector3(3, 0, -4));
		a.Player = warrior;
		a.Arrow = Prefab("arrow");
		a.SpawnerPoint = a.gameObject;
		var n = Enemy<ENinjaScript>("NinjaLayer", new Vector3(6, 0, -5));
		n.PlayerNinja = warrior;
		n.EShuriken = Prefab("star");
		n.ESpawnerPoint = n.gameObject;
		var f = Enemy<EnemySwatForces>("Forces", new Vector3(-6, 0, -5));
		f.Player = warrior;
		f.Bullet = Prefab("bullet", typeof(EnemyBullet));
		f.BuletSpawnerPoint = f.gameObject;
		Assert.Equal("", Shots(1, "arrow", "star", "bullet"));
		GamePlay.viewChek = true;
		// Over 3.1 s each kind fires twice: bullets live 0.4 s, arrows and stars 0.5 s.
		Assert.Equal("bullet4 arrow5 star5 bullet4 arrow5 star5 ", Shots(3.1f, "arrow", "star", "bullet"));
		Assert.True(f.animation.IsPlaying("Firing") && f.audio.isPlaying);
		// The archer at (3,0,-4) faces the warrior at the origin: (-3,0,4) divided by its length 5
		// is (-0.6,0,0.8).
		Assert.Equal("(-0.6, 0.0, 0.8)", a.transform.forward.ToString());
		Assert.True(a.animation.IsPlaying("crouch_shootreload") && n.animation.IsPlaying("S_2W_R_swing_right")
			&& n.animation["S_2W_R_swing_right"].speed == 0.8f && warrior.audio.isPlaying);
		// Clearing stayy shows that one frame with the warrior inside the area sets it again.
		AreaControl.stayy = false;
		Engine.Frame(dt);
		Assert.True(AreaControl.stayy);
		warrior.transform.position = new Vector3(0, 0, -10);
		Engine.Run(1);
		Assert.Equal("", Shots(3, "arrow", "star"));
		Assert.Empty(Engine.errors);
	}

	GameObject Gunner(GameObject wolf) {
		var s = Make("gunner", typeof(Animation), typeof(BoxCollider), typeof(AudioSource), typeof(Soldier_Fire));
		var f = s.GetComponent<Soldier_Fire>();
		f.Wolf_ = f.player = wolf;
		f.wolf_mesh = wolf.transform;
		f.cube = s;
		f.actual_Bulet = Prefab("shot", typeof(MeshRenderer));
		f.bulet_move_to = wolf.transform;
		f.cam1 = Make("cam1", typeof(Camera)).camera;
		f.cam2 = Make("cam2", typeof(Camera)).camera;
		return s;
	}

	[Fact]
	public void SoldierFireShootsAStandingPlayerOnce() {
		var wolf = Ape(new Vector3(0, 0, 4));
		var s = Gunner(wolf);
		// A player standing 4 units away has not been fired on at 1.9 s but has been by 2.1 s, and
		// it loses control as it plays 2LegsDeath.
		Engine.Run(1.9f);
		Assert.False(s.audio.isPlaying);
		Engine.Run(0.2f);
		Assert.True(s.audio.isPlaying && s.animation.IsPlaying("FireReady_squat") && wolf.animation.IsPlaying("2LegsDeath")
			&& !wolf.GetComponent<Gorrila>().enabled);
		var shot = GameObject.Find("shot(Clone)");
		// The shot reaches the wolf at (0,0,4) within 0.75 s and is gone 0.75 s later; Game Over
		// loads 1.35 s after that.
		Engine.Run(0.75f);
		Assert.Equal("(0.0, 0.0, 4.0)", shot.transform.position.ToString());
		Engine.Run(0.75f);
		Assert.Null(GameObject.Find("shot(Clone)"));
		Engine.Run(1.35f);
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SoldierFireSparesAPlayerWhoLeftWithinTwoSeconds() {
		var wolf = Ape(new Vector3(0, 0, 4));
		var f = Gunner(wolf).GetComponent<Soldier_Fire>();
		Engine.Run(1.5f);
		// Moving to z 8 at 1.5 s, before the 2 s mark, leaves chek at 0 and control kept.
		wolf.transform.position = new Vector3(0, 0, 8);
		Engine.Run(4);
		Assert.True(f.chek == 0 && wolf.GetComponent<Gorrila>().enabled);
	}

	[Fact]
	public void SoldierFireSparesARunningPlayerAndAGoatSwitchesCameras() {
		var wolf = Make("wolf", new Vector3(0, 0, 3), typeof(Animation));
		wolf.animation["Run"].wrapMode = WrapMode.Loop;
		wolf.animation.Play("Run");
		var f = Gunner(wolf).GetComponent<Soldier_Fire>();
		var goat = Make("goat", new Vector3(3, 0, 0), typeof(BoxCollider), typeof(Rigidbody));
		goat.tag = "Goat";
		goat.rigidbody.useGravity = false;
		f.cam2.enabled = false;
		Engine.Run(1);
		// The goat is moved onto the gunner at the origin after 1 s. No shot follows, and the view
		// moves from cam1 to cam2.
		goat.transform.position = Vector3.zero;
		Engine.Run(2);
		Assert.False(f.audio.isPlaying);
		Assert.True(f.cam2.enabled && !f.cam1.enabled);
	}

	[Fact]
	public void AKeySpawnsAPushedArrowForHalfASecondAndBulletsFly() {
		var arrow = Prefab("arrow", typeof(Rigidbody), typeof(arrowSpawnr));
		arrow.rigidbody.useGravity = false;
		arrow.GetComponent<arrowSpawnr>().force = 500;
		var sp = Make("spawner", new Vector3(1, 2, 3), typeof(spawner));
		sp.transform.rotation = Quaternion.Euler(0, 90, 0);
		sp.GetComponent<spawner>().Arrow = arrow;
		var bullet = Make("bullet", typeof(EnemyBullet));
		bullet.transform.rotation = sp.transform.rotation;
		Input.Set(KeyCode.A, true);
		Engine.Run(2 * dt);
		var clone = GameObject.Find("arrow(Clone)");
		// Velocity is 10 along +x. The 0.3 offset is one 1/30 s frame at 10 units/s, rounded by
		// ToString.
		Assert.Equal("(1.3, 2.0, 3.0) (10.0, 0.0, 0.0)", clone.transform.position + " " + clone.rigidbody.velocity);
		Engine.Run(0.4f);
		Assert.True(clone != null);
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find("arrow(Clone)"));
		// The bullet travels along +x at 30 units per second of game time.
		Assert.Equal(new Vector3(30 * Time.time, 0, 0).ToString(), bullet.transform.position.ToString());
	}

	[Fact]
	public void ArrowScriptLogsItsHit() {
		var arrow = Make("arrow", typeof(BoxCollider), typeof(Rigidbody), typeof(arrowScript));
		arrow.rigidbody.useGravity = false;
		arrow.GetComponent<arrowScript>().force = 500;
		// Log captures the console output, and the expected line names both the wall and the
		// arrow.
		Make("wall", new Vector3(0, 0, 3), typeof(BoxCollider));
		Assert.Contains("Archer Bow is collided with :wallnd name of Obj is :arrow", Log(() => Engine.Run(1)));
	}
}
