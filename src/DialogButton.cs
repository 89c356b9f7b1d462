/*
 * Turns a sprite with a collider into a HUD button that works with both touch and mouse. Start
 * scales and positions it for the screen size, then records the scale it rests at. Update raycasts
 * from the HUD camera each frame. A press on this collider shrinks it with an iTween elastic tween
 * and shows the pressed sprite. Release restores both, and it raises TouchDown_Click_Event only if
 * the release ray still hits this button.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {
	
	public Sprite texture1;
	public Sprite texture2;
	bool isTouchDown=false;
	public bool hasTexture=false;
	private bool disabled =false;
	SpriteRenderer render;
	
	public  Camera  cam;
	Transform selected = null;
	bool isActive=true;
	float px,py;
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;
	public int Tagging;
	
	public bool maintainAspectRation = false;
	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	
	
	public int DefaultScreenHeight = 480;
	public int DefaultScreenWidth = 800;
	
	
	/// <summary>
	/// Subscribers receive this button's GameObject. It is raised once per press that is released
	/// over the same collider.
	/// </summary>
	public event System.Action<GameObject> TouchDown_Click_Event;
	
	// Use this for initialization
	void Start () {
		// Without an assigned camera, the camera on the object tagged HUDCamera is used. Every
		// raycast and createRect depend on it.
		if(cam==null)
			cam=GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		
		if(MultiresScale && MultiresPosition) {
			makeMultiresolution(true,true);
		} else if (MultiresPosition) {
			makeMultiresolution(false,true);
		} else if (MultiresScale) {
			makeMultiresolution(true,false);
		}
		
		
		// This runs after makeMultiresolution, so px and py are the screen-adjusted scale. Press
		// and release tweens shrink from, and return to, that adjusted size.
		px = transform.localScale.x;
		py = transform.localScale.y;
		render = this.gameObject.GetComponent<SpriteRenderer>().renderer as SpriteRenderer;
	}
	
	public void SetActive(bool s){
		isActive = s;
	}
	public bool GetActive(){
		return isActive;
	}
	/// <summary>
	/// Disabling suppresses only the sprite swap and tween. A press still sets selected, and a
	/// release over the button still raises the click event.
	/// </summary>
	public void SetDisable(bool s){
		disabled = s;
	}
	public bool isDisabled(){
		return disabled;
	}
	public void Normal(){
		if(hasTexture)
			render.sprite = texture1;
	}
	public void Selected(){
		if(hasTexture)
			render.sprite = texture2;
	}
	
	// Update is called once per frame
	void Update () {
		// When inactive, the whole input pass is skipped, and the button ignores presses and
		// releases.
		if(isActive){
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		    RaycastHit hit;
		    Vector2 touchPos = new Vector2(Input.mousePosition.x, (Screen.height ) - Input.mousePosition.y);
			
			// On mobile each touch builds its own ray from touch.position. Elsewhere the single
			// ray built from the mouse position above is used.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				int i;
				for( i=0;i<Input.touchCount;i++){	
					
		   			Touch touch=Input.GetTouch(i);
				    ray=cam.ScreenPointToRay(touch.position);
					
					// A touch that begins on this collider claims the button by setting selected
					// and isTouchDown.
					if (touch.phase == TouchPhase.Began) {
		   				if(Physics.Raycast(ray, out hit, 100f)){
							if(hit.collider.transform==transform){
								selected = transform;
								isTouchDown = true;
								if(!disabled){
			   						if(hasTexture)
										render.sprite = texture2;
									// The button shrinks by the offsets. For example, px = 1 and
									// offsetX = 0.5 tween x to 0.5 over 0.4 s.
									iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px - offsetX,   	"y", py - offsetY, 
																			  "time", 0.4f, 
																			  "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						}
					}
					// While the finger stays over the selected button, the pressed look is
					// re-applied. The tween target is recomputed each frame.
					if (touch.phase == TouchPhase.Moved && selected != null && !disabled) {
						if(Physics.Raycast(ray, out hit, 100f)){
							if(selected==hit.collider.transform){
								if(isTouchDown){
									if(hasTexture)
			   							render.sprite = texture2;
									iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px - offsetX,   	"y", py - offsetY, 
																			  "time", 0.4f, 
																			  "easetype", iTween.EaseType.easeOutElastic));
								}else{
									
									// This restores the full resting scale.
									iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px,   	"y", py, 
																			  "time", 0.4f, 
																			  "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						} 
					}else if (touch.phase == TouchPhase.Ended && selected != null) {
	   					// Visual release happens whether or not the finger ended over the button.
	   					if(isTouchDown){
	   						isTouchDown = false;
	   						if(!disabled){
								iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px,   	"y", py, 
																		  "time", 0.4f, 
																		  "easetype", iTween.EaseType.easeOutElastic));
								if(hasTexture)
									render.sprite = texture1;
							}
						}
						// The click fires only if the release ray hits the collider that was
						// pressed. Sliding off before lifting cancels it.
						if(Physics.Raycast(ray, out hit, 100f)){
				    	 	if(TouchDown_Click_Event != null && selected==hit.collider.transform){
								TouchDown_Click_Event(transform.gameObject);
							}
	   					}
						// Clearing selected ends this press, so later moves and ends are ignored
						// until a new press lands on the button.
						selected = null;
			    	}
				    
				}
			
			}else {
			
		
				if(Input.GetMouseButtonDown(0)){
					
					
		   			if(Physics.Raycast(ray, out hit, 100f)){
							if(hit.collider.transform==transform){
								selected = transform;
								isTouchDown = true;
								if(!disabled){
			   						if(hasTexture)
										render.sprite = texture2;
									iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px - offsetX,   	"y", py - offsetY, 
																			  "time", 0.4f, 
																			  "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						}
				}
				// GetMouseButton is also true on the press frame, so the hold branch runs right
				// after the press in the same Update.
				if(Input.GetMouseButton(0) && selected != null && !disabled) {
					
						if(Physics.Raycast(ray, out hit, 100f)){
							if(selected==hit.collider.transform){
								if(isTouchDown){
									if(hasTexture)
			   							render.sprite = texture2;
									iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px - offsetX,   	"y", py - offsetY, 
																			  "time", 0.4f, 
																			  "easetype", iTween.EaseType.easeOutElastic));
								}else{
									
									iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px,   	"y", py, 
																			  "time", 0.4f, 
																			  "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						}
					
				}else if (Input.GetMouseButtonUp(0)) {
					
					if(selected != null){
	   					if(isTouchDown){
	   						isTouchDown = false;
	   						if(!disabled){
								iTween.ScaleTo(transform.gameObject, iTween.Hash( "x", px,   	"y", py, 
																		  "time", 0.4f, 
																		  "easetype", iTween.EaseType.easeOutElastic));
			   					if(hasTexture)
									render.sprite = texture1;
							}
						}
						// As with touch, the click fires only if the cursor is released over the
						// pressed collider.
						if(Physics.Raycast(ray, out hit, 100f)){
				    	 	if(TouchDown_Click_Event != null && selected==hit.collider.transform){
								TouchDown_Click_Event(transform.gameObject);
							}
	   					}
						selected = null;
					}
			    }
			}
		}
		
		
		
		
		
		
		
	    
	}
	
	/// <summary>
	/// Builds a screen-space rectangle with a top-left origin, centred on the sprite's projected
	/// position. Screen.height minus y flips the vertical axis. The sizes pass through Utils.getX
	/// and getY.
	/// </summary>
	Rect createRect() {
        
        return new Rect (cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width)/2,
                         Screen.height -cam.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height)/2,
                         Utils.getX(render.sprite.textureRect.width),
                         Utils.getY(render.sprite.textureRect.height));
    }
	
	/// <summary>
	/// The parameters shadow the fields of the same name, so the flags passed in decide which
	/// adjustments run.
	/// </summary>
	public void makeMultiresolution( bool MultiresScale, bool MultiresPosition) {
		float width = Screen.width;
		float height = Screen.height;
		float scaleX = this.transform.localScale.x ;
		float scaleY = this.transform.localScale.y ;
		
		// Rescales width by the ratio of the current aspect to the 800x480 reference. At 1280x720,
		// 480/800 = 0.6 and 1280/720 ≈ 1.778, so scaleX is multiplied by about 1.067. At 800x480
		// it stays unchanged.
		float scalexWhenHeightIs480 = (scaleX * DefaultScreenHeight / DefaultScreenWidth) * width / height;
		float scalexWhenWidthIs800  = (scaleY * DefaultScreenWidth / DefaultScreenHeight) * width / height;
		
		float scaleyWhenHeightIs480 = (scaleY * DefaultScreenHeight / DefaultScreenWidth) * width / height;
		float scaleyWhenWidthIs800  = (scaleY * DefaultScreenWidth / DefaultScreenHeight) * height / width;
		
		float scaleyMain  = (scaleY * DefaultScreenHeight / DefaultScreenWidth) * height / width;
		
			
		// Without maintainAspectRation, only x is rescaled and y keeps its value. With it, y gets
		// the same aspect factor, so the proportions are kept.
		if(MultiresScale) {
			if(!maintainAspectRation) {
				this.transform.localScale = new Vector3(scalexWhenHeightIs480,this.transform.localScale.y,this.transform.localScale.z);
			} else {
				this.transform.localScale = new Vector3(scalexWhenHeightIs480,scaleyWhenHeightIs480,this.transform.localScale.z);
			}
		}
		
		if(MultiresPosition) {
			// Horizontal local position is stretched by the same aspect factor as the scale, so x
			// = 2 at 1280x720 becomes about 2.13.
			float changeInXPosition = (this.transform.localPosition.x*DefaultScreenHeight/DefaultScreenWidth) * width / height;
			this.transform.localPosition = new Vector3(changeInXPosition,this.transform.localPosition.y,this.transform.localPosition.z);
		}
		
		
	}
}
