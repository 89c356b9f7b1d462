/*
 * Handles the player character's reactions to triggers and collisions. It shows context buttons,
 * sets shared static door and gun flags, shrinks a health bar's x scale when bullets hit, and ends
 * the run through a delayed scene load. Start resets the static flags and the saved score, then
 * subscribes the hit and fight button handlers. The trigger and collision callbacks set flags such
 * as officerDoor, outerGate, innerGate and machinegunbool, and Hitbutton_Click_Event reads them to
 * pick which door, chain or gun to act on. Score lives in the PlayerPrefs key "scoreValue", and
 * Update copies it to the label every frame.
 */
using UnityEngine;
using System.Collections;
 
public class GorrilaCollisionScript : MonoBehaviour
{
	private Gorrila goatScript;
	/// <summary>
	/// Remembers the last "Enemy" object reported through GoatCollisionWithObjectType_, so repeated
	/// contacts with the same enemy raise the event once until a different enemy is touched.
	/// </summary>
	private GameObject lastHitObject;
	/// <summary>
	/// Set to 1 when the shield sequence starts. From then on the attack button stays hidden:
	/// Update and OnCollisionExit check it, and hunt or Jailer contacts no longer show the button.
	/// </summary>
	protected int AttackButtonChek;
	public GameObject Player1,AttackButton,Joystick_Obj,scoreObject,HitButton,fightButton,PlayerHealth,mapCamera;
    public GameObject objectiveDialog;
	public GameObject bullet;
	public GameObject Blood;
    public GameObject JumpBtn;
    public GameObject hintBtn;
    public GameObject MachineGunParts;
    public GameObject Levl7Gate;
	public Camera cam1,cam2,AnimatedCam;
    public GameObject PlayerSword;
	public TextMesh scoretext,scoretext2,Health_Increasing_Animals_text;
    /// <summary>
    /// Static, so other classes share them and they keep values across scene loads. Start sets
    /// outerGate false, overriding its initializer, and sets TunnelDoor true.
    /// </summary>
    public static bool outerGate= true ,innerGate,
    								   officerDoor, 
    								   TunnelDoor;
							   
	public static bool machinegunbool;
	public static bool waterCheck;
	public static int col_chek;
    public static bool ladderArea;
	public static int BuletChek;
	/// <summary>
	/// Points added for each jail button press or machine gun dismantled.
	/// </summary>
	int score = 15;
	public AudioClip FireSound;
	public AudioClip KeyCollect;
	public AudioClip JailButton;
	public AudioClip NinjaAtackSound;
	public AudioClip Gorrilla_DeathSound;

	public GameObject[] InnerJail_Prisoners;
	public GameObject[] OuterJail_Prisoners;
	public GameObject[] friend_Prisoners;
	public static int HomeEntranceChek;


	/// <summary>
	/// Raised with the touched object on a new "Enemy" contact, and only when at least one handler
	/// is subscribed.
	/// </summary>
	public static event System.Action<GameObject> GoatCollisionWithObjectType_;
	/// <summary>
	/// Because statics outlive this instance, Start clears them here. It also zeroes both saved
	/// score keys and restores timeScale to 1, since a previous run may have left it at 0.5.
	/// </summary>
	void Start () {
		outerGate=false;	innerGate=false;
		officerDoor=false; 
		TunnelDoor=true;
		machinegunbool=false;

		PlayerPrefs.SetInt("newscoreValue", 0);
        PlayerPrefs.Save();
		Time.timeScale=1;
		PlayerPrefs.SetInt("scoreValue", 0);
        scoretext2.text=(PlayerPrefs.GetInt("scoreValue")).ToString();
        PlayerPrefs.Save();

        ladderArea=false;
		AttackButtonChek=0;
		HomeEntranceChek=0;
		BuletChek=0;
		
		goatScript = transform.GetComponentInParent<Gorrila>();
		HitButton.GetComponent<DialogButton>().TouchDown_Click_Event+=Hitbutton_Click_Event;

		fightButton.GetComponent<DialogButton>().TouchDown_Click_Event+=FightBtn_Click_Event;
	}

	/// <summary>
	/// Freezes player movement and plays the attack. killZombie shows the sword for one second,
	/// then re-enables movement.
	/// </summary>
	void FightBtn_Click_Event (GameObject obj)
	{
		Player1.GetComponent<Gorrila>().enabled=false;
		this.gameObject.animation.Play("attack01");
		StartCoroutine("killZombie");
	}

