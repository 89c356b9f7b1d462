/*
 * Swaps this object's sprite to the pressed sprite when a left click's main-camera ray hits this
 * object.
 */
using UnityEngine;

public class BtnScript : MonoBehaviour {

	public Sprite normalBtnSprite;
	public Sprite pressBtnSprite;
	RaycastHit hit;
	Ray myRay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		myRay  = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myRay, out hit) && Input.GetMouseButtonDown(0) && hit.collider.gameObject == transform.gameObject)
        {
			transform.GetComponent<SpriteRenderer>().sprite = pressBtnSprite;
		}
		// Any left release restores the normal sprite, even one made away from the button.
		if(Input.GetMouseButtonUp(0)){
			transform.GetComponent<SpriteRenderer>().sprite = normalBtnSprite;
		}
	}
}
