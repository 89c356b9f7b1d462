/*
 * Start hooks this ninja's kill handler to the DialogButton event on BeetAnimationButton. On the
 * first press the handler takes the ninja out of play (untagged, collider and NinjaArea off, death
 * animation), spawns blood, plays the player's attacks, hides the jump control and disables the
 * player's Gorrila component. It then adds the score to PlayerPrefs and shows a floating score
 * text. AnimationButtonDelay later restores time scale and every control switched off here.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One enemy ninja's finisher: pressing BeetAnimationButton kills it, slows time and adds score.
/// </summary>
public class ninjaDeathscript : MonoBehaviour {
	

	// Use this for initialization


	void Start () {
	
		// BeetAnimationButton must hold a DialogButton before Start runs; if several ninjas share
		// one button, a single press calls every subscribed handler.
		BeetAnimationButton.GetComponent<DialogButton>().TouchDown_Click_Event+=HandleBeetbutton_Click_Event;
	}

	/// <summary>
	/// Static, so one value is shared by every instance; it is set true here and never reset in
	/// this class.
	/// </summary>
	public static bool NinjaPressed = false;
		public GameObject PlayerNinja;
		public GameObject BeetAnimationButton;
		public int aaa;
		public GameObject Blood;
		public GameObject scoreObject;
		public TextMesh scoretext;
		public AudioClip deadSound;
		public GameObject NinjaArea;
	
		/// <summary>
		/// The same 15 goes to the saved score and to the floating text.
		/// </summary>
		int score = 15;
		
	/// <summary>
	/// aaa goes from 0 to 1 after the first kill, so a second press does nothing.
	/// </summary>
	void HandleBeetbutton_Click_Event (GameObject obj)
	{     
        if(aaa==0)
              {  
              NinjaPressed=true;
		      gameObject.tag="Untagged";
		       PlayerNinja.transform.LookAt(gameObject.transform);
              GameObject.Find("JumpButton").GetComponent<DialogButton>().enabled=false;
              GameObject.Find("JumpButton").renderer.enabled=false;



      		// Blood appears at the first child's transform and is removed after 2 s.
      		GameObject clonr=(GameObject)Instantiate(Blood,gameObject.transform.GetChild(0).position,gameObject.transform.GetChild(0).rotation);
			Destroy(clonr,2);

              // PlayNow starts A_Attack_1 at once; CompleteOthers makes A_Attack_2 wait until it
              // ends.
              PlayerNinja.animation.PlayQueued("A_Attack_1",QueueMode.PlayNow);
              PlayerNinja.animation.PlayQueued("A_Attack_2",QueueMode.CompleteOthers);

              // Slow motion at 0.4; AnimationButtonDelay puts it back to 1 after 3 s of scaled
              // time, about 7.5 s real.
              Time.timeScale = 0.4f;
              PlayerNinja.GetComponentInParent<Gorrila>().enabled = false;
              gameObject.GetComponentInParent<BoxCollider>().enabled = false;
              NinjaArea.SetActive(false);
              gameObject.animation.Play ("S_Die_fall_backward");
              StartCoroutine(AnimationButtonDelay());
              BeetAnimationButton.renderer.enabled=false;
              BeetAnimationButton.GetComponent<DialogButton>().enabled=false;

              
              DisplayTextOnCollision();
              Camera.main.audio.PlayOneShot(deadSound);

              BeetAnimationButton.GetComponent<DialogButton>().enabled=false;

              
              // The stored score is read, raised and written back, and the label shows the stored
              // total rather than this kill's points.
              PlayerPrefs.SetInt ("scoreValue", PlayerPrefs.GetInt("scoreValue") + score);
					
				scoretext.text = PlayerPrefs.GetInt("scoreValue").ToString();
				    PlayerPrefs.Save ();
             Debug.Log ("ninja Score is : " + PlayerPrefs.GetInt("scoreValue").ToString()); 
           


              
              
            aaa = 1;
             // The coroutine started above keeps running after the component is disabled.
             gameObject.GetComponent<ninjaDeathscript>().enabled = false;
              
		}
		
		
	}
	
	
	IEnumerator AnimationButtonDelay(){
		yield return new WaitForSeconds(3);
		        Debug.Log("Time Scale Will Become 11");
		        
				Time.timeScale = 1;
				
				
		PlayerNinja.GetComponentInParent<Gorrila>().enabled = true;
		BeetAnimationButton.GetComponent<DialogButton>().enabled=true;
		
		GameObject.Find("JumpButton").renderer.enabled=true;
	    GameObject.Find("JumpButton").GetComponent<DialogButton>().enabled=true;
        // Zeroing the local angles undoes the LookAt applied to the player when the kill began.
        PlayerNinja.gameObject.transform.localEulerAngles=Vector3.zero;
	}
	
	void DisplayTextOnCollision()
	{
		 // The clone's renderer is switched on, so the template can stay hidden.
		 GameObject clone  = (GameObject)Instantiate(scoreObject,scoreObject.transform.position,scoreObject.transform.rotation);
									clone.renderer.enabled = true;
									 
									TextMesh newScreenText = clone.GetComponent<TextMesh>();
									newScreenText.text = score.ToString();
									
									
									iTween.ScaleTo(clone, iTween.Hash("x", 0.4f, "y", 0.4f, "time",0.3f, "easetype",iTween.EaseType.easeOutBack));
									// Drifts right by 0.1 to 0.9 units and up by 1.
									iTween.MoveTo(clone, iTween.Hash("x",clone.transform.position.x + Random.Range(1f,9f)/10f,"y",clone.transform.position.y + 1f, "time",1f, "easetype", iTween.EaseType.easeOutBack));
									iTween.FadeTo(clone,iTween.Hash("alpha",0,"time",1f));
									
									
									// Removal comes at 2 s, after the 1 s fade has finished.
									Destroy (clone, 2);
	}
	
	
	
	
}
