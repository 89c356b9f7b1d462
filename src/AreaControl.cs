/*
 * Keeps one static flag, shared by every AreaControl instance, that is true while a collider named
 * Warrior is inside this trigger; EnemyArcher reads it before shooting.
 */
using UnityEngine;

public class AreaControl : MonoBehaviour {

	public static bool stayy;
	
	// Use this for initialization
	void Start () {
		
		stayy=false;
		
	}
	
	void OnTriggerEnter(Collider OtherTrigger) {
         
		
        if (OtherTrigger.collider.name=="Warrior" ) {
			
			stayy=true;
    	}
		
		
    }
	
	
	
	void OnTriggerStay(Collider OtherTrigger) {
         
		
        if (OtherTrigger.collider.name=="Warrior" ) {
			
			stayy=true;
    	}
		
		
    }
	
	
	void OnTriggerExit(Collider OtherTrigger) {
         
		  if (OtherTrigger.collider.name=="Warrior" ) {
			
			stayy=false;
			
    	}
		
		
    }
	
}
