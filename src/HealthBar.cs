/*
 * Counts a 100-unit timer down by frame time and shows the remaining fraction as this object's x
 * scale. Between 0.8 and 0.7 it prompts the player to kill the next object tagged "Enemy". When
 * the scale drops below 0, it records a game over and loads the "Game Over" scene.
 */
using UnityEngine;

public partial class HealthBar : MonoBehaviour {

	public float timeBarValue;
	public float totalTime;
	GameObject lifeAndTimeBar;
	public static float mytime = 100;
	bool  consumeLifeFlag; 
	float timebarOffsetx;
	public GameObject Blinking_Button;
	public TextMesh Blink;
	GameObject[] Health_Increasing_Animals;
	public static bool Health_Increasing_Animals_bool;
	public static string Health_Increasing_Animals_name ;
	public int i;

	// Use this for initialization
	void Start () {


		Health_Increasing_Animals_name = string.Empty;
		mytime = 100f;
		totalTime = mytime;
		timeBarValue = gameObject.transform.localScale.x;
		Health_Increasing_Animals_bool = false ;
		lifeAndTimeBar=GameObject.Find("life and time");
		Health_Increasing_Animals = GameObject.FindGameObjectsWithTag("Enemy");
	    i = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		gameCalculation ();
		
		Debug.Log("iii"+i);
	}

	public void gameCalculation()
	{
		if (gameObject.transform.localScale.x >= 0) {
			mytime -= Time.deltaTime;
			// Example: after 25 s, mytime is 75 and the scale is about 0.75, which lies in the
			// prompt window. The prompt fires once until Health_Increasing_Animals_bool is
			// cleared.
			timeBarValue = (mytime - Time.deltaTime) / totalTime;
			gameObject.transform.localScale = new Vector3 (timeBarValue, 1, 1);

			if (gameObject.transform.localScale.x > 0.7f) 
			{
				if (gameObject.transform.localScale.x < 0.8f && Health_Increasing_Animals_bool == false && i < Health_Increasing_Animals.Length) 
				{
					Health_Increasing_Animals_name = Health_Increasing_Animals[i].name;
					Blinking_Button.SetActive(true);
					Blink.text = "       Kill "+Health_Increasing_Animals[i].name+"\nTo increase Health";
					Blink.GetComponentInChildren<SpriteRenderer>().enabled = true;
					i++;
					Health_Increasing_Animals_bool = true;
					Debug.Log("inside life");
				}

			}

		} else {
			PlayerPrefs.SetString ("GameOver", "over");
			PlayerPrefs.Save();
			Application.LoadLevel("Game Over");
		} 

		// After four prompts, i returns to 0 and the cycle restarts from the first enemy.
		if (i == 4) 
		{
			i = 0;
			Health_Increasing_Animals_name = string.Empty;
		}

	}
}
