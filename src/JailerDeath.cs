using UnityEngine;
using System.Collections;

/// <summary>
/// Jailer death.
/// on dialog button press
/// jailer death behavior activated
/// guard dead
/// player next level animation
/// frezze the game action dialog
/// change the level
/// </summary>
public class JailerDeath : MonoBehaviour {

	public GameObject Player;
	public GameObject BeetAnimationButton;
	/// <summary>
	/// Static, so it is shared by every guard; each guard's Start resets it to false.
	/// </summary>
	public static bool JailerPressed =false;
	public int bbb;
	public GameObject Blood;
	public GameObject scoreObject;
	public TextMesh scoretext;
	private int score=15;
	public AudioClip deadSound;
	private string[] AttackAnimations = new string[] {"attackstab00", "attack01",  "attack02", "attack03", "attack04", "attack05"};

	void Start () {
		bbb=0;
		JailerPressed = false;
		BeetAnimationButton.GetComponent<DialogButton>().TouchDown_Click_Event += HandleBeetbutton_Click_Event;
	}

	/// <summary>
	/// Event handler when the beat button is pressed.
	/// </summary>
	/// <param name="obj">Object.</param>
	void HandleBeetbutton_Click_Event (GameObject obj)
	{
		Debug.Log("jailer death event");
		// bbb makes the kill run once. Disabling this component below leaves the button's event
		// subscription in place, so later presses still reach this handler.
		if(bbb==0)
		{
			JailerPressed = true;
			// Slow motion. WaitForSeconds uses scaled time, so the 2.5 s wait in
			// AnimationButtonDelay lasts about 2.5 / 0.6 ≈ 4.2 real seconds before the speed is
			// restored.
			Time.timeScale = 0.6f;
			
			// Instantiate - Create Prefab
			GameObject dagEffectClone = Instantiate(Blood, gameObject.transform.GetChild (0).position, gameObject.transform.GetChild (0).rotation) as GameObject;
			
			// Destroy - Remove Clone after 2 seconds
			Destroy(dagEffectClone, 2);

			gameObject.tag			= "Untagged";
			// The integer Random.Range excludes its upper bound, so the index is 0 to 5.
			int rand_index = Random.Range (0, AttackAnimations.Length);
			Player.animation.Play (AttackAnimations [rand_index]);
			// This coroutine keeps running after the component is disabled at the next steps,
			// because only deactivating the GameObject stops it.
			StartCoroutine (AnimationButtonDelay ());
			BeetAnimationButton.renderer.enabled = false;
			gameObject.animation.Play ("Civilian_death");
			Player.transform.LookAt (gameObject.transform);
			gameObject.GetComponent<JailerDeath> ().enabled = false;
			
			//disappear the jump button
			GameObject.Find ("JumpButton").renderer.enabled = false;

			// Player movement stays off until AnimationButtonDelay turns it back on.
			Player.GetComponentInParent<Gorrila> ().enabled = false;
			gameObject.GetComponentInParent<BoxCollider> ().enabled = false;
			// Needs a child named "Key" directly under this guard.
			gameObject.transform.FindChild ("Key").gameObject.SetActive (true);
			
			BeetAnimationButton.GetComponent<DialogButton> ().enabled = false;
			BeetAnimationButton.GetComponent<DialogButton> ().enabled = false;
			//disappear the jump button
			GameObject.Find ("JumpButton").GetComponent<DialogButton> ().enabled = false;
			DisplayTextOnCollision ();
			NewObjeciveScript.totalJailerCount++;
			Camera.main.audio.PlayOneShot(deadSound);
			//Add score on killing the guard
			PlayerPrefs.SetInt("scoreValue",PlayerPrefs.GetInt("scoreValue")+score);
			scoretext.text =PlayerPrefs.GetInt("scoreValue").ToString();
			PlayerPrefs.Save();
			//Score is getting updated after higher score is added
			Debug.Log("Player Score is : "+PlayerPrefs.GetInt("scoreValue").ToString());
			bbb=1;
		}
	}
	/// <summary>
	/// Animations the button delay.
	/// </summary>
	/// <returns>The button delay.</returns>
	private IEnumerator AnimationButtonDelay()
	{
		yield return new WaitForSeconds(2.5f);
		Time.timeScale = 1f;
		//Re-appear the jump button
		GameObject.Find ("JumpButton").renderer.enabled = true;
		Player.GetComponentInParent<Gorrila> ().enabled = true;
		BeetAnimationButton.GetComponent<DialogButton> ().enabled = true;
		//re-enable the jump button
		GameObject.Find ("JumpButton").GetComponent<DialogButton> ().enabled = true;
		// Clears the rotation that LookAt gave the player during the kill.
		Player.gameObject.transform.localEulerAngles = Vector3.zero;
	}
	/// <summary>
	/// Displaies the text on collision.
	/// </summary>
	private void DisplayTextOnCollision ()
	{
		// Spawns a copy of the score popup showing this guard's points. It grows, rises 1 unit
		// with a random 0.1–0.9 sideways drift, fades over 1 s and is destroyed after 2 s.
		GameObject Score_Variable = Instantiate(scoreObject, scoreObject.transform.position, scoreObject.transform.rotation) as GameObject;
		Score_Variable.renderer.enabled = true;
		TextMesh popupText = Score_Variable.GetComponent<TextMesh>();
		popupText.text = score.ToString();
		iTween.ScaleTo(Score_Variable, iTween.Hash("x", 0.4f,"y",0.4f,"time",0.3f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo ( Score_Variable, iTween.Hash ("x", Score_Variable.transform.position.x + Random.Range (0.1f, 0.9f),
	                                             "y", Score_Variable.transform.position.y + 1, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
		// Fade out the score text
		iTween.FadeTo(Score_Variable, iTween.Hash("alpha",  0, "time", 1f));
		Destroy (Score_Variable,2);
	}
}
