using UnityEngine;

public class BulletScript : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	
		// Bullets move only while the shared check equals 1, and each moving bullet also sets the
		// global time scale to half speed.
		if(GorrilaCollisionScript.BuletChek==1){
			Time.timeScale=0.5f;
		// Moves a fixed 0.3 units per frame, so speed depends on frame rate.
		gameObject.transform.Translate(0,0,0.3f);
		
		}
	}
}
