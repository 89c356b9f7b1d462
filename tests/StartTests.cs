/*
 * Checks that the splash scene stays loaded through about 1.43 s and that scene one has loaded by
 * about 1.63 s.
 */
using UnityEngine;
using Xunit;

public class StartTests : EngineTest {
	[Fact]
	public void SplashLoadsSceneOneAfterOneAndAHalfSeconds() {
		Engine.AddScene(0, "Splash", () => Make("splash", typeof(SplashScreenScript)));
		Engine.AddScene(1, "Objective", null);
		Application.LoadLevel(0);
		Engine.Frame(1f / 30f);
		Engine.Run(1.4f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}
}
