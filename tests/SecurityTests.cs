/*
 * Drives the security scripts through a simulated engine frame by frame and checks what they
 * visibly do: the laser scope's beam, pointer and alarm flags, the CCTV trigger, waypoint
 * following and the clip each animal plays. Helpers build the scenes. Scope places a scope under a
 * named parent, Player puts a box collider ten units ahead on +z, and Follower builds a path of
 * child nodes. The alarm flags are static, so tests read them after runs timed around a 2.5 second
 * window.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SecurityTests : EngineTest {
	// A laser scope under a parent of the given name, looking along +z from the origin.
	static LaserScopeCSharp Scope(string parent, float x = 0f) {
		var scope = Make("scope", new Vector3(x, 0, 0), typeof(LineRenderer), typeof(AudioSource), typeof(LaserScopeCSharp));
		// The parent's name is what the tests vary, since "P_Security_Camera" and "Sentry Gun"
		// react differently to the same hit.
		scope.transform.parent = Make(parent).transform;
		// Audio starts disabled so that its being switched on can be asserted as part of the
		// alarm.
		scope.audio.enabled = false;
		return scope.GetComponent<LaserScopeCSharp>();
	}

	static GameObject Player(params System.Type[] components) {
		var player = Make("StealthChar", new Vector3(0, 0, 10), components);
		// A box 4 units wide spans x from -2 to 2, so a scope placed 1.5 units to the side still
		// hits the player.
		player.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
		return player;
	}

	/// <summary>
	/// text is a regex pattern, and each match in the captured log counts once.
	/// </summary>
	static int Count(string log, string text) { return Regex.Matches(log, text).Count; }

	[Fact]
	public void SecurityCameraBeamHitsPlayerAndRaisesAlarmForTwoAndAHalfSeconds() {
		var scope = Scope("P_Security_Camera");
		scope.pointer = Make("pointer", typeof(MeshRenderer));
		GameObject player = Player();
		var line = scope.GetComponent<LineRenderer>();
		Assert.NotNull(scope.GetComponent<perFrameRaycastCSharp>());
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		// The beam ends at z 9.5, the near face of the depth-1 box centred at z 10.
		Assert.Equal(new Vector3(0, 0, 9.5f), line.GetPosition(1));
		// The pointer sits just in front of the hit point, with its up facing back along the beam.
		Assert.True(Vector3.Distance(new Vector3(0, 0, 9.405f), scope.pointer.transform.position) < 1e-3f);
		Assert.True(Vector3.Distance(Vector3.back, scope.pointer.transform.up) < 1e-3f);
		Assert.True(GameConstants.JailAlarm && LaserScopeCSharp.SecurityCamera && scope.audio.enabled);
		// Width and texture scroll are sampled so the next frame can show the beam animating.
		float width = line.startWidth, scroll = scope.renderer.material.mainTextureOffset.x;
		Engine.Frame(0.1f);
		Assert.NotEqual(width, line.startWidth);
		Assert.NotEqual(scroll, scope.renderer.material.mainTextureOffset.x);
		player.transform.position = new Vector3(0, 0, -10);
		Engine.Run(2.2f, 0.1f);
		// With the player moved behind the scope the beam hits nothing, runs to 120 units and the
		// pointer is hidden.
		Assert.Equal(new Vector3(0, 0, 120), line.GetPosition(1));
		Assert.False(scope.pointer.renderer.enabled);
		Assert.True(GameConstants.JailAlarm);
		// The alarm outlasts the hit by about 2.5 s: it is still on at 2.5 s in and off by 2.7 s.
		Engine.Run(0.2f, 0.1f);
		Assert.False(GameConstants.JailAlarm || LaserScopeCSharp.SecurityCamera || scope.audio.enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AlarmIsRaisedOnceWhileItRunsAndTheSentryGunThenStopsThePlayerOnce() {
		Scope("Sentry Gun");
		GameObject player = Player(typeof(Gorrila));
		// A sentry scope hitting the player on its own neither fires nor stops the player.
		Engine.Run(0.5f);
		Assert.True(player.GetComponent<Gorrila>().enabled && !GameConstants.machineGunFire);
		Scope("P_Security_Camera", 1.5f);
		// For two seconds both scopes hit the player, yet each message appears once, so repeated
		// hits neither raise the alarm again nor fire again.
		string log = Log(() => Engine.Run(2f));
		Assert.Equal(1, Count(log, "Laser Scope detected player"));
		Assert.Equal(1, Count(log, "machineGun Bool"));
		Assert.False(player.GetComponent<Gorrila>().enabled || player.GetComponent<CharacterController>().enabled);
		Assert.True(GameConstants.machineGunFire);
	}

	[Fact]
	public void CctvSeeingThePlayerRaisesAlarmAndSwitchesItsTriggerOffForTwoAndAHalfSeconds() {
		GameObject player = Player(typeof(Rigidbody));
		// Kinematic, so the player moves only when its position is set.
		player.rigidbody.isKinematic = true;
		var cctv = Make("cctv", new Vector3(0, 0, 20), typeof(AudioSource), typeof(DoneCCTVPlayerDetection));
		var trigger = cctv.AddComponent<MeshCollider>();
		trigger.isTrigger = true;
		cctv.audio.enabled = false;
		Engine.Run(0.5f, 0.1f);
		Assert.False(GameConstants.JailAlarm);
		// Placing the player inside the CCTV's trigger mesh raises the alarm and disables the
		// trigger.
		player.transform.position = cctv.transform.position;
		Engine.Run(0.2f, 0.1f);
		Assert.True(GameConstants.JailAlarm && LaserScopeCSharp.SecurityCamera && cctv.audio.enabled && !trigger.enabled);
		player.transform.position = Vector3.zero;
		// The alarm holds for 2.4 s after the player leaves, then clears within 0.2 s more and the
		// trigger is enabled again.
		Engine.Run(2.4f, 0.1f);
		Assert.True(GameConstants.JailAlarm);
		Engine.Run(0.2f, 0.1f);
		Assert.False(GameConstants.JailAlarm || LaserScopeCSharp.SecurityCamera || cctv.audio.enabled);
		Assert.True(trigger.enabled);
		Assert.Empty(Engine.errors);
	}

	// A path whose children are nodes at the given points, and a follower on it heading to node 0.
	static Way_Points Follower(string name, bool circular, params Vector3[] points) {
		var path = Make("path", typeof(PathWay)).GetComponent<PathWay>();
		path.isCircular = circular;
		foreach (Vector3 p in points)
			Make("node", p).transform.parent = path.transform;
		var follower = Make(name, typeof(Animation), typeof(Way_Points)).GetComponent<Way_Points>();
		follower.path = path;
		// At speed 3 one 0.1 s frame moves the follower 0.3 units toward node 0, which is checked
		// below.
		follower.objectToMoveTowards = path.transform.GetChild(0);
		follower.speed = 3;
		follower.turnSpeed = 5;
		return follower;
	}

	[Fact]
	public void FollowerWalksTheChildNodesInOrderWrapsOnACircularPathAndStopsAtAnOpenPathsEnd() {
		Way_Points follower = Follower("Dog", true, new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 0), new Vector3(0, 0, -5));
		Way_Points end = Follower("Cat", false, new Vector3(0, 0, 3));
		Engine.Frame(0.1f);
		// nodes is filled from the path's children in sibling order.
		Assert.Equal(Enumerable.Range(0, 4).Select(follower.path.transform.GetChild), follower.path.nodes);
		Assert.True(Mathf.Abs(follower.transform.position.magnitude - 0.3f) < 1e-4f);
		var visited = new System.Collections.Generic.List<int> { 0 };
		// 600 frames cover 180 units, more than three laps of the roughly 56-unit loop, and an
		// index is recorded only when it changes.
		for (int i = 0; i < 600; i++) {
			Engine.Frame(0.1f);
			if (follower.currentNodeIndex != visited.Last())
				visited.Add(follower.currentNodeIndex);
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0, 1, 2, 3 }, visited.Take(8));
		Assert.Same(follower.path.nodes[visited.Last()], follower.objectToMoveTowards);
		// The open one-node path leaves its follower on node 0, near that node.
		Assert.True(end.currentNodeIndex == 0 && (end.transform.position - end.path.nodes[0].position).magnitude < 2);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HuntersWalkOrRunDuringTheAlarmAndAnimalsPlayTheirRun() {
		// Pairs of follower name and the clip it should play.
		var clips = new[] { "LION", "run", "BEAR", "run", "Gorilla", "Run", "Wolf", "Run", "cheetahh", "Slow Run",
			"panther", "Slow Run", "ELEPHANT", "ambleTuskAttack", "Fox", "run_fast", "Hunter", "Walking", "HunterMain", "Walking" };
		var animals = new Way_Points[clips.Length / 2];
		for (int i = 0; i < animals.Length; i++)
			animals[i] = Follower(clips[2 * i], false, new Vector3(0, 0, 50));
		Engine.Frame(0.1f);
		for (int i = 0; i < animals.Length; i++)
			Assert.True(animals[i].animation.IsPlaying(clips[2 * i + 1]), clips[2 * i]);
		// The last entry is the hunter; the alarm raises its speed from 1.5 to 5 and switches it
		// and the other hunter to Run.
		Way_Points hunter = animals[animals.Length - 1];
		Assert.Equal(1.5f, hunter.speed);
		GameConstants.JailAlarm = true;
		Engine.Frame(0.1f);
		Assert.True(hunter.animation.IsPlaying("Run") && animals[animals.Length - 2].animation.IsPlaying("Run"));
		Assert.Equal(5f, hunter.speed);
	}
}
