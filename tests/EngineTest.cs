using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and cleared game flags.</summary>
public abstract class EngineTest {
	protected EngineTest() {
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		GameConstants.JailAlarm = GameConstants.machineGunFire = GameConstants.Doorkey = false;
		GameConstants.isGameOver = GameConstants.isGamePaused = false;
		NewObjeciveScript.totalMainGateSoldigersCount = NewObjeciveScript.totalSoldierCount = 0;
		NewObjeciveScript.totalJailerCount = NewObjeciveScript.totalObjectivePointCount = 0;
		NewObjeciveScript.totalJailKeyCount = NewObjeciveScript.totalMachineGunCount = 0;
		NewObjeciveScript.totalInnerJailPrisonersCount = NewObjeciveScript.totalJailButtonCount = 0;
		Objectives.objective_chek = 0;
		GamePlay.viewChek = false;
		GamePlay.time_chek = 0;
		AreaControl.stayy = false;
		GorrilaCollisionScript.BuletChek = 0;
		LaserScopeCSharp.SecurityCamera = false;
	}

	/// <summary>A GameObject with the given components, at a position.</summary>
	protected static GameObject Make(string name, Vector3 position, params Type[] components) {
		var go = new GameObject(name);
		go.transform.position = position;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	protected static GameObject Make(string name, params Type[] components) {
		return Make(name, Vector3.zero, components);
	}

	/// <summary>What the game logs while the action runs.</summary>
	protected static string Log(Action action) {
		TextWriter old = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try {
			action();
		} finally {
			Console.SetOut(old);
		}
		return writer.ToString();
	}
}
