using UnityEngine;

public class cubeCollisionFun : MonoBehaviour {
	
	
 
	public Transform explosionPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
	
	void OnCollisionEnter(Collision collision) {
		
		// Spawns the prefab at the first contact, with its up axis along the surface normal.
		ContactPoint contact = collision.contacts[0];		
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);	
		Vector3 pos = contact.point;
		Instantiate(explosionPrefab, pos, rot);
	}
}
