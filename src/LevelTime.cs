using UnityEngine;

/// <summary>
/// Level time.
/// value of level time is decided here.
/// default time value : 2 minutes.
///  first time loads up 2000 seconds.
///  This script is attached in level.
///  current level value is get from player prefs
/// </summary>

public class LevelTime : MonoBehaviour {

	private float levelTime;
	private float minutes,seconds,hours;
	private TextMesh textMesh;

	// Use this for initialization
	void Start () {
		textMesh			= gameObject.GetComponent<TextMesh> ();
		setLevelTime ();
	}
	// Update is called once per frame
	void Update () {
		// time_chek equal to 1 freezes the countdown and its display.
		if(GamePlay.time_chek!=1){
		levelTime-=Time.deltaTime;


		if(levelTime<=0){

			// The reason for the game over is saved before the scene changes.
			PlayerPrefs.SetString("GameOver","TimeUp");
			PlayerPrefs.Save();

			Application.LoadLevel("Game Over");
		}
		
		calculateTimeValeus ();
		string displayedTime = string.Empty;
		// For 125 s left: minutes 2.08, hours 0.03, seconds 5, so the display reads "2:05".
		if (hours > 1) {
			displayedTime += (int)hours + ":";
		}
		if (minutes >= 1) {
			displayedTime += (int)minutes + ":";
		}
		displayedTime += ((int)seconds).ToString(minutes >= 1 ? "00" : "0");
		textMesh.text = displayedTime;
		}
	}
	// calculate hours, minutes and seconds from level time
	private void calculateTimeValeus(){
		minutes = levelTime / 60f;
		hours = minutes/60f;
		seconds = levelTime % 60f;
		
	}
	/// <summary>
	/// Sets the level time.
	/// </summary>
	private void setLevelTime(){//Time And Score
		// A missing "Level" key reads as 0 and gives 2000 s. Levels above 15 leave 0, which ends
		// the game on the first Update.
		int currentLevel = PlayerPrefs.GetInt ("Level");
		switch(currentLevel){
		//Level 0 is Dummy level
		case 0:
			levelTime = 2000f;
			break;
		case 1://level1
			levelTime = 120f;
			break;
		case 2: //level2
			levelTime = 120f;
			break;
		case 3://level3
			levelTime = 120f;
			break;
		case 4: //level4
			levelTime = 180f;
			break;
		case 5://level5
			levelTime = 200f;
			break;
		case 6:// level6
			levelTime = 220f;
			break;
		case 7:// level7
			levelTime = 250f;
			break;
		case 8:
			levelTime = 280f; // level8
			break;
		case 9:
			levelTime = 310f; //level9
			break;
		case 10:
			levelTime = 350f; //level10
			break;
		case 11:
			levelTime = 610f;
			break;
		case 12:
			levelTime = 600f;
			break;
		case 13:
			levelTime = 600f;
			break;
		case 14:
			levelTime = 600f;
			break;
		case 15:
			levelTime = 600f;
			break;
		}

		// Stored as whole seconds, so any fraction is dropped.
		PlayerPrefs.SetInt ("Time", (int)levelTime);
	}
}
