/*
 * Drives an enemy by its distance to the player object while the player's layer is within 150
 * units. Beyond 13 units it walks a NavMesh between random child points of
 * DestinationPoint_Parent. Between 5 and 13 it runs at the player. Under 5 it stops close by,
 * faces the player and plays random attacks. Speeds depend on the object's name. Touching the
 * "Player" lowers the health bar, and a "playerweapons" hit kills the enemy, adds score and
 * removes it after 4 s.
 */
using UnityEngine;
using System.Collections;

public class ZombiesAI : MonoBehaviour {
	
	//ui Items-------------------------------
	public GameObject HealthBar;
	public TextMesh scoretext2;
	public AudioClip PlayerDeathSound;
	//internal variables------------------------
	
	private int attackIndex;
	public GameObject ZUES_Player;
	public Transform ZUES_playerTransform;
	public GameObject DestinationPoint_Parent;
	private NavMeshAgent agent;
	/// selecting random Destination Points
	private int PlayerLeyer;
	private int randomTargetIndex;
	private GameObject PlayerDetection;
	private bool wait_reduceHealth;
	public AudioClip DeathSound;
	public AudioClip[] ZombiAttackClips;
	private bool IsZombieAlive;
	private bool isZombiAnimationPlay;

	
	private string[] AnimationsList = {"attack1","attack2","attack3",
										"attack4","attack5","attack6"};
	
	
	
	
	public Transform[] listOfPoints;
	
	
	public GameObject[] zombieBodyColliders;
	
	// Use this for initialization



	void Start () {

		IsZombieAlive = true;
		wait_reduceHealth = false;
		isZombiAnimationPlay = true;
		// Mask with one bit at the player layer's index, used by OverlapSphere.
		PlayerLeyer = 1 << LayerMask.NameToLayer("ZUESlayer");
		PlayerDetection = ZUES_Player;

		agent = GetComponent<NavMeshAgent>();
		
		/// get points transforms in list from game Object
		listOfPoints = new Transform[DestinationPoint_Parent.transform.childCount];
		for(int i=0; i < DestinationPoint_Parent.transform.childCount ; i++){
		    listOfPoints[i] = DestinationPoint_Parent.transform.GetChild(i);
		}


		randomTargetIndex = Random.Range(0,listOfPoints.Length);
		
	}
	
	// Update is called once per frame
	void Update () {


		/// Trigger Chechking
		Collider[] sphereHit = Physics.OverlapSphere(gameObject.transform.position,150,PlayerLeyer);
		if(sphereHit.Length > 0){
			for (int i=0; i < sphereHit.Length; i++) {

				

				float distance = Vector3.Distance(PlayerDetection.transform.position,gameObject.transform.position);
				// Patrolling also sets wait_reduceHealth, so contact damage is re-armed whenever
				// the player is more than 13 units away.
				if(distance > 13 && gameObject.tag == "zombies" && IsZombieAlive){
					wait_reduceHealth = true;
					gameObject.animation.Play("walk");

				    // Picks a new random point once within 1 unit of the current one; the same
				    // point can be picked again.
				    if(agent.remainingDistance < 1){
						randomTargetIndex = Random.Range(0,listOfPoints.Length);
					}

					    agent.SetDestination(listOfPoints[randomTargetIndex].transform.position);
					
					if(gameObject.name == "VAMPIRE")
					{
						agent.speed = 2.7f;
					}

					if(gameObject.name == "UNDEAD")
					{
						agent.speed = 1f;
					}

					if(gameObject.name == "GHOUL")
					{
						agent.speed = 1.6f;
					}

					if(gameObject.name == "skeleton_knight" || gameObject.name == "MUMMY")
					{
						agent.speed = 1.8f;
					}


				}
				
				// A distance of exactly 13 or exactly 5 matches no branch, so the agent keeps its
				// previous destination and animation.
				if(distance < 13 && distance > 5 && gameObject.tag == "zombies" && IsZombieAlive){
					gameObject.animation.Play("run");
					agent.SetDestination(ZUES_playerTransform.position);

					if(gameObject.name == "VAMPIRE")
					{
						agent.speed = 3.5f;
					}

					if(gameObject.name == "UNDEAD" || gameObject.name == "GHOUL" || gameObject.name == "skeleton_knight" || gameObject.name == "MUMMY")
					{
						agent.speed = 3f;
					}

				}



				// decreaseHealthbar untags the player on death, which ends these attacks.
				if(distance < 5 && gameObject.tag == "zombies" && PlayerDetection.gameObject.tag == "Player" && IsZombieAlive)
				{
					if(agent.remainingDistance < 2.1f){
						agent.Stop();
						Debug.Log(" >>>>>>>>>>> oyeee ?>>>>>>>>>>>> ruk oyee jheeger Daraaa");
					}




					// The first attack uses index 0, because attackIndex is only set inside
					// AnimationWait; each later attack uses the index chosen 0.7 s before.
					if(isZombiAnimationPlay){
						
							isZombiAnimationPlay = false;
							gameObject.animation.Play (AnimationsList[attackIndex]);
							StartCoroutine("AnimationWait");
					}

					gameObject.transform.LookAt(PlayerDetection.transform);





				}

			}
		}


	}

