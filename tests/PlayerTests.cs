/*
 * Tests the player controls end to end. A HUD camera projects world points to mouse or touch
 * positions, the buttons and joysticks react to those presses, and the Gorrila root with its
 * GorrilaCollisionScript model reacts to the stick, the buttons and tagged objects it is walked
 * into. Player builds the full rig. Go, Shot and Dies move the player, fire a tagged box into the
 * model and check the timed game over. Every frame is 0.05 s through F. Press, Click, Stick and
 * Finger need Hud to have set hud first.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : EngineTest {
	/// <summary>
	/// The stick's rest point, in front of the HUD camera at height 100.
	/// </summary>
	static readonly Vector3 knob = V(-4, 100, 0);
	Camera hud;
	GameObject player, model, stick, hit, fight, jump;
	Gorrila g;
	GorrilaCollisionScript gc;

	void Hud(string tag) {
		(hud = Make("hud", V(0, 100, -10), typeof(Camera)).camera).tag = tag;
	}

	static DialogButton Button(string name, float x) {
		// Two separate sprites let tests tell the normal texture1 from the pressed texture2.
		var b = Make(name, V(x, 100, 0), typeof(BoxCollider), typeof(SpriteRenderer)).AddComponent<DialogButton>();
		b.texture1 = new Sprite();
		b.texture2 = new Sprite();
		b.hasTexture = true;
		return b;
	}

	static Vector3 V(float x, float y, float z) {
		return new Vector3(x, y, z);
	}

	static void F() {
		Engine.Frame(.05f);
	}

	void Press(Vector3 at, bool down) {
		Input.mousePosition = hud.WorldToScreenPoint(at);
		Input.Set(0, down);
		F();
	}

	void Click(GameObject b) {
		Press(b.transform.position, true);
		Press(b.transform.position, false);
	}

	/// <summary>
	/// Releasing first makes each drag start fresh. Then it presses on the knob and moves while
	/// held, the offset in world units.
	/// </summary>
	void Stick(float x, float y) {
		Press(knob, false);
		Press(knob, true);
		Press(knob + V(x, y, 0), true);
	}

	void Finger(int id, Vector3 at, TouchPhase phase) {
		// The touch lasts one frame and is then cleared, so it is not seen again next frame.
		Input.touches = new[] { new Touch(id, hud.WorldToScreenPoint(at), phase) };
		F();
		Input.touches = new Touch[0];
	}

	// Gorrila on the root, its collision script on the model; HUD buttons and stick.
	void Player() {
		Hud("HUDCamera");
		var cam = Make("cam", typeof(Camera), typeof(AudioSource));
		cam.tag = "MainCamera";
		jump = Button("JumpButton", 2).gameObject;
		hit = Button("HitButton", 4).gameObject;
		fight = Button("fight", 6).gameObject;
		stick = Make("stick", knob, typeof(JoyStick));
		stick.GetComponent<JoyStick>().cameraObject = hud.gameObject;
		// A 500-unit cube centred at y -251 has its top at y -1, under the player.
		Make("floor", V(0, -251, 0), typeof(BoxCollider)).transform.localScale = Vector3.one * 500;
		player = Make("player", typeof(Gorrila));
		model = Make("model", typeof(Rigidbody), typeof(Animation), typeof(GorrilaCollisionScript));
		// The box is 3 deep, reaching 1.5 in front of the model. Go and Shot place things within
		// that reach.
		model.AddComponent<BoxCollider>().size = V(3, 1, 3);
		model.rigidbody.useGravity = false;
		model.transform.parent = player.transform;
		Make("eye").transform.parent = model.transform;
		g = player.GetComponent<Gorrila>();
		g.moveJoystickObject = stick;
		g.GorrilaObject = model;
		g.camera = cam;
		g.AlarmAlert = Make("alarm");
		gc = model.GetComponent<GorrilaCollisionScript>();
		gc.Player1 = player;
		gc.HitButton = hit;
		gc.fightButton = fight;
		// GameObject fields that are still null get a new object with a renderer and text. Every
		// Component-typed field is replaced by a fresh component of its type. Array fields are
		// left alone.
		foreach (var f in typeof(GorrilaCollisionScript).GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(gc) == null)
				f.SetValue(gc, Make(f.Name, typeof(MeshRenderer), typeof(TextMesh)));
			else if (f.FieldType.IsSubclassOf(typeof(Component)))
				f.SetValue(gc, Make(f.Name).AddComponent(f.FieldType));
		F();
		// Hit starts hidden, so tests can see it appear only beside usable objects.
		hit.SetActive(false);
	}

	static GameObject Thing(string name, string tag, float z, bool trigger = false) {
		var o = Make(name, V(0, 0, z), typeof(BoxCollider), typeof(Animation));
		o.tag = tag;
		o.collider.isTrigger = trigger;
		// Each object gets a clip, so tests can check that meeting the player started an
		// animation.
		o.animation.clip = new AnimationClip();
		return o;
	}

	static GameObject Chain(string name, string tag, float z) {
		var c = Thing(name, tag, z, true);
		// Three kinematic child bodies. Breaking the chain is expected to make all of them
		// dynamic.
		for (int i = 0; i < 3; i++) {
			var link = Make("link", typeof(Rigidbody));
			link.rigidbody.isKinematic = true;
			link.transform.parent = c.transform;
		}
		return c;
	}

	static void Walker(GameObject o, bool on) {
		// One node far ahead at z 900. The on flag sets whether the waypoint script starts
		// enabled, so tests can see the code switch it.
		var path = Make("path").AddComponent<PathWay>();
		Make("node", V(0, 0, 900)).transform.parent = path.transform;
		var w = o.AddComponent<Way_Points>();
		w.path = path;
		w.objectToMoveTowards = path.transform;
		w.enabled = on;
	}

	// The player steps away, then up to o: the model's box reaches into it.
	void Go(GameObject o) {
		// Stepping 50 back for a frame ends any earlier contact, so the next placement counts as a
		// fresh entry.
		player.transform.position = Vector3.back * 50;
		F();
		player.transform.position = o.transform.position - V(0, 0, 1.5f);
		Engine.Run(.1f);
	}

	GameObject Shot(string tag) {
		// The shot appears 1.2 ahead, inside the model's 1.5 reach. A frame later, tests expect it
		// destroyed, which makes the returned reference compare equal to null.
		var b = Make(tag, model.transform.position + V(0, 0, 1.2f), typeof(BoxCollider));
		b.tag = tag;
		Make("tip").transform.parent = b.transform;
		F();
		return b;
	}

	void Dies(float after) {
		Assert.True(model.animation.IsPlaying("die00"));
		// The game must not be over 0.1 s before after, and must be over by 0.1 s past it.
		Engine.Run(after - .1f);
		Assert.Equal("", PlayerPrefs.GetString("GameOver"));
		Engine.Run(.2f);
		Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
		// Clears GameOver and the other saved values, so the next Player run starts fresh.
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void ButtonClickRaisesOnceWithPressFeedback() {
		Hud("MainCamera");
		var b = Button("b", 2);
		b.cam = hud;
		b.transform.localScale = V(2, 2, 1);
		var s = Make("s", V(-2, 100, 0), typeof(BoxCollider), typeof(SpriteRenderer)).AddComponent<BtnScript>();
		s.normalBtnSprite = new Sprite();
		s.pressBtnSprite = new Sprite();
		int clicks = 0;
		// A click from this button adds 1 and any other sender adds 10, so a wrong sender would
		// show up in the count.
		b.TouchDown_Click_Event += o => clicks += o == b.gameObject ? 1 : 10;
		F();
		Vector3 at = b.transform.position;
		var r = b.GetComponent<SpriteRenderer>();
		// Start has already shifted the button from x 2 to 1.8 and shrunk its x scale from 2 to
		// 1.8.
		Assert.True(at == V(1.8f, 100, 0) && b.transform.localScale == V(1.8f, 2, 1));
		Press(at, true);
		Engine.Run(.5f);
		Assert.True(r.sprite == b.texture2 && b.transform.localScale == V(1.3f, 1.5f, 1));
		Press(at, false);
		Engine.Run(.5f);
		Assert.True(clicks == 1 && r.sprite == b.texture1 && b.transform.localScale == V(1.8f, 2, 1));
		// A press released away from the button, over the knob, adds no click.
		Press(at, true);
		Press(knob, false);
		Assert.Equal(1, clicks);
		Press(s.transform.position, true);
		Assert.Same(s.pressBtnSprite, s.GetComponent<SpriteRenderer>().sprite);
		Press(knob, false);
		Assert.Same(s.normalBtnSprite, s.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void TouchesClickButtonsAndDragTheArcherStick() {
		// On Android these checks drive input only through Input.touches.
		Application.platform = RuntimePlatform.Android;
		Hud("HUDCamera");
		var b = Button("b", 2);
		int clicks = 0;
		b.TouchDown_Click_Event += o => clicks++;
		var a = Make("a", knob, typeof(BoxCollider)).AddComponent<ArcherJoyStick>();
		a.cameraObject = hud.gameObject;
		F();
		Vector3 at = b.transform.position;
		Finger(0, at, TouchPhase.Began);
		Assert.Same(b.texture2, b.GetComponent<SpriteRenderer>().sprite);
		Finger(0, at, TouchPhase.Ended);
		Engine.Run(.5f);
		// After the touch click, the button settles back to the normal sprite at scale 0.9, 1.
		Assert.True(clicks == 1 && b.GetComponent<SpriteRenderer>().sprite == b.texture1 && b.transform.localScale == V(.9f, 1, 1));
		Finger(0, at, TouchPhase.Began);
		// A touch that begins on the button and ends elsewhere does not click. Finger 2 moving
		// does not drag the stick that finger 1 holds.
		Finger(0, knob, TouchPhase.Ended);
		Finger(1, knob, TouchPhase.Began);
		Finger(2, knob + Vector3.up, TouchPhase.Moved);
		Assert.True(clicks == 1 && a.transform.position == knob);
		Finger(1, knob + V(2, 0, 0), TouchPhase.Moved);
		// Finger 1's 2-unit drag reads as (2, 0, 0), and ending the touch snaps the stick back.
		Assert.True(a.GetPosition() == V(2, 0, 0));
		Finger(1, knob, TouchPhase.Ended);
		Assert.True(a.transform.position == knob);
	}

	[Fact]
	public void JoyStickFollowsDragWithinRadiusAndSnapsBack() {
		Hud("HUDCamera");
		stick = Make("stick", knob, typeof(JoyStick));
		var js = stick.GetComponent<JoyStick>();
		js.cameraObject = hud.gameObject;
		// A drag of 2 moves the knob 2 but reads 1. A drag of 9, past radius 6, reads 3.
		js.radius = 6;
		var archer = Make("archer", typeof(archerJoyStickControl));
		archer.GetComponent<archerJoyStickControl>().moveJoystickObject2 = stick;
		F();
		Stick(2, 0);
		Assert.True(stick.transform.position == knob + V(2, 0, 0) && js.GetPosition() == V(1, 0, 0));
		float y = archer.transform.eulerAngles.y;
		F();
		// Holding the stick right turns the archer 1° in the next 0.05 s frame.
		Assert.Equal(y + 1, archer.transform.eulerAngles.y, 2);
		Stick(0, 9);
		Assert.True(js.GetPosition() == V(0, 3, 0));
		Press(knob, false);
		Assert.True(stick.transform.position == knob);
		js.joystickEnabled = false;
		// A disabled stick ignores drags and stays at rest.
		Stick(2, 0);
		Assert.True(stick.transform.position == knob);
	}

	[Fact]
	public void StickRunsWalksTurnsAndIdlesThePlayer() {
		Player();
		var an = model.animation;
		var p = player.transform;
		// Stick y, then the metres a second and, walking, the walk clip's speed.
		foreach (float[] c in new[] { new[] { 1.5f, 7.5f }, new[] { .3f, 1.5f }, new[] { -.3f, -1.5f } }) {
			Stick(0, c[0]);
			float z = p.position.z;
			Engine.Run(1);
			Assert.Equal(c[1], p.position.z - z, 1);
			Assert.True(c[0] > 1 ? an.IsPlaying("run01") : an.IsPlaying("walk01") && an["walk01"].speed == c[1]);
		}
		// A Hurdle or Enemy object 4 ahead and 2 up switches running to the Attack clip.
		foreach (string tag in new[] { "Hurdle", "Enemy" }) {
			var h = Thing(tag, tag, p.position.z + 4);
			h.transform.position += Vector3.up * 2;
			Stick(0, 1.5f);
			Assert.True(an.IsPlaying("Attack"));
			Object.Destroy(h);
		}
		// Holding the stick fully right for 1 s turns the player to between 30° and 32°.
		Stick(1, 0);
		Engine.Run(1);
		Assert.InRange(p.eulerAngles.y, 30, 32);
		Press(knob, false);
		Assert.True(an.IsPlaying("idle02"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void JumpButtonJumpsOnceASecondAndTheStickClimbsLadders() {
		Player();
		// A 60-tall ladder trigger. In it, stick y 0.3 climbs 4 to 6 units in a second.
		var l = Thing("ladder", "ladder", 5, true);
		l.transform.localScale = V(1, 60, 1);
		Go(l);
		Assert.True(GorrilaCollisionScript.ladderArea);
		Stick(0, .3f);
		float y = player.transform.position.y;
		Engine.Run(1);
		Assert.InRange(player.transform.position.y - y, 4, 6);
		player.transform.position = Vector3.zero;
		Press(knob, false);
		Click(jump);
		Assert.True(model.animation.IsPlaying("jump01"));
		// A second click right away reads 90 upward. One a second later reads 180.
		Click(jump);
		Assert.Equal(90, model.rigidbody.velocity.y, 1);
		Engine.Run(1);
		Click(jump);
		Assert.Equal(180, model.rigidbody.velocity.y, 1);
		Engine.Run(1);
	}

	[Fact]
	public void DogInRangeAttacksAndBlinksTheAlarmUntilOutOfRange() {
		var dog = Thing("GermanShepherdLP", "Enemy", 40);
		// The dog sits on ShipsLayer, with its sound off and a waypoint walker running.
		dog.layer = LayerMask.NameToLayer("ShipsLayer");
		dog.AddComponent<AudioSource>().enabled = false;
		Walker(dog, true);
		Player();
		var alarm = g.AlarmAlert;
		var w = dog.GetComponent<Way_Points>();
		dog.transform.position = V(0, 0, 8);
		F();
		// At 8 ahead, the dog stops walking, attacks with sound, faces the player and raises the
		// alarm.
		Assert.True(!w.enabled && dog.animation.IsPlaying("Attack") && dog.audio.enabled && dog.transform.forward == Vector3.back && GameConstants.JailAlarm && alarm.activeSelf);
		// The alarm object blinks: it is off by 0.45 s and back on by 0.75 s.
		Engine.Run(.45f);
		Assert.False(alarm.activeSelf);
		Engine.Run(.3f);
		Assert.True(alarm.activeSelf);
		LaserScopeCSharp.SecurityCamera = true;
		dog.transform.position = V(0, 0, 40);
		F();
		// At 40 away the dog resumes walking, but the alarm stays raised while SecurityCamera is
		// true. It clears within 1 s once that is false.
		Assert.True(w.enabled && dog.animation.IsPlaying("Walk") && !dog.audio.enabled && GameConstants.JailAlarm);
		LaserScopeCSharp.SecurityCamera = false;
		Engine.Run(1);
		Assert.False(GameConstants.JailAlarm || alarm.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void KeyLetsTheHitButtonBreakTheDoorChain() {
		Player();
		GameObject key = Thing("key", "key", 5), chain = Chain("chain", "doorChain", 10), gate = Thing("JailMainGate", "gate", 30);
		// Without the key, the chain shows no hit button. Picking up the key hides it and counts
		// one key.
		Go(chain);
		Assert.False(hit.activeSelf);
		Go(key);
		Assert.True(!key.activeSelf && GameConstants.Doorkey && NewObjeciveScript.totalJailKeyCount == 1);
		Go(chain);
		Click(hit);
		Assert.All(chain.GetComponentsInChildren<Rigidbody>(), r => Assert.False(r.isKinematic));
		// Breaking the chain frees its links, opens the gate, uses up the key and hides the hit
		// button.
		Assert.True(gate.animation.isPlaying && !GameConstants.Doorkey && !hit.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HitButtonOpensDoorsAndTakesTheMachineGun() {
		Player();
		GameObject door = Thing("SecurityOfficerDoor", "SecurityOfficerDoor", 10, true), tunnel = Thing("TunnelGate", "t", 20), gun = Thing("gun", "Machinegun", 30);
		Make("SentryGunGroup");
		gc.MachineGunParts.SetActive(false);
		Go(door);
		Click(hit);
		Assert.True(door.animation.isPlaying);
		// The hit button stays hidden at the tunnel until TunnelDoor is false.
		Go(tunnel);
		Assert.False(hit.activeSelf);
		GorrilaCollisionScript.TunnelDoor = false;
		Go(tunnel);
		Click(hit);
		Assert.True(tunnel.animation.isPlaying && tunnel.collider.isTrigger);
		Go(gun);
		Click(hit);
		// Taking the gun shows its parts, removes SentryGunGroup, adds 15 to the score and counts
		// one gun.
		Assert.True(gc.MachineGunParts.activeSelf && GameObject.Find("SentryGunGroup") == null);
		Assert.True(PlayerPrefs.GetInt("scoreValue") == 15 && NewObjeciveScript.totalMachineGunCount == 1);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void InnerGateAndJailButtonSetThePrisonersRunning() {
		// Level 4 frees only the inner prisoners. Level 7's jail button then frees the outer ones
		// and hides Levl7Gate.
		PlayerPrefs.SetInt("Level", 4);
		Player();
		GameObject inner = Make("in", typeof(Animation)), outer = Make("out", typeof(Animation)), gate = Thing("JailInnergate", "g", 30);
		Walker(inner, false);
		Walker(outer, false);
		gc.InnerJail_Prisoners = new[] { inner };
		gc.OuterJail_Prisoners = new[] { outer };
		GameConstants.Doorkey = true;
		Go(Chain("Chainn", "c", 10));
		Click(hit);
		Engine.Run(.5f);
		Assert.True(gate.animation.isPlaying && inner.GetComponent<Way_Points>().enabled && !outer.GetComponent<Way_Points>().enabled);
		Assert.True(inner.animation.IsPlaying("Move_Sprint450") && inner.animation["Move_Sprint450"].wrapMode == WrapMode.Loop);
		PlayerPrefs.SetInt("Level", 7);
		Go(Thing("JailButton", "b", 20));
		Engine.Run(.5f);
		Assert.True(outer.GetComponent<Way_Points>().enabled && outer.animation.IsPlaying("Move_Sprint450") && !gc.Levl7Gate.activeSelf);
		Assert.True(PlayerPrefs.GetInt("scoreValue") == 15 && NewObjeciveScript.totalInnerJailPrisonersCount == 1 && NewObjeciveScript.totalJailButtonCount == 1);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FightButtonSwordMapPlaceAndObjectivePoint() {
		Player();
		gc.PlayerSword.SetActive(false);
		Click(fight);
		// Fighting shows the sword, disables Gorrila and plays attack01. After 1 s both are
		// restored.
		Assert.True(gc.PlayerSword.activeSelf && !g.enabled && model.animation.IsPlaying("attack01"));
		Engine.Run(1);
		Assert.True(!gc.PlayerSword.activeSelf && g.enabled);
		gc.mapCamera.SetActive(false);
		var m = Thing("mapPlace", "mapPlace", 10, true);
		Go(m);
		// Reaching mapPlace shows the map camera, hides the place and saves 1.
		Assert.True(gc.mapCamera.activeSelf && !m.activeSelf && PlayerPrefs.GetInt("mapPlace") == 1);
		Go(Thing("ObjectivePoint", "o", 20, true));
		Assert.Equal(1, NewObjeciveScript.totalObjectivePointCount);
	}

	[Fact]
	public void BulletsAndTheShieldEndInGameOver() {
		Player();
		// Each SwatForces bullet takes 0.2 off the health bar's x scale. The fifth empties it and
		// starts the death.
		for (int i = 0; i < 5; i++) {
			Assert.False(model.animation.IsPlaying("die00"));
			Assert.Equal(1 - .2f * i, gc.PlayerHealth.transform.localScale.x, 3);
			Assert.True(Shot("SwatForcesBullet") == null);
		}
		Assert.True(gc.PlayerHealth.transform.localScale.x < .01f && !g.enabled);
		Dies(1.5f);
		// A single Bullet or machineGunBullet kills at once, with the same 1.5 s delay.
		foreach (string tag in new[] { "Bullet", "machineGunBullet" }) {
			Player();
			Assert.True(Shot(tag) == null);
			Dies(1.5f);
		}
		Player();
		GameObject hunter = Make("hunter", V(0, 0, 20)), shield = Thing("shield", "sheild", 20, true);
		hunter.tag = "hunt";
		shield.transform.parent = hunter.transform;
		// A PauseButton exists so the test can see the shield hit remove it.
		Make("PauseButton");
		// The scene's bullet flies from the shield's shot on, holding time at half speed.
		var bullet = Make("bullet", typeof(BulletScript));
		F();
		Assert.True(bullet.transform.position == Vector3.zero && Time.timeScale == 1);
		Go(shield);
		Assert.True(!g.enabled && GameObject.Find("PauseButton") == null);
		// Touching the shield disables the player, starts the bullet forward and halves the time
		// scale. Game over follows after 6.9 s.
		Assert.True(bullet.transform.position.z > 0.5f && Time.timeScale == 0.5f);
		Dies(6.9f);
		Assert.Empty(Engine.errors);
	}
}
