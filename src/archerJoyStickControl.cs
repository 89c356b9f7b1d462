/*
 * Turns this object about its Y axis each frame by the joystick's horizontal position, as degrees
 * per frame. The static rotation values and stored rotation are set at start and not read here.
 */
using UnityEngine;

public class archerJoyStickControl : MonoBehaviour {

	float finalSpeed;
	private JoyStick moveJoystickArcher;
	public GameObject moveJoystickObject2;
	public static float ArcherRotationX;
	public static float ArcherRotationZ;
	Quaternion previousRotation;
	void Start () {
		moveJoystickArcher = moveJoystickObject2.GetComponent<JoyStick>();
		ArcherRotationX = 10;
		ArcherRotationZ = 0;
		previousRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
	transform.Rotate(0, moveJoystickArcher.GetPosition().x, 0);
	}
}
