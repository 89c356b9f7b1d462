/*
 * At start, pushes the arrow along its forward direction with the force field, default 1, and then
 * logs the name of whatever it hits.
 */
using UnityEngine;

public class arrowScript : MonoBehaviour {

	TextMesh scoreObject;
	GameObject lastHitObject;
	int score = 15;
	// Use this for initialization
	public float force = 1f; 
	void Start () {
		transform.gameObject.rigidbody.AddForce(transform.forward * force);
	}
	
	void OnCollisionEnter(Collision other)
	{
		Debug.Log ("Archer Bow is collided with :" + other.collider.gameObject.name + "nd name of Obj is :"+ transform.gameObject.name);
	}
}