    IEnumerator killZombie()
	{
		PlayerSword.SetActive (true);    
		yield return new WaitForSeconds(1);         
		PlayerSword.SetActive (false);  
        Player1.GetComponent<Gorrila>().enabled=true;  


	}

	void OnTriggerEnter(Collider other)
	{

		// Turns on the map camera, hides the first active object named "mapPlace", and records 1
		// under the "mapPlace" key.
		if(other.collider.tag=="mapPlace")
		{
			mapCamera.SetActive(true);
			GameObject.Find("mapPlace").SetActive(false);
			PlayerPrefs.SetInt ("mapPlace", 1);
            PlayerPrefs.Save();
		}

         if(other.collider.gameObject.name=="ObjectivePoint")
            {
                NewObjeciveScript.totalObjectivePointCount++;
            }


		// Touching a shield starts the death sequence: time runs at half speed, movement stops,
		// view switches from cam1 to cam2 and controls are hidden. Disabling the shield's
		// BoxCollider keeps the trigger from firing again.
		if (other.collider.tag == "sheild")
		{
			StartCoroutine ("ShieldBullet");
        	Time.timeScale=0.5f;
			gameObject.GetComponentInParent <Gorrila>().enabled=false;
			other.collider.gameObject.transform.parent.LookAt(gameObject.transform);

			other.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			cam1.enabled=false;
			cam2.enabled=true;

			gameObject.transform.LookAt(other.transform.parent);

			GameObject.FindWithTag ("hunt").transform.LookAt (gameObject.transform);

			AttackButtonChek=1;
			BuletChek=1;
			Camera.main.audio.PlayOneShot(FireSound);
			JumpBtn.SetActive(false);
			hintBtn.SetActive(false);
			Joystick_Obj.SetActive(false);
			GameObject.Find ("PauseButton").SetActive (false);

		}

	}

	/// <summary>
	/// Runs every physics step while overlapping. The ladderArea guard makes the walk crossfade
	/// start once per ladder visit, while the tunnel branch replays walk_sneak on every step.
	/// </summary>
	void OnTriggerStay(Collider other) 
	{

		if(ladderArea==false && other.collider.tag == "ladder")
		{
			gameObject.animation.CrossFade("walk00");
			ladderArea=true;
        }
  
		if(other.collider.tag=="tunnel")
        {

            gameObject.animation.Play("walk_sneak");
        }

		if(other.collider.gameObject.tag=="SecurityOfficerDoor")
		{
			HitButton.SetActive(true);
			officerDoor=true;
		}

		

		// Chain gates need the key: without GameConstants.Doorkey no button appears. The
		// "doorChain" tag arms the outer gate and the name "Chainn" arms the inner gate.
		if(other.collider.gameObject.tag=="doorChain" || other.collider.gameObject.name=="Chainn")
		{
			Debug.Log("doorKey Value is :"+GameConstants.Doorkey);

		 if(GameConstants.Doorkey)
		 	{
		 		HitButton.SetActive(true);
		 	if(other.collider.gameObject.tag=="doorChain" ) outerGate=true;

			if(other.collider.gameObject.name=="Chainn" ) innerGate=true;

             }	
		}

	}

	void OnTriggerExit(Collider other) 
	{
		// Clearing ladderArea lets the next ladder entry crossfade again.
		if(ladderArea==true && other.collider.tag == "ladder")
		{
			ladderArea=false;
		}

		if(other.collider.gameObject.tag=="doorChain" || other.collider.gameObject.name=="Chainn")
		{
		 // The same key check is applied on exit; breaking a chain clears its flag with the key.
		 if(GameConstants.Doorkey)
		 	{
		 		HitButton.SetActive(false);
               if(other.collider.gameObject.tag=="doorChain" ) outerGate=false;
			   if(other.collider.gameObject.name=="Chainn" ) innerGate=false;
		 	}    

        
		}
		// Leaving the officer door disarms it, so a later hit-button tap won't open it.
		if(other.collider.gameObject.tag=="SecurityOfficerDoor")
		{
			officerDoor=false;
			HitButton.SetActive(false);
		}
		}

