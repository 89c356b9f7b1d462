/*
 * Makes this soldier shoot the wolf once it comes within radius_player while not running. After a
 * two-second delay it plays the fire animation, disables the player's Gorrila control, tweens a
 * bullet to bulet_move_to, plays the wolf's death and slows time. Delay2 then saves the game-over
 * flag and loads the Game Over scene, and a collision with a Goat switches to cam2.
 */
using UnityEngine;
using System.Collections;

public class Soldier_Fire : MonoBehaviour {

	public GameObject actual_Bulet;
	
	public float radius_player =5f;
	public GameObject cube;
	
	public Transform Wolf_Player;
	public GameObject Wolf_;
	
	
	public float chek=0; 
	private float distance_player;
	
	public Transform wolf_mesh;
	public GameObject player;
	
	public Camera cam1;
	public Camera cam2;
	public int Colision_Chek = 0;
	public int death_chek =0;
	public GameObject blood;
	
	public Transform bulet_move_to;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		distance_player = Vector3.Distance (this.gameObject.transform.position
		                                        ,Wolf_.gameObject.transform.position);
		
		
		
		if (distance_player < radius_player && Wolf_.animation.IsPlaying("Run") != true)
		{
			// A new Delay starts every frame while the wolf is in range; leaving range stops all
			// of them by name, and chek lets only the first one to finish act.
			StartCoroutine ("Delay");
		}
		else 
		{
			StopCoroutine ("Delay");
		}
	}
	
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "Goat")
		{
			Debug.Log ("okkkkkkkkkkkk");
			cam2.enabled= true;
			cam1.enabled = false;
		}
	
		
	}
	

	
	void OnCollisionExit (Collision colision)
	{
		
	}
	
	
	
	IEnumerator Delay()
	{  
		yield return new WaitForSeconds(2f);
		
		if (chek == 0) {
						this.audio.Play ();
			
						this.gameObject.animation.Play ("FireReady_squat");
			
						player.GetComponent<Gorrila>().enabled = false;
			
						this.gameObject.transform.LookAt (wolf_mesh);
			
			
						GameObject Object_Bulet = (GameObject)Instantiate (actual_Bulet,
			                                                           cube.transform.position, cube.transform.rotation);
			
						Object_Bulet.renderer.enabled = true;
						iTween.MoveTo (Object_Bulet, iTween.Hash ("position", bulet_move_to.position,
			                                         	"EaseType", "linear",
			                                         	"time", 0.5f));
			
			
						chek = 1;
			
						Wolf_.animation.Play ("2LegsDeath");
			
						// Delay2's two-second wait runs on scaled time, so at 0.7 it takes about
						// 2.9 real seconds.
						Time.timeScale = 0.7f;
						Destroy (Object_Bulet, 1.0f);
						StartCoroutine (Delay2 ());
		}
	}
	
	IEnumerator Delay2()
	{
		yield return new WaitForSeconds(2f);
		
		Time.timeScale=1;
		PlayerPrefs.SetString ("GameOver","over");
		PlayerPrefs.Save();
		Application.LoadLevel("Game Over");
	}
}
