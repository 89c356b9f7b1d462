/*
 * Loads the scene at build index 1 after 1.5 seconds.
 */
using UnityEngine;

public class SplashScreenScript : MonoBehaviour
{
	
	void Start ()
	{
		Invoke("replaceScene", 1.5f);

	}

	
	private void replaceScene()
	{
		Application.LoadLevel (1);
	}
	
}
