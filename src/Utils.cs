/*
 * Static helpers that map positions and scales laid out for a 960 by 640 screen onto the current
 * screen, plus checks for the back key and network reachability.
 */
using UnityEngine;

public class Utils {


	public static float getX( float valX )
	{
		// Example: 480 on a 1920-pixel-wide screen is 50 percent, giving 960.
		float xPerc = (valX/960)*100 ;
		return ((xPerc/100)*Screen.width);
	}

	public static float getY( float valY )
	{
		float yPerc = (valY/640)*100;
		return ((yPerc/100)*Screen.height);
	}


	/// <summary>
	/// Unlike the others this is an instance method, so it needs a Utils object.
	/// </summary>
	public bool isBackKeyPressed()
	{
		if( Input.GetKeyDown(KeyCode.Escape))
			return true;
		
		return false;
	}
	

	public static float percX( float valX )
	{
		float xPerc = (valX/960)*100 ;
		return ((xPerc/100)*Screen.width);
	}
	
	public static float percY( float valY )
	{
		float yPerc = (valY/640)*100;
		return ((yPerc/100)*Screen.height);
	}
	
	
	public static Vector3 getVector3(Vector3 vect)
	{
		// Scales x by (640/960)·(width/height), which is 1 on a 960 by 640 screen and about 1.19
		// on 1920 by 1080.
		vect.x = vect.x*640/960*Screen.width/Screen.height;
		return vect;
	}
	
	public static void makeMultiresObject(Transform obj)
	{
		float scaleX = obj.localScale.x;
		
		float xComponent = scaleX * 640/960 * Screen.width/Screen.height;
		
		
		// Only the x scale and x position change; y and z are kept.
		obj.localScale = new Vector3 (xComponent,obj.localScale.y,obj.localScale.z);
		
		
		
		float dist =  obj.localPosition.x * 640/960 * Screen.width/Screen.height;
		
		obj.localPosition = new Vector3 (dist,obj.localPosition.y,obj.localPosition.z);
		
		
	}
	
	
	public static float getMultiObjectX(Transform obj)
	{
		float scaleX = obj.localScale.x;
		return (scaleX * 640/960 * Screen.width/Screen.height);
	}

	public static float getMultiObjectY(Transform obj)
	{
		float scaleY = obj.localScale.y;
		return (scaleY * 960/640 * Screen.width/Screen.height);
	}


	public static float getMultiObjPosX(float x)
	{
		float dist =  x * 640/960 * Screen.width/Screen.height;
		return dist;
	}
	
	public static bool isInternetConnected()
	{
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			return true;
		
		return false;
		
	}
	
}
