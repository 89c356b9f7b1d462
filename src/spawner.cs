using UnityEngine;

public class spawner : MonoBehaviour {
	// Use this for initialization
	public GameObject Arrow;
	void Start () {
	
	}	
	
	// Update is called once per frame
	void Update () {
// Each A key press spawns an arrow that is destroyed 0.5 s later.
if(Input.GetKeyDown(KeyCode.A)){
	GameObject clone = Instantiate(Arrow,gameObject.transform.position, gameObject.transform.rotation) as GameObject;
       Destroy(clone,0.5f);
		}	
	}
}
