using UnityEngine;

public class EnemyBullet : MonoBehaviour {
 
	// Use this for initialization
	void Start () {
 
        
	}
	 
	// Update is called once per frame
	void Update () {
		  
        // 30 units per second along the bullet's own forward axis.
        gameObject.transform.Translate(Vector3.forward * 30 * Time.deltaTime);
		
	}
	
}
