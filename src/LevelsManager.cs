using UnityEngine;
/// <summary>
/// Levels manager.
/// Levels are maintained in script.
/// Levels are defined in unity.
/// current level defined in playerprefs.
/// until any level string is not created.
/// script need to set the respective level prefab.
/// </summary>
public class LevelsManager : MonoBehaviour {
	public Transform [] Levels;
	// Use this for initialization
	void Start () {
		//Get All the Levels
		Levels = new Transform[transform.childCount];
		for(int i=0;i<transform.childCount;i++)
		{
			Levels[i] = transform.GetChild(i);
		}
		//Set the Level that we need to play
		Levels[PlayerPrefs.GetInt("Level")].gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame so an objective appears as soon as its kill count is reached.
		activateLevelsObjects ();
	}

	//Activating objects according to level
	void activateLevelsObjects ()
	{
				int PlayerLevel = PlayerPrefs.GetInt("Level");
		switch (PlayerLevel) {
		case 1:
			GorrilaCollisionScript.TunnelDoor = false;
			break;
		case 2:
			Debug.Log("In Level 2");
			break;
		case 3:
			Debug.Log("In Level 3");
			Debug.Log("DoorKay value is :"+GameConstants.Doorkey);
			break;
		case 4:
			Debug.Log("In Level 4");
			break;
		case 5:
			Debug.Log("<color=red>In Level 5</color>");
			// Needs exactly 4 main-gate soldiers killed.
			if(NewObjeciveScript.totalMainGateSoldigersCount==4){
				GorrilaCollisionScript.TunnelDoor = false;
				// Expects a child named "Arrow" under the level's transform.
				Levels[PlayerLevel].FindChild("Arrow").gameObject.SetActive(true);
				GameObject.Find("MainGateDoor_Jail").GetComponent<BoxCollider>().isTrigger = true;
			}
			break;
		case 6:
			Debug.Log("<color=red>In Level 6</color>");
			break;
		case 7:
			Debug.Log("<color=red>In Level 7</color>");
			break;
		case 8:
			// Needs at least 7 soldiers killed.
			if(NewObjeciveScript.totalSoldierCount>=7){
				Levels[PlayerLevel].FindChild("ObjectivePoint").gameObject.SetActive(true);
			}
			Debug.Log("<color=red>In Level 8</color>");
			break;
		case 9:
			Debug.Log("<color=red>In Level 9</color>");
			break;
		case 10:
			Debug.Log("<color=yellow>In Level 10</color>");
			break;
		}
	}
}
