/*
 * Each frame, finds colliders on "NinjaLayer" within 12 units of the player object; when the first
 * one lies within 20 units, the player is named "Warrior" and the GamePlay.viewChek and
 * AreaControl.stayy flags are set, it faces the player and plays a swing at 0.8 speed. A throw
 * then starts if shukrinChk allows it. The first coroutine clears the flag and plays a sound.
 * After 0.5 s the second spawns a shuriken that lasts 0.5 s, and it re-arms the flag one second
 * later, so throws come about every 1.5 s.
 */
using UnityEngine;
using System.Collections;

public class ENinjaScript : MonoBehaviour {
	private bool shukrinChk;
	public GameObject BeetAnimationButton;
	public GameObject ESpawnerPoint;
	public GameObject EShuriken;
	 private int enemyLayer;
	public GameObject PlayerNinja;
	public GameObject Blood;
	public AudioSource audioScorceGmObj;
	public static bool pausCheck = false;
	public AudioClip[] ninClip;
	public AudioClip NinjaShurkinSound;
	bool animWait = true;
	bool soundWait = true;
	
	// Use this for initialization
	void Start () {
		shukrinChk = true;
		// Shifts one bit to the layer's index, giving a mask for OverlapSphere.
		enemyLayer = 1 << LayerMask.NameToLayer("NinjaLayer");
	}
	 // Update is called once per frame
	void Update () {


		Collider[] sphereHit = Physics.OverlapSphere(PlayerNinja.transform.position,12,enemyLayer);

		if(sphereHit.Length > 0){
			for (int i=0; i < sphereHit.Length; i++) {
				
				float distance = Vector3.Distance(sphereHit[0].gameObject.transform.position, PlayerNinja.transform.position);

			
				if(distance < 20 && PlayerNinja.name == "Warrior" && GamePlay.viewChek && AreaControl.stayy)
				{

					gameObject.transform.LookAt(PlayerNinja.transform);
					gameObject.animation.Play ("S_2W_R_swing_right");
					
					gameObject.animation["S_2W_R_swing_right"].speed = 0.8f;
					// Without this check, every frame in range would start another throw.
					if(shukrinChk){
						StartCoroutine(shukringenertate());
					}
				}
				
			}
		}
	
	}
	
	IEnumerator animDelay(){
		if(soundWait){int clipIndex = Random.Range(0,ninClip.Length);
		audioScorceGmObj.PlayOneShot(ninClip[clipIndex]);
		soundWait = false;}
		yield return new WaitForSeconds(1);
		animWait = true;
		soundWait = true;
	}
	
	IEnumerator shukringenertate(){
		shukrinChk = false;
		GameObject.Find("Warrior").GetComponent<AudioSource>().audio.PlayOneShot(NinjaShurkinSound);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(shukringenertate2());
	}
	IEnumerator shukringenertate2(){

          	GameObject clonr=(GameObject)Instantiate(EShuriken,ESpawnerPoint.transform.position,ESpawnerPoint.transform.rotation);
			Destroy(clonr,0.5f);
			
			yield return new WaitForSeconds(1);
			shukrinChk = true;
	}
	
	
	void OnCollisionEnter(Collision other) {
	}
}