	    /// <summary>
	    /// Every branch is a separate if, so one contact can match several; a "Jailer", for
	    /// example, both counts toward objectives and shows the attack button.
	    /// </summary>
	    void OnCollisionEnter(Collision collision)
	    {
	    	 if (collision.collider.tag == "Jailer")
             {

                NewObjeciveScript.totalJailerCount++;
                Debug.Log("jalier is being cateched");


             }

	    	// Each SWAT bullet removes 0.2 from the health bar's x scale while it is at least
	    	// 0.01, and a second check ends the game. From a scale of 1, the fifth hit leaves
	    	// about 0, so that hit starts GameOver. The bullet is destroyed either way.
	    	if (collision.collider.tag == "SwatForcesBullet") 
		{
			Debug.Log(" SWOT bulet collision occures");

			
			if (PlayerHealth.transform.localScale.x >=0.01f)
	    	{
			GameObject ExplosionClone=Instantiate(Blood,gameObject.transform.position,gameObject.transform.rotation) as GameObject;
			PlayerHealth.transform.localScale = new Vector3 (PlayerHealth.transform.localScale.x-0.2f, PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
			Destroy (ExplosionClone, 0.1f);

			}
			if (PlayerHealth.transform.localScale.x <= 0.01f) 
			{

              Player1.GetComponent<Gorrila>().enabled=false;
              this.gameObject.animation.Play("die00");

			StartCoroutine(GameOver());
			}
			Destroy (collision.collider.gameObject);
			}

		if (collision.collider.tag=="zobmiBody") {
			Debug.Log("<color='red' >REDUCE PLAYER HEALTH HERE</color>");
		}

		// The tunnel gate offers the hit button while TunnelDoor is false, or on level 8
		// regardless of that flag.
		if(collision.collider.gameObject.name=="TunnelGate" && TunnelDoor==false)
		{
			HitButton.SetActive(true);
		}

		if(collision.collider.gameObject.name=="TunnelGate" && PlayerPrefs.GetInt("Level")==8)
		{
			Debug.Log("collision is with friend room door");
			HitButton.SetActive(true);
		}


		// Shows the attack button and enables the enemy's own death or soldier script, unless the
		// shield sequence has set AttackButtonChek.
		if((collision.collider.tag=="hunt" || collision.collider.tag=="Jailer") && AttackButtonChek!=1)
		{
		AttackButton.SetActive(true);
		AttackButton.renderer.enabled=true;

		if (collision.collider.tag == "hunt") {
			collision.collider.gameObject.GetComponent<SoldierScript> ().enabled = true;
		}

		if (collision.collider.tag == "Jailer") {
			collision.collider.gameObject.GetComponent<JailerDeath> ().enabled = true;
		}

		}



		if (collision.collider.tag == "Enemy" && collision.collider.gameObject != lastHitObject)
        {
            lastHitObject = collision.collider.gameObject;
            if (GoatCollisionWithObjectType_ != null)
                GoatCollisionWithObjectType_(collision.collider.gameObject);
        }

		if(collision.collider.tag=="Machinegun")
		{
			HitButton.SetActive(true);
			machinegunbool=true;
		}

		// Picking up the key sets Doorkey, which the chain triggers require, hides the key and
		// counts it as an objective.
		if(collision.collider.tag=="key")
		{

			GameConstants.Doorkey=true;
			Camera.main.audio.PlayOneShot(KeyCollect);
			collision.gameObject.SetActive(false);
			NewObjeciveScript.totalJailKeyCount++;
           

		}

		if (collision.collider.name == "JailButton") 
		{
			// Adds score to the saved total, but the label shows score alone; Update then
			// overwrites the label from PlayerPrefs every frame.
			PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + score);
			scoretext2.text = score.ToString();
			PlayerPrefs.Save();
			DisplayTextOnCollision();
			Camera.main.audio.PlayOneShot(JailButton);
			// Disabling the button's collider stops it from scoring again. The prisoner coroutine
			// then acts according to the saved level.
			Levl7Gate.SetActive(false);
			collision.gameObject.GetComponent<BoxCollider>().enabled=false;
			StartCoroutine (InnerJail_Prisoners_Running ());
		}


		// A "Bullet" or "machineGunBullet" hit is fatal with no health check. Blood spawns at the
		// bullet's first child, so such bullets need at least one child.
		if (collision.collider.tag=="Bullet" || collision.collider.tag=="machineGunBullet")
		{
			Debug.Log("machine Gun Bullet :"+collision.collider.name);
			AnimatedCam.enabled = true;
			GameObject BloodClone=(GameObject) Instantiate (Blood,collision.collider.gameObject.transform.GetChild(0).position,collision.collider.gameObject.transform.GetChild(0).rotation);
			this.gameObject.animation.Play("die00");
			Destroy (BloodClone, 0.7f);
			Destroy (collision.collider.gameObject);
			Camera.main.audio.PlayOneShot(Gorrilla_DeathSound);
			StartCoroutine(GameOver());

		}
			
		}
   
