/*
 * Plays dieAnimation on this object when something tagged Goat collides with it.
 */
using UnityEngine;

public class StaticGoatCollision : MonoBehaviour {

public AnimationClip dieAnimation;
	void Start () {
		

	}
	

	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision)
	  {
	    if(collision.transform.tag == "Goat")
	      {
	        animation.clip = dieAnimation;
	        animation.Play();
	      }
	  }  
}