	void OnCollisionEnter(Collision other) {


		// Turning off this script, the colliders and the agent, and removing the rigidbody, stops
		// further Update and collision handling while the hit animation plays.
		if(other.collider.tag == "playerweapons"){
			Debug.Log (".......>>>>>>>>>>>>>>   .  zombie is going to die");
			gameObject.GetComponent<ZombiesAI>().enabled = false;	
			gameObject.GetComponent<BoxCollider>().enabled = false;
			gameObject.GetComponent<NavMeshAgent>().enabled = false; 
			Destroy(gameObject.GetComponent<Rigidbody>());					

			gameObject.animation.Play("ZombiegetHit");
			NewObjeciveScript.totalSoldierCount++;
			
			
			foreach(GameObject colliders in zombieBodyColliders)
			{
				Debug.Log ("all colliders are deactivated");
				colliders.GetComponent <BoxCollider>().enabled = false ;
			}
			
			IsZombieAlive = false;
			
			// Adds 15 to the stored score, so 30 becomes 45, and saves it at once.
			PlayerPrefs.SetInt ("scoreValue", PlayerPrefs.GetInt("scoreValue") + 15);
					PlayerPrefs.Save ();
			
			
			
			Camera.main.audio.PlayOneShot(DeathSound);
			Destroy (gameObject, 4);
		}



	}


	IEnumerator AnimationWait(){
		attackIndex = Random.Range(0,AnimationsList.Length);
		yield return new WaitForSeconds (0.7f);
		isZombiAnimationPlay = true;
	}

	/// <summary>
	/// Uses the health bar's x scale as health. Each call subtracts one frame's deltaTime, about
	/// 0.0167 at 60 fps. Once the scale is below zero, the player is untagged, plays "die00" and
	/// gameOver starts. Either way, damage is re-armed after 0.7 s.
	/// </summary>
	IEnumerator decreaseHealthbar(){
				Debug.Log ("healthBar value is : .,.,., " + HealthBar.transform.localScale.x);
				if (HealthBar.transform.localScale.x < 0 && PlayerDetection.gameObject.tag == "Player") {
						



						Camera.main.audio.PlayOneShot(PlayerDeathSound);
					 // True for Player dies...!!!!
						PlayerDetection.gameObject.tag = "Untagged";
						PlayerDetection.animation.Play ("die00");

						StartCoroutine("gameOver");
				} else {
		
				
						HealthBar.transform.localScale = new Vector3 (HealthBar.transform.localScale.x - Time.deltaTime, HealthBar.transform.localScale.y, HealthBar.transform.localScale.z);
			int clipIndex = Random.Range(0,ZombiAttackClips.Length);
			gameObject.audio.PlayOneShot (ZombiAttackClips[clipIndex]);}
			
		
				yield return new WaitForSeconds (0.7f);
				wait_reduceHealth = true;
			
	}
	
	
	
	/// <summary>
	/// Stores "GameOver" as "over", waits one second, then loads the "Game Over" scene.
	/// </summary>
	IEnumerator gameOver(){
		
		PlayerPrefs.SetString("GameOver","over");
				PlayerPrefs.Save ();
		
		yield return new WaitForSeconds(1);
		Application.LoadLevel ("Game Over");
	}

	void OnCollisionStay(Collision other) {
		// wait_reduceHealth is cleared here and set again by decreaseHealthbar after 0.7 s, so
		// contact damage is applied at most once per interval.
		if (other.collider.tag == "Player" && wait_reduceHealth) {

						wait_reduceHealth = false;
						StartCoroutine ("decreaseHealthbar");

						  //both levels 6 and 10 are of missions where player death is mission failed

						      
						 if(PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 10){StartCoroutine("gameOver");}

				}
	
	}
	
}