    /// <summary>
    /// WaitForSeconds uses scaled time, so at timeScale 0.5 the 2-second wait lasts about 4 real
    /// seconds before the animated camera switches on.
    /// </summary>
    IEnumerator ShieldBullet()
    {
    	GameObject blood=(GameObject) Instantiate (Blood,gameObject.transform.GetChild(0).position,gameObject.transform.GetChild(0).rotation);
			this.gameObject.animation.Play("die00");
			Destroy (blood, 0.7f);
		    Camera.main.audio.PlayOneShot(Gorrilla_DeathSound);
			yield return new WaitForSeconds(2);
			AnimatedCam.enabled = true;
        	Time.timeScale=0.5f;
			StartCoroutine (GameOver ());

    }


    /// <summary>
    /// Clears the alarm and gun flags first. Restoring timeScale to 1 before yielding makes the 1.5
    /// s wait run at normal speed, then "over" is saved under "GameOver" and the scene loads.
    /// </summary>
    IEnumerator GameOver()
        {
			GameConstants.JailAlarm = false;
			GameConstants.machineGunFire = false;

        	Time.timeScale=1;
			yield return new WaitForSeconds(1.5f);
			PlayerPrefs.SetString ("GameOver", "over");
			PlayerPrefs.Save();
			Application.LoadLevel("Game Over");
        }

    void OnCollisionExit(Collision otherCollisionExit)
		{
			// Fires on any collision exit, not only hunt or Jailer ones, so leaving any collider
			// hides the attack button.
			if(AttackButtonChek!=1)
			AttackButton.SetActive(false);

			if(otherCollisionExit.gameObject.name=="TunnelGate")
			{
				HitButton.SetActive(false);
			}

			if(otherCollisionExit.gameObject.tag=="Machinegun")
			{
				HitButton.SetActive(false);
				machinegunbool=false;
			}
			
		}

