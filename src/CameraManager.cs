using UnityEngine;

public class CameraManager : MonoBehaviour {
    /// <summary>
    /// Camera list assigned in the inspector; this script never reads it.
    /// </summary>
    public GameObject[] CCTVCameras;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update(){ 
    }
}
