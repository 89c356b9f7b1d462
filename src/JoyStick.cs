/*
 * Drags a joystick knob within a circle of the given radius around its starting position, using
 * one touch or the mouse. GetPosition reports the knob's offset scaled so that full deflection has
 * magnitude 3. A press records a drag plane facing the camera and the grab offset. Drags project
 * onto that plane and clamp to the radius, and release snaps the knob back to rest.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {
	
	Vector3 oldPosition;
	
	public float radius = 3.0f;
	
	/// <summary>
	/// -1 means no finger is driving the stick. Only a touch that began on the knob's collider is
	/// tracked.
	/// </summary>
	private float fingerId = -1;
	
	public GameObject cameraObject;
	
	private Camera _camera;
	private float dist;
	private Vector3 v3Offset;
	
	public bool joystickEnabled 	= 			true;
	private Plane plane;
	private float distanceOffset = 0.0f;
	private Ray ray;
	private RaycastHit hit;
	
	
	
	// Use this for initialization
	void Start () {
		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(joystickEnabled){
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			int i;
			for(i = 0;i<Input.touchCount;i++){
				// Every touch is checked, but moves and ends are applied only for the finger
				// stored in fingerId.
				ray = _camera.ScreenPointToRay(Input.GetTouch(i).position);
				if (Input.GetTouch(i).phase == TouchPhase.Began){
					if(Physics.Raycast(ray, out hit)){
						if(hit.collider != null){
							if(hit.collider.transform == transform){
								fingerId = Input.GetTouch(i).fingerId;
								OnMouseDownEvent(Input.GetTouch(i).position);
							}
						}
					}
					
					
			    }
				if (Input.GetTouch(i).phase == TouchPhase.Moved) {
					if(Input.GetTouch(i).fingerId == fingerId){
						OnMouseDragEvent(Input.GetTouch(i).position);
					}
				}
				if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) {
					if(Input.GetTouch(i).fingerId == fingerId){
						OnMouseUpEvent(Input.GetTouch(i).position);
						fingerId = -1;
					}
					
				}
			}
		} else {
			
			// The mouse path does not raycast, so a press anywhere starts a drag relative to where
			// the knob is.
			ray = _camera.ScreenPointToRay(Input.mousePosition);
		    if (Input.GetMouseButtonDown(0)){
				OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
	 
	       
		    // GetMouseButton is also true on the press frame, so the press sets the plane and
		    // offset before the first drag in the same Update.
		    if (Input.GetMouseButton(0)) {
			
				OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
	 
	        if (Input.GetMouseButtonUp(0)) {
				OnMouseUpEvent( new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
		}
		
		}
		
		
		
	}
	
	public Vector3 GetPosition(){
		
		// Displacement is at most radius, so each result has magnitude up to 3. For example,
		// radius 3 and the knob 1.5 units right give (1.5, 0, 0).
		return ((transform.position-oldPosition)/radius)*3.0f;
		
	}
	
	
	
	void OnMouseDownEvent(Vector2 touch) {
		// The drag plane passes through the knob and faces the camera. Later drags reuse it until
		// the next press.
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
		Ray ray = _camera.ScreenPointToRay(touch);
		float dist1;
		plane.Raycast(ray, out dist1);
		// The offset keeps the knob at the same spot under the finger, so the knob does not jump
		// to the touch point.
		v3Offset = transform.position - ray.GetPoint(dist1);
		
	}
	
    void OnMouseDragEvent(Vector2 touch) {
		//getting new position
		Ray ray = _camera.ScreenPointToRay(touch);
		float dist1;
		plane.Raycast(ray, out dist1);
		Vector3 v3Pos = ray.GetPoint(dist1);
		Vector3 v3FinalPos = v3Pos + v3Offset;
		Vector3 displacement = v3FinalPos-oldPosition;
		// ClampMagnitude keeps the knob inside the circle. With radius 3, a drag 5 units right
		// places it 3 units right of rest.
		transform.position = oldPosition+Vector3.ClampMagnitude(displacement,radius);
		
	}
	
	void OnMouseUpEvent(Vector2 touch) {
		transform.position = oldPosition;
	}
	
}
