/*
 * Moves this object as an on-screen joystick knob that follows a finger or the mouse and springs
 * back when released. On Android and iPhone, a touch claims the knob only if it begins on this
 * object's collider, and later move and end events from other fingers are ignored. On other
 * platforms any left-button press starts a drag, with no hit test. OnMouseDownEvent must run
 * before OnMouseDragEvent because it sets the drag plane and the grab offset. GetPosition reports
 * the knob's displacement from its rest point.
 */
using UnityEngine;

public class ArcherJoyStick : MonoBehaviour {
	Vector3 oldPosition;
	public float radius = 3.0f;
	/// <summary>
	/// Holds the id of the finger that owns the knob, or -1 when no finger does.
	/// </summary>
	float fingerId = -1;
	public bool joystickEnabled = true;
	public GameObject cameraObject;
	Camera _camera;
	float dist;
	Vector3 v3Offset;
	Plane plane;
	float distanceOffset;
	
	Camera cam;
	Ray ray;
	RaycastHit hit;
	
	void Start () {
		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera>();
		cam = cameraObject.camera;
	}
	
	void Update() {
		
		
		if(joystickEnabled){
			
			
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				
				
				for(int i = 0 ; i < Input.touchCount ; i++ ){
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
					if(Input.GetTouch(i).phase == TouchPhase.Moved){
						if(Input.GetTouch(i).fingerId == fingerId){
							OnMouseDragEvent(Input.GetTouch(i).position);
						}
					}
					if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled){
						if(Input.GetTouch(i).fingerId == fingerId){
							OnMouseUpEvent(Input.GetTouch(i).position);
							fingerId = -1;
						}
					}
				}
			}else{
				ray = _camera.ScreenPointToRay(Input.mousePosition);
				// On the press frame, both the down and the drag handler run, in that order, so
				// the plane is set before it is used.
				if(Input.GetMouseButtonDown(0)){
					OnMouseDownEvent(new Vector2( Input.mousePosition.x,Input.mousePosition.y));
				}
				if(Input.GetMouseButton(0)){
					OnMouseDragEvent(new Vector2( Input.mousePosition.x,Input.mousePosition.y));
				}
				if(Input.GetMouseButtonUp(0)){
					OnMouseUpEvent(new Vector2( Input.mousePosition.x,Input.mousePosition.y));
				}
			}
		} 
		
	}
	
	public Vector3 GetPosition() {
		// The result has length 3 at full deflection. For example, with radius 2 and the knob 1
		// unit right of rest, this returns (1.5, 0, 0).
		return ((transform.position - oldPosition) / radius) * 3.0f;
	}
	
	void OnMouseDownEvent(Vector2 touch){
		// The drag plane faces the camera and passes through the knob, so dragging keeps the knob
		// at that depth.
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
		Ray ray = _camera.ScreenPointToRay(touch);
		
		float dist;
		plane.Raycast(ray, out dist);
		// Keeps the gap between the knob and the pointer so the knob doesn't jump to the pointer
		// on grab.
		v3Offset = transform.position - ray.GetPoint(dist);
	}
	
	void OnMouseDragEvent(Vector2 touch){
		Ray ray = _camera.ScreenPointToRay(touch);
		float dist;
		Vector3 center;
		plane.Raycast(ray, out dist);
		center = ray.GetPoint(dist);
		Vector3 pos = (center + v3Offset);
		Vector3 pos_diffrence = pos - oldPosition;
		// Clamps to the radius around the rest point. With radius 3 and a difference of (4,0,0),
		// the knob stops at rest plus (3,0,0).
		transform.position = oldPosition+Vector3.ClampMagnitude(pos_diffrence,radius);
	}
	
	void OnMouseUpEvent(Vector2 touch){
		transform.position = oldPosition;
	}
}
