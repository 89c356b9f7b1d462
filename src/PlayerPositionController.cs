/*
 * At start, collects this object's children as positions and moves the player to the child indexed
 * by the saved "Level" preference, which must be below the child count.
 */
using UnityEngine;

public class PlayerPositionController : MonoBehaviour {
	
	public Transform[] playerPositions;
	public GameObject player;
	
	
	
	
	// Use this for initialization
	void Start () {
	
		
		playerPositions = new Transform[transform.childCount];
	
	
		for(int i=0; i<transform.childCount; i++){
			playerPositions[i] = transform.GetChild(i);
		}
		
		player.transform.localPosition = playerPositions[PlayerPrefs.GetInt("Level")].localPosition;
	}
	
	
}
