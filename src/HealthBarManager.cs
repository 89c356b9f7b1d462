/*
 * Calls ManageHealthBar every frame. It adds a zero change to HealthBar's x scale, so the bar
 * keeps its size, and both private wrappers just call the same method.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour {
	
	public GameObject HealthBar;
	
	Renderer renderer;
	
	// Use this for initialization
	void Start () {
		renderer = HealthBar.GetComponent<Renderer>();
		
	}
	
	// Update is called once per frame
	void Update () {
		 ManageHealthBar();
		
	}
	
	private void ManageHealthBarSoldierBullet(){
		{
				ManageHealthBar();
		}
		
	}
	
	private void ManageHealthBarHeliBullet(){
		{
				ManageHealthBar();
		}
		
		
	}
	
	
	public void ManageHealthBar(){
		float reduceHealth = 0f;
		{
			if (HealthBar) {
				HealthBar.transform.localScale += new Vector3 (-reduceHealth, 0, 0);	
			}
		}
	}
	
}
