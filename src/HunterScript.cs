/*
 * Makes a hunter watch for colliders on the "ShipsLayer_Hunter" layer within 15 units and face the
 * player when one is under 11 units away. Hunter_Attack then waits 4 s and, if the hunter is still
 * close, kills the player, runs the hunter along its waypoints and schedules GameOver. A collision
 * with "Tiger" while tagged "hunt" sets Hunter_Collision_Chek. That stops both the proximity check
 * and the kill, and swaps cameras for 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class HunterScript : MonoBehaviour {
	int enemyHunter;
	public GameObject Gorrila_Object;
	public bool Hunter_Bool; 
	public Camera Cam2,CamMain;
	public int Hunter_Collision_Chek,Animation_Playing;
	public GameObject Blood;

	void Start () {
		Hunter_Bool = false;
		Hunter_Collision_Chek = 0 ;
		Animation_Playing = 0;
		Debug.Log ("HunterBool"+Hunter_Bool);
		// Turns the layer index into a one-bit mask for OverlapSphere; layer 8, for example, gives
		// 256.
		enemyHunter = 1 << LayerMask.NameToLayer("ShipsLayer_Hunter");
	}
	
	IEnumerator Hunter_Attack()
	{
		while (true) 
		{
			if (Hunter_Bool) 
			{
				yield return new WaitForSeconds (4f); 
				if (Hunter_Bool && Hunter_Collision_Chek != 1) 
				{
					CamMain.enabled = false;
					Cam2.enabled = true;
					Gorrila_Object.GetComponentInParent<Gorrila> ().enabled = false;
					// Many Hunter_Attack coroutines can be running, and Animation_Playing makes
					// the death, blood and GameOver happen only once.
					if (Animation_Playing != 1) 
					{
						Gorrila_Object.animation.Play ("Death2");

						Gorrila_Object.GetComponent<BoxCollider>().enabled=false;

						Animation_Playing = 1;
						GameObject blood = (GameObject)Instantiate (Blood, Gorrila_Object.transform.position, Gorrila_Object.transform.rotation);
						Destroy (blood, 1);
						gameObject.animation.Play ("Run");
						gameObject.GetComponent<Way_Points>().enabled=true;
						gameObject.GetComponent<BoxCollider>().enabled = false;
						StartCoroutine (GameOver ());
					}
					Debug.Log ("8Seconds");
				}
			}
			else{
				yield return null;		
			}
		}
	}

	IEnumerator GameOver()
		{
			// Waits 5 s so the death and run animations play before the game-over scene loads.
			yield return new WaitForSeconds(5);
			PlayerPrefs.SetString ("GameOver", "over");
			PlayerPrefs.Save();
			Application.LoadLevel("Game Over");
		
			
		}

	void Update(){

		
		if (Hunter_Collision_Chek != 1) {
			Collider[] hitColider_Hunter = Physics.OverlapSphere (gameObject.transform.position, 15f, enemyHunter);
				
			Debug.Log ("hitColider_Hunter" +hitColider_Hunter.Length);
				
			if (hitColider_Hunter.Length > 0) {
				for (int i=0; i<hitColider_Hunter.Length; i++) {
					float dis_hunter = Vector3.Distance (hitColider_Hunter [0].gameObject.transform.position, gameObject.transform.position);
						
					Debug.Log ("dis_hunter" + dis_hunter);
					if (dis_hunter < 11f) {
						Debug.Log ("Near");
						Hunter_Bool = true;
						gameObject.transform.LookAt (Gorrila_Object.transform);
						// A new coroutine is started every frame the hunter is within 11 units;
						// started by name, all of them stop when the hunter is far.
						StartCoroutine ("Hunter_Attack");
								
	 				}	else{
						Debug.Log ("Far");
						Hunter_Bool = false;
						StopCoroutine("Hunter_Attack");
					}
				}
			}
		}	

	}
	
	void OnCollisionEnter(Collision collidingOne) 
	{
		Debug.Log("ok");
		if ((collidingOne.collider.name.Equals("Tiger"))&&(gameObject.tag == "hunt"))
		{
			Gorrila_Object.GetComponentInParent <Gorrila> ().enabled = false;
			CamMain.enabled = false;
			Cam2.enabled = true;
			Hunter_Collision_Chek = 1;
			StartCoroutine (Came_Change ());
			Gorrila_Object.animation.PlayQueued ("Attack2", QueueMode.PlayNow);
			Gorrila_Object.animation.PlayQueued ("Clean");
			gameObject.animation.PlayQueued ("Daying_on_belt", QueueMode.PlayNow);
			gameObject.animation ["Daying_on_belt"].speed = 0.1f;

	
		}
	}
	
	/// <summary>
	/// After 3 s, restores the main camera and gives control back to the player.
	/// </summary>
	IEnumerator Came_Change ()
	{ 
		yield return new WaitForSeconds (3);
		Cam2.enabled = false;
		CamMain.enabled = true;
		Gorrila_Object.GetComponentInParent <Gorrila> ().enabled = true;
	}
}
