/*
 * Shows the objective for the saved "Level" preference by typing textString[level] into a
 * TextMesh, one character at a time, then reveals the play button. Index 0 is the free mode text
 * and 1 to 10 are missions, so the level must be 0 to 10.
 */
using UnityEngine;
using System.Collections;

public class objectiveStrip : MonoBehaviour {
	public GameObject ObjectiveTextt;
	public GameObject PlayButton;
	int currentTextIndex = 0;
	 
	 
	  string[] textString = { " Free Mode",
							"1.\tEnter into the zombie area through tunnel\n reach the destination Point.",

		//2
							"Find the Officer room and save the officer from\n Zombies. ",

		//3
							"Get the jail Key and Reach to the prison area\n and kill 2 Zombies ",
		//4
							"Get the Key and escape the prisoners. ",
		//5
							"Kill 5 Zombies and reach to mainGate.",

		//6
							"Find the officer room and save the officer \n without reducing own health.",

		//7
							"Go in to prisoner area and press button to escape\n the prisoners from zombies and kill 5 zombies.",

		//8
							"Kill 7 zombies and reach the destination Point. ",
		//9
							"Kill 10 zombies.  ",

		//10
							"Escape from main gate without \n reducing own health "};
	int levelNo = 1;


	// Use this for initialization
	void Start () {
		 levelNo = PlayerPrefs.GetInt ("Level");
			StartCoroutine (typeText(ObjectiveTextt.GetComponent<TextMesh>(),textString[levelNo],currentTextIndex));
		
	}
	
	
	/// <summary>
	/// Each call waits 0.03 s and appends one character, plays the object's audio unless that
	/// character is a space, then starts a new call for the next index. A 30-character string takes
	/// 31 waits, about 0.93 s, before the button appears. The text is appended to the TextMesh's
	/// existing contents.
	/// </summary>
	IEnumerator typeText(TextMesh textMesh, string text, int currentIndex)
	{
		yield return new WaitForSeconds(0.03f);
		if (currentIndex < text.Length)
		{                                                                                            
			char[] textArray = text.ToCharArray();
			
			if(textArray[currentIndex] != ' '){
				gameObject.audio.Play();
			}
			
			textMesh.text += textArray[currentIndex++];
			
			StartCoroutine(typeText(textMesh, text, currentIndex));
		}
		else{
				PlayButton.SetActive(true);
		}
	}
	
}
