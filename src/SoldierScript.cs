/*
 * Lets the player finish off this soldier with the attack button. Start resets the shared static
 * flags and subscribes the handler to the button's touch-down event. The first press, tracked by
 * a, plays a random gorilla attack and the soldier's death animation, slows time, spawns blood and
 * a floating score popup, hides controls and adds score to the saved total. A coroutine then
 * restores time, cameras and controls, and Update copies the saved total into scoretext each
 * frame.
 */
using UnityEngine;
using System.Collections;
using System;

public class SoldierScript : MonoBehaviour {
	
	public GameObject BeetAnimationButton;
	public static bool pressed;
	
	public Camera MainCam;
	public Camera cam2;
	
	public GameObject Blood;
	public GameObject GorrilaObject;
	
	private string[] AttackAnimations = new string[] 
	{
		"attack_cutThroat","attackstab00","attack01","attack02","attack03",
		"attack04","attack05"
	};
	
	
	public GameObject scoreObject;
	 /// <summary>
	 /// Points per soldier, used both for the popup text and for the amount added to the saved
	 /// score.
	 /// </summary>
	 int score = 15;
	
	public GameObject hintBtn;
	public AudioClip deadSound;
	public AudioClip AttackSound;

    public TextMesh scoretext;
	/// <summary>
	/// Static, so one value is shared by every soldier; each instance's Start resets it to 0 and a
	/// takedown sets it to 1.
	/// </summary>
	public static int soldierHitCounts = 0;

	/// <summary>
	/// Stays 0 until this soldier is taken down and then becomes 1, so later presses of the shared
	/// button do nothing here.
	/// </summary>
	public int a;
	
	
	void Start ()
	{
		//Setting up BeetAnimationButton

		pressed = false;
		BeetAnimationButton.GetComponent<DialogButton>().TouchDown_Click_Event += BeetAnimationButtonAction;
		soldierHitCounts = 0;
	}
	
	private void BeetAnimationButtonAction(GameObject obj)
	{
		Debug.Log("soldiger beet button check value is :" + a);
		if (a == 0) {
						pressed = true;
			
						this.gameObject.tag = "Untagged";
						GorrilaObject.transform.LookAt	(this.gameObject.transform);
						// Needs the soldier to have at least three children; child 2's box
						// collider is turned off, and child 0 marks where the blood spawns.
						this.gameObject.transform.GetChild(2).GetComponent<BoxCollider>().enabled = false;
			
						GameObject.Find ("JumpButton").GetComponent<DialogButton>().enabled = false;
						GameObject.Find ("JumpButton").renderer.enabled = false;
			
						if (this.gameObject.GetComponent<Way_Points>().enabled)
								this.gameObject.GetComponent<Way_Points>().enabled = false;
			
						GameObject tBlood =	(GameObject)Instantiate (Blood, this.gameObject.transform.GetChild (0).position,
				                                     				this.gameObject.transform.GetChild (0).rotation);
						Destroy (tBlood, 2.0f); 
						// WaitForSeconds counts scaled time, so at 0.5 the three-second wait in
						// AnimationButtonDelay lasts about six real seconds.
						Time.timeScale = 0.5f;
			
						//Play a random attack Animation.....
						int tIndex = UnityEngine.Random.Range (0, AttackAnimations.Length);
						GorrilaObject.animation.Play (AttackAnimations [tIndex]);
			
						GorrilaObject.GetComponentInParent <Gorrila>().enabled = false;
			
						this.gameObject.GetComponentInParent<BoxCollider>().enabled = false;
						soldierHitCounts = 1;

						hintBtn.SetActive(false);
			
						DisplayTextOnCollision ();
			
						StartCoroutine (AnimationButtonDelay ());
			
						this.gameObject.animation.Play ("Daying_on_back");
			
						BeetAnimationButton.renderer.enabled = false;
						BeetAnimationButton.GetComponent<DialogButton>().enabled = false;
			
						Camera.main.audio.PlayOneShot (deadSound);
			
						BeetAnimationButton.GetComponent<DialogButton>().enabled = false;
			
						// Adds the same score the popup shows, written straight to the saved score
						// rather than through ScoreScript.
						PlayerPrefs.SetInt ("scoreValue",PlayerPrefs.GetInt("scoreValue") + score );
						scoretext.text = PlayerPrefs.GetInt("scoreValue").ToString();
					
						PlayerPrefs.Save ();
						Debug.Log ("ninja Score is : "+PlayerPrefs.GetInt("scoreValue").ToString());
			
						// Disabling this component stops its Update but not the coroutine started
						// above, which still restores time and controls.
						this.gameObject.GetComponent<SoldierScript> ().enabled = false;
			
						a = 1;
			
						// Only the object named HunterMain adds to the main gate count.
						if (this.gameObject.transform.name == "HunterMain") {
								Debug.Log ("main Gate Soldiger");
								NewObjeciveScript.totalMainGateSoldigersCount++;
						}
		
	}
	}
	
	private IEnumerator AnimationButtonDelay()
	{
		
		yield return new WaitForSeconds(3);
		
		Debug.Log ("Time Scale Will Become 1");
		Time.timeScale = 1;
		MainCam.enabled = true;
		cam2.enabled = false;
		
		GorrilaObject.GetComponentInParent<Gorrila>().enabled = true;
		BeetAnimationButton.GetComponent<DialogButton>().enabled = true;
		GameObject.Find ("JumpButton").renderer.enabled = true;
		GameObject.Find ("JumpButton").GetComponent<DialogButton>().enabled = true;
		GorrilaObject.gameObject.transform.localEulerAngles = Vector3.zero;

		// GetInt returns 0 when the key is absent, so with no saved Level the hint stays hidden.
		if(PlayerPrefs.GetInt ("Level")!=0)
		{
			hintBtn.SetActive(true);
		}
		
	}
	
	private void DisplayTextOnCollision()
	{
		GameObject obj =	(GameObject)Instantiate (scoreObject, new Vector3 (scoreObject.transform.position.x,
				                                                         	scoreObject.transform.position.y,
				                                                         	scoreObject.transform.position.z),  scoreObject.transform.rotation);
		
		obj.renderer.enabled = true;
		
		TextMesh text = obj.GetComponent<TextMesh> ();
		text.text = score.ToString ();
		
		iTween.ScaleTo(obj, iTween.Hash("x",0.4f,"y",0.4f,"time",0.3f,"easetype",iTween.EaseType.easeOutBack));
		// Over one second the popup rises one unit and drifts right by 0.1 to 0.9 units while
		// fading out, and it is destroyed at two seconds.
		iTween.MoveTo(obj, iTween.Hash("x", obj.transform.position.x + UnityEngine.Random.Range(1f,9f)/10f, "y", obj.transform.position.y + 1.0f , "time", 1.0f,"easetype", iTween.EaseType.easeOutBack));
		iTween.FadeTo(obj, iTween.Hash("alpha", 0,"time", 1.0f));
		
		Destroy (obj, 2.0f);	
	}
	
	
	void Update ()
	{
		
		scoretext.text = PlayerPrefs.GetInt("scoreValue").ToString();
		
	}
}
