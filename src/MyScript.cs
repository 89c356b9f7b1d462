using UnityEngine;

public class MyScript : MonoBehaviour {
	public int MyValue;
	public string pass;
	
	// Update is called once per frame
	void Update () {
		// Clamped every frame to the range 1 to 10.
		MyValue = Mathf.Clamp(MyValue,1,10);
	
	}
}
