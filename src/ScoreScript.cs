/*
 * Keeps a running score in PlayerPrefs under "scoreValue". Start zeroes it and subscribes to the
 * static gorilla collision event. Each collision adds points chosen by the tag of the hit object's
 * parent, shows the total on this object's TextMesh and saves it, and OnDisable unsubscribes.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {

	public int score = 0;
	
	void Start () {
		
		GorrilaCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;

		PlayerPrefs.SetInt ("scoreValue",0);
		PlayerPrefs.Save ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void goatCollidedWithObjectType(GameObject collisionObject){
		
		// The tag is read from the parent, so the hit collider must sit under a tagged parent
		// object.
		string enemyTag = collisionObject.transform.parent.tag;
		// Starts from the saved total, so points that other scripts saved are kept.
		score = PlayerPrefs.GetInt("scoreValue");
		switch(enemyTag){
			
		case "zebra": score += 10; break;
		case "lion": score += 20; break;
		case "elephent": score += 25; break;
		case "uncatagory": score += 30; break;
		case "hipo": score += 35; break;
		case "deer": score += 10; break;
		case "cheetah": score += 25; break;
		case "wolf": score += 15; break;
		case "Ninja_Parent": score += 50; break;
		case "hunter_parent": score += 15; break;
		case "gorila": score += 15; break;
		case "fox": score += 15; break;
			
		}

        gameObject.GetComponent<TextMesh>().text = score.ToString();
		PlayerPrefs.SetInt("scoreValue" , score);
		PlayerPrefs.Save();
		
	}
	
	void OnDisable(){
		GorrilaCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;
   }
}
