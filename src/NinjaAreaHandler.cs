/*
 * Logs a console message when another collider enters, stays in, or leaves this object's trigger
 * volume; it keeps no state and changes nothing.
 */
using UnityEngine;

public class NinjaAreaHandler : MonoBehaviour {
    private void Start () {

    }

    void OnTriggerEnter (Collider OtherTrigger){
        Debug.Log (">>> Stealth entered in Ninja attack Area") ;
    }

    void OnTriggerStay (
        Collider OtherTrigger){
        Debug.Log (">>> Stealth stayed in Ninja attack Area") ;
    }

    void OnTriggerExit (Collider OtherTrigger){
        Debug.Log (">>> Stealth is out of Ninja attack Area") ;
    }
}
