using UnityEngine;

/// <summary>
/// Joins the objectives dialog to the game: while play runs (Objectives.objective_chek 1) the
/// enemies may fire and the level clock runs; while the dialog holds the game both stop.
/// </summary>
public class GamePlay : MonoBehaviour {
	public GameObject joyStick;
	public GameObject scoreObject;
	public static bool viewChek;
	public static int time_chek;
	public static bool ArcherCameraSwitch;
	
	// Update is called once per frame
	void Update () {
		viewChek = Objectives.objective_chek == 1;
		time_chek = viewChek ? 0 : 1;
	}
}
