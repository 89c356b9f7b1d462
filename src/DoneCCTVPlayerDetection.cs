/*
 * Raises a 2.5 second alarm when the object named StealthChar stays inside this camera's trigger.
 * The coroutine turns on this object's audio and sets GameConstants.JailAlarm and
 * LaserScopeCSharp.SecurityCamera. It then turns them back off.
 */
using UnityEngine;
using System.Collections;

public class DoneCCTVPlayerDetection : MonoBehaviour
{
    private GameObject player;
    private DoneLastPlayerSighting lastPlayerSighting;

   

    void Awake()
    {
        //Setting up the references.
        player = GameObject.Find("StealthChar");
    }

    void OnTriggerStay(Collider other)
    {
        //If the player is in the trigger zone...
        if (other.gameObject == player)
        {
            Debug.Log("camera detected :"+other.collider.name);
            // A new coroutine starts on each OnTriggerStay call in which the player is present.
            StartCoroutine(SecurityCam());

            
        }
        
    }
    void OnTriggerExit(Collider _other)
    {

    }
    
    IEnumerator SecurityCam()
    {
        Debug.Log("CCTV camera location");
        // The MeshCollider stays disabled for the whole alarm and is re-enabled only after the
        // wait.
        gameObject.GetComponent<MeshCollider>().enabled = false;

        GetComponent<AudioSource>().enabled = true;
        GameConstants.JailAlarm = true;
        LaserScopeCSharp.SecurityCamera = true;
        yield return new WaitForSeconds(2.5f);
        GetComponent<AudioSource>().enabled = false;
        gameObject.GetComponent<MeshCollider>().enabled = true;
        
        GameConstants.JailAlarm = false;
        LaserScopeCSharp.SecurityCamera = false;
    }
    
}
