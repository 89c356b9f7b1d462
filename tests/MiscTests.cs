/*
 * Tests smaller scripts, one fact each: the health time bar, goat and statue collisions, clip
 * switching with trigger-area logging, sorting order and a clamped value, the Utils screen mapping
 * and input checks, the smooth-follow camera, a GUI menu and a start-up greeting. Body makes
 * gravity-free physics boxes. Press holds or releases mouse button 0 for one 0.02 s frame. Click
 * and the inline Log calls capture printed text, so tests compare logs as strings.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MiscTests : EngineTest {
	static void Near(Vector3 expected, Vector3 actual) {
		// Vectors count as equal within a distance of 0.01. The message shows both values.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	static GameObject Body(string name, string tag, Vector3 position, Vector3 velocity) {
		var go = Make(name, position, typeof(BoxCollider), typeof(Rigidbody));
		go.tag = tag;
		// With gravity off, only the given velocity moves the body.
		go.rigidbody.useGravity = false;
		go.rigidbody.velocity = velocity;
		return go;
	}

	// Presses mouse button 0 at a screen point for a frame, then releases it; returns what was printed.
	static void Press(bool down) {
		// One call is exactly one frame. A click needs a true call followed by a false call.
		Input.Set(0, down);
		Engine.Frame(0.02f);
	}

	static string Click(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		return Log(() => {
			Press(true);
			Press(false);
		});
	}

	[Fact]
	public void TimeBarAsksToKillASceneAnimalOnceThenEndsTheGame() {
		// The only Enemy-tagged object is named Rabbit. The bar is expected to name it in its
		// prompt.
		Make("Rabbit").tag = "Enemy";
		var button = Make("button");
		button.SetActive(false);
		var blink = Make("blink", typeof(TextMesh));
		var sprite = Make("sprite", typeof(SpriteRenderer));
		sprite.transform.parent = blink.transform;
		sprite.renderer.enabled = false;
		var bar = Make("bar", typeof(HealthBar)).GetComponent<HealthBar>();
		bar.Blinking_Button = button;
		bar.Blink = blink.GetComponent<TextMesh>();
		// At 19 s the bar is still above 0.8 and the button hidden. By 30 s the prompt has
		// appeared, and i records that it was asked once.
		Engine.Run(19f);
		Assert.True(bar.transform.localScale.x > 0.8f && !button.activeSelf);
		Engine.Run(11f);
		Assert.True(button.activeSelf && sprite.renderer.enabled);
		// The prompt is compared exactly, including its leading spaces and line break.
		Assert.Equal("       Kill Rabbit\nTo increase Health", blink.GetComponent<TextMesh>().text);
		Assert.Equal("Rabbit", HealthBar.Health_Increasing_Animals_name);
		Assert.Equal(1, bar.i);
		// At 99 s elapsed the game still runs. By 100.5 s it has loaded Game Over and saved
		// "over".
		Engine.Run(69f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(1.5f);
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CollisionsSpawnExplosionAndOnlyAGoatKillsTheStatue() {
		var statue = Make("statue", typeof(BoxCollider), typeof(Animation), typeof(StaticGoatCollision));
		statue.GetComponent<StaticGoatCollision>().dieAnimation = new AnimationClip { name = "die" };
		// A Player-tagged box touching the statue at x 0.8 must not start the die clip.
		Body("player", "Player", new Vector3(0.8f, 0, 0), Vector3.zero);
		Engine.Frame(0.02f);
		Assert.False(statue.animation.isPlaying);
		// The goat starts at x -2 and moves at 6 units/s. With unit boxes, the faces meet after 1
		// unit, about 0.17 s, inside the 0.2 s run.
		var goat = Body("goat", "Goat", new Vector3(-2, 0, 0), new Vector3(6, 0, 0));
		goat.AddComponent<cubeCollisionFun>().explosionPrefab = Engine.AsPrefab(Make("boom")).transform;
		Engine.Run(0.2f, 0.02f);
		Assert.True(statue.animation.IsPlaying("die"));
		Transform boom = GameObject.Find("boom(Clone)").transform;
		Near(Vector3.left, boom.up);
		// The explosion copy sits near the contact face, around x -0.5, with its up axis pointing
		// back along -x toward the goat.
		Assert.InRange(boom.position.x, -0.6f, -0.4f);
	}

	[Fact]
	public void AnimationEndAreaLogSortingAndClamp() {
		var gorilla = Make("gorilla", typeof(Animation), typeof(GorrilaAnimationSwitcher));
		var switcher = gorilla.GetComponent<GorrilaAnimationSwitcher>();
		// Each clip's end event, as a clip asset carries it, names the switcher's handler.
		var end = new AnimationEvent { functionName = "onAnimationCompleteEvent", time = 1f };
		var clips = new[] { new AnimationClip { name = "walk01" }, new AnimationClip { name = "roar" }, new AnimationClip { name = "beat" } };
		foreach (var clip in clips) {
			clip.AddEvent(end);
			gorilla.animation.AddClip(clip, clip.name);
		}
		switcher.RandomAnimationNames = new[] { clips[1], clips[2] };
		gorilla.animation.Play("walk01");
		Make("area", typeof(BoxCollider), typeof(NinjaAreaHandler)).collider.isTrigger = true;
		var text = Make("text", typeof(MeshRenderer), typeof(setsortingorder));
		text.GetComponent<setsortingorder>().sortingOrder = 5;
		var my = Make("my", typeof(MyScript)).GetComponent<MyScript>();
		// MyValue is clamped: 42 becomes 10 after one frame, and the -3 set below ends as 1.
		my.MyValue = 42;
		Engine.Frame(0.02f);
		Assert.Equal(5, text.renderer.sortingOrder);
		Assert.Equal(10, my.MyValue);
		my.MyValue = -3;
		var seen = new HashSet<string>();
		Engine.Run(0.5f, 0.02f);
		// At 0.5 s walk01 has not reached its 1 s end event, so it still plays.
		Assert.True(gorilla.animation.IsPlaying("walk01"));
		for (int k = 0; k < 20; k++) {
			Engine.Run(0.5f, 0.02f);
			seen.Add(gorilla.animation.IsPlaying("roar") ? "roar" : gorilla.animation.IsPlaying("beat") ? "beat" : "");
		}
		// Every half-second sample over 10 s finds roar or beat playing, never neither, and both
		// appear.
		Assert.Equal(new HashSet<string> { "roar", "beat" }, seen);
		// The stealth box at z 0.5 overlaps the trigger at the origin. Moving it to z 3 ends the
		// overlap, giving one enter, one stay and one exit line.
		var stealth = Body("stealth", "Player", new Vector3(0, 0, 0.5f), Vector3.zero);
		string log = Log(() => {
			Engine.Run(0.04f, 0.02f);
			stealth.transform.position = new Vector3(0, 0, 3);
			Engine.Frame(0.02f);
		});
		Assert.Equal(">>> Stealth entered in Ninja attack Area\n>>> Stealth stayed in Ninja attack Area\n>>> Stealth is out of Ninja attack Area\n", log);
		Assert.Equal(1, my.MyValue);
	}

	[Fact]
	public void UtilsMapTheDesignOntoTheScreen() {
		Screen.width = 1920;
		Screen.height = 1080;
		// The design size is 960 by 640, so on 1920 by 1080, 480 maps to 960 and 320 maps to 540.
		Assert.Equal(960f, Utils.getX(480));
		Assert.Equal(540f, Utils.getY(320));
		Assert.Equal(960f, Utils.percX(480));
		Assert.Equal(540f, Utils.percY(320));
		// k = 640/960 × 1920/1080 ≈ 1.185, so x 3 maps to about 3.56.
		float k = 640f / 960 * 1920 / 1080;
		Assert.Equal(3 * k, Utils.getVector3(new Vector3(3, 1, 0)).x, 4);
		Assert.Equal(3 * k, Utils.getMultiObjPosX(3), 4);
		var t = Make("sign", new Vector3(3, 4, 5)).transform;
		t.localScale = new Vector3(3, 2, 1);
		Assert.Equal(3 * k, Utils.getMultiObjectX(t), 4);
		Assert.Equal(2 * 1.5f * 1920 / 1080, Utils.getMultiObjectY(t), 4);
		Utils.makeMultiresObject(t);
		// Only local x is rescaled, to 3k. Scale y and z and position y and z keep their values.
		Near(new Vector3(3 * k, 2, 1), t.localScale);
		Near(new Vector3(3 * k, 4, 5), t.localPosition);
		var utils = new Utils();
		Input.Set(KeyCode.Escape, true);
		// Escape counts only in the frame it goes down. The next frame reports false while the key
		// is still held.
		Assert.True(utils.isBackKeyPressed());
		Engine.Frame(0.02f);
		Assert.False(utils.isBackKeyPressed());
		// The default reachability and the carrier network both count as connected. Only
		// NotReachable returns false.
		Assert.True(Utils.isInternetConnected());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(Utils.isInternetConnected());
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(Utils.isInternetConnected());
	}

	[Fact]
	public void CameraSettlesBehindAndAboveItsTarget() {
		var target = Make("player").transform;
		target.eulerAngles = new Vector3(0, 90, 0);
		var follow = Make("camera", new Vector3(3, 0, 3), typeof(Camera), typeof(SmoothFollow)).GetComponent<SmoothFollow>();
		Transform cam = follow.transform;
		Engine.Frame(0.1f);
		// With no target, the camera stays put and logs no error.
		Near(new Vector3(3, 0, 3), cam.position);
		Assert.Empty(Engine.errors);
		follow.target = target;
		Engine.Frame(0.1f);
		// 20% of the height and 30% of the yaw closed in one 0.1 s frame.
		Near(new Vector3(-10 * Mathf.Sin(27 * Mathf.Deg2Rad), 1, -10 * Mathf.Cos(27 * Mathf.Deg2Rad)), cam.position);
		Engine.Run(10f);
		// A target yawed 90° faces +x. After settling, the camera sits 10 behind it and 5 above,
		// looking down at it.
		Near(new Vector3(-10, 5, 0), cam.position);
		Near(new Vector3(10, -5, 0).normalized, cam.forward);
		follow.lockRotation = true;
		follow.heightRotation = 2;
		Engine.Frame(0.1f);
		// With lockRotation and heightRotation 2, the view drops 2 per 10 across instead of 5.
		Near(new Vector3(10, -2, 0).normalized, cam.forward);
	}

	[Fact]
	public void GuiMenuButtonsPrintWhenReleasedOnThem() {
		Make("menu", typeof(UnityGUI));
		Engine.Frame(0.02f);
		// The 640 - y terms turn the GUI's top-down y into the mouse's bottom-up y.
		Input.mousePosition = new Vector3(60, 640 - 50, 0);
		Assert.Equal("", Log(() => Press(true)));
		// A menu button prints on release over it, not on the press.
		Assert.Equal("button 1 clicked\n", Log(() => Press(false)));
		Assert.Equal("button 2 clicked\n", Click(60, 640 - 80));
		Assert.Equal("button clicked\n", Click(480, 320));
		// y 65 falls between the two level buttons, so nothing prints.
		Assert.Equal("", Click(60, 640 - 65));
		// A press on "Level 2" dragged off and released outside clicks nothing.
		Assert.Equal("", Log(() => {
			Input.mousePosition = new Vector3(60, 640 - 80, 0);
			Press(true);
			Input.mousePosition = new Vector3(300, 300, 0);
			Press(false);
		}));
	}

	[Fact]
	public void GreetingLogsAtStart() {
		Make("greeter", typeof(VariablesTest));
		// Start prints all three greeting lines during the first frame.
		Assert.Equal("Message from the Start function\nditto\nHi, Fred, glad to have you aboard.\n", Log(() => Engine.Frame(0.02f)));
	}
}