    /// <summary>
    /// Clones scoreObject at its own position, shows the score and tweens it. It scales to 0.4,
    /// rises 1 unit, drifts right by 0.1 to 0.9 (Random.Range(1, 9) / 10) and fades out over 1 s,
    /// then is destroyed after 2 s.
    /// </summary>
    void DisplayTextOnCollision()
	{
		GameObject scoreDispaly=(GameObject)Instantiate(scoreObject,scoreObject.transform.position,scoreObject.transform.rotation);
		scoreDispaly.renderer.enabled=true;
		TextMesh popupText=scoreDispaly.GetComponent<TextMesh>();
		popupText.text=score.ToString();
		iTween.ScaleTo(scoreDispaly, iTween.Hash("x", 0.4f,"y", 0.4f, "time", 0.3f,"easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(scoreDispaly, iTween.Hash("x", scoreDispaly.transform.position.x+(UnityEngine.Random.Range(1f,9f)/10f), "y", scoreDispaly.transform.position.y+1, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
		iTween.FadeTo(scoreDispaly, iTween.Hash("alpha", 0,"time", 1f));
		Destroy(scoreDispaly, 2);

	}

	/// <summary>
	/// One tap can do several things: the officer door and machine gun blocks run independently,
	/// then either the tunnel opens or, if it is already open, the chain gates act. Each action
	/// starts lockTime to freeze movement for a second.
	/// </summary>
	void Hitbutton_Click_Event (GameObject obj)
	{

		if (officerDoor)
        {

         	StartCoroutine (lockTime());
			GameObject.Find("SecurityOfficerDoor").animation.Play();
			if(PlayerPrefs.GetInt("Level")==2 || PlayerPrefs.GetInt("Level")==3)
			GameObject.Find("SecurityOfficerDoorLvl2").animation.Play();
			if(PlayerPrefs.GetInt("Level")==5 || PlayerPrefs.GetInt("Level")==10)
			 GameObject.Find ("MainGateDoor_Jail").animation.Play();
			gameObject.animation.CrossFade("attackstab00");
    	}


        if(machinegunbool)
        {
        	StartCoroutine(lockTime());
				MachineGunParts.SetActive(true);
				// Setting parent to null detaches the parts while keeping their world position.
				MachineGunParts.transform.parent=null;
				gameObject.animation.CrossFade("attackstab00");
				GameObject.Find("SentryGunGroup").SetActive(false);
				 PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + score);
		            scoretext2.text=score.ToString();
		            PlayerPrefs.Save();
		            DisplayTextOnCollision();

		     NewObjeciveScript.totalMachineGunCount++;
        }

    if(TunnelDoor==false)
    {
    	// Setting TunnelDoor true routes later taps to the gate branch. Making the gate collider a
    	// trigger lets the player walk through.
    	TunnelDoor=true;
        GameObject.Find("TunnelGate").animation.Play();
        GameObject.Find("TunnelGate").GetComponent<BoxCollider>().isTrigger=true;
        gameObject.animation.CrossFade("attackstab00");
	}

    else 
		{
			if(outerGate)
			{
				// Breaking the outer chain uses up the key. Its three child rigidbodies become
				// non-kinematic so physics drops them, and the chain object needs at least three
				// children.
				GameConstants.Doorkey=false;
				outerGate=false;
			StartCoroutine (lockTime());
			GameObject.FindWithTag("doorChain").gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.FindWithTag("doorChain").transform.GetChild(0).gameObject.GetComponentInChildren<Rigidbody>().isKinematic=false;
			GameObject.FindWithTag("doorChain").transform.GetChild(1).gameObject.GetComponentInChildren<Rigidbody>().isKinematic=false;
			GameObject.FindWithTag("doorChain").transform.GetChild(2).gameObject.GetComponentInChildren<Rigidbody>().isKinematic=false;

			GameObject.Find("JailMainGate").animation.Play();
			gameObject.animation.CrossFade("attackstab00");
			HitButton.SetActive(false);
			}

			if(innerGate)
			{
				// Same as the outer chain, but also releases the prisoners.
				GameConstants.Doorkey=false;
				innerGate=false;
			StartCoroutine (lockTime());

			GameObject.Find("Chainn").gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Chainn").transform.GetChild(0).gameObject.GetComponentInChildren<Rigidbody>().isKinematic=false;
			GameObject.Find("Chainn").transform.GetChild(1).gameObject.GetComponentInChildren<Rigidbody>().isKinematic=false;
			GameObject.Find("Chainn").transform.GetChild(2).gameObject.GetComponentInChildren<Rigidbody>().isKinematic=false;

			GameObject.Find("JailInnergate").animation.Play();
			gameObject.animation.CrossFade("attackstab00");
			StartCoroutine (InnerJail_Prisoners_Running ());
			HitButton.SetActive(false);
			}
		}
	}

	/// <summary>
	/// After 0.4 s, level 4 releases the inner-jail prisoners and level 7 the outer ones. On any
	/// other level nothing happens.
	/// </summary>
	IEnumerator InnerJail_Prisoners_Running ()
	{
		yield return new WaitForSeconds (0.4f);

		if (PlayerPrefs.GetInt ("Level") == 4) 
		{
			NewObjeciveScript.totalInnerJailPrisonersCount++;
			for (int i = 0; i < InnerJail_Prisoners.Length; i++) 
			{
				InnerJail_Prisoners[i].GetComponent<Way_Points> ().enabled = true;
				InnerJail_Prisoners[i].animation.Play("Move_Sprint450");
				InnerJail_Prisoners[i].animation["Move_Sprint450"].wrapMode  = WrapMode.Loop;
			}

		}

		if (PlayerPrefs.GetInt ("Level") == 7) 
		{

			NewObjeciveScript.totalJailButtonCount++;
			for (int i = 0; i < OuterJail_Prisoners.Length; i++) 
			{
				OuterJail_Prisoners[i].GetComponent<Way_Points> ().enabled = true;
				OuterJail_Prisoners[i].animation.Play("Move_Sprint450");
				OuterJail_Prisoners[i].animation["Move_Sprint450"].wrapMode  = WrapMode.Loop;
			}

		}
	}
    
	IEnumerator lockTime()
	{
       Player1.GetComponent<Gorrila>().enabled=false;  
		yield return new WaitForSeconds(1);  
       Player1.GetComponent<Gorrila>().enabled=true;  

	}
	/// <summary>
	/// Rewrites the score label from PlayerPrefs every frame. On level 10 the alarm starts
	/// GameOver, which clears JailAlarm before its first yield, so only one GameOver coroutine
	/// starts per alarm.
	/// </summary>
	void Update()
	{

		scoretext2.text=(PlayerPrefs.GetInt("scoreValue")).ToString();


			if(AttackButtonChek==1)
			{
				AttackButton.SetActive(false);
			}

		if(PlayerPrefs.GetInt("Level")==10)
		{
			GameObject.Find ("MainGateDoor_Jail").GetComponent<BoxCollider>().isTrigger=true;
			if(GameConstants.JailAlarm)
			{
				 StartCoroutine(GameOver());
				Debug.Log("game is over due to detection of alarms");
			}
		}
	}

}
