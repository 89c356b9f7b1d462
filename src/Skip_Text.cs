/*
 * On click, shows the loading object and then loads the GamePlay scene.
 */
using UnityEngine;

public class Skip_Text : MonoBehaviour {
	public GameObject loading;
	
	void OnMouseDown()
	{

		loading.SetActive(true);
		Application.LoadLevel("GamePlay");
	}
}
