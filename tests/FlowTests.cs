/*
 * Drives the intro scene and a full level. The objective text is typed one character per frame,
 * and the play button stays hidden until a frame after the last character. A click on that button
 * shows loading and loads GamePlay, and Example.Run plays level 1 until time runs out.
 */
using UnityEngine;
using Xunit;

public class FlowTests : EngineTest {
	const float F = 1f / 30f;

	static objectiveStrip Intro() {
		Scenes.Intro();
		return GameObject.Find("ObjectiveStrip").GetComponent<objectiveStrip>();
	}

	[Fact]
	public void ObjectiveIsTypedOneCharacterAtATimeThenPlayShows() {
		PlayerPrefs.SetInt("Level", 4);
		objectiveStrip strip = Intro();
		TextMesh text = strip.ObjectiveTextt.GetComponent<TextMesh>();
		const string objective = "Get the Key and escape the prisoners. ";
		// One frame passes before the first character appears.
		Engine.Frame(F);
		for (int i = 1; i <= objective.Length; i++) {
			Engine.Frame(F);
			Assert.Equal(objective.Substring(0, i), text.text);
			Assert.False(strip.PlayButton.activeSelf);
		}
		Assert.True(strip.audio.isPlaying);
		Engine.Frame(F);
		Assert.True(strip.PlayButton.activeSelf);
	}

	[Fact]
	public void PressOnPlayButtonShowsLoadingAndLoadsGamePlay() {
		Engine.AddScene(2, "GamePlay", null);
		GameObject play = Intro().PlayButton;
		GameObject loading = play.GetComponent<Skip_Text>().loading;
		play.SetActive(true);
		Engine.Frame(F);
		Assert.False(loading.activeSelf);
		// The mouse is placed on the button's screen point through Camera.main before the press.
		Input.mousePosition = Camera.main.WorldToScreenPoint(play.transform.position);
		Input.Set(0, true);
		Engine.Frame(F);
		Assert.True(loading.activeSelf);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void ExampleStartPlaysLevelOneUntilTimeUp() {
		Example.Run(1);
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(120, PlayerPrefs.GetInt("Time"));
		Assert.True(Example.releasedPosition.z > Example.startPosition.z + 10f);
		Assert.Empty(Engine.errors);
	}
}
