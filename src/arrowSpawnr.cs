using UnityEngine;

public class arrowSpawnr : MonoBehaviour {

	// Use this for initialization
	public float force = 1f; 
	void Start () {
		// One push at spawn; afterwards only physics moves the arrow.
		transform.gameObject.rigidbody.AddForce(transform.forward * force);
	}
	
}
