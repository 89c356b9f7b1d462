using UnityEngine;

public class setsortingorder : MonoBehaviour {

public int sortingOrder;	
	// Use this for initialization
	void Start () {
		// Lets a mesh such as a TextMesh sort against sprites; needs a MeshRenderer.
		gameObject.GetComponent<MeshRenderer>().sortingOrder = sortingOrder;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
}
