/*
 * Animates a LineRenderer laser beam. It scrolls and stretches the beam's textures, pulses its
 * width, and ends it at the distance reported by the attached per-frame raycast, or at 120 units
 * when nothing is hit. An optional pointer is placed at the hit point. The beam also works as a
 * detector through static flags. When a beam under "P_Security_Camera" hits "StealthChar", the
 * alarm is raised for 2.5 seconds. While the alarm is up, a beam under "Sentry Gun" that hits the
 * player disables its movement once.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Guarantees the raycast component that Start fetches.
/// </summary>
[RequireComponent(typeof(perFrameRaycastCSharp))]
public class LaserScopeCSharp : MonoBehaviour {
	public GameObject pointer;
	
	// Laser Properties
	public float minWidth = 0.2f;            
	public float maxWidth = 0.5f;            
	public float noiseSize = 1.0f;         
	public float pulseSpeed = 1.5f;          
	public float scrollSpeed = 0.5f;        
	
	// Target positions with ping-pong animation
	private float aniDir = 1.0f;
	
	// Cache of the Transform component  
	private Transform tr;
	
	private float aniTime;
	private LineRenderer lRenderer;
	private RaycastHit hitInfo;
	
	private perFrameRaycastCSharp raycast;
	
	public static bool SecurityCamera;
	
	void Awake () {
		tr = transform;
	}
	
	void Start () {
		GameConstants.JailAlarm = false;
		GameConstants.machineGunFire = false;
		SecurityCamera = false;
		aniTime = 0.0f;
		lRenderer = gameObject.GetComponent<LineRenderer>();
		StartCoroutine(ChoseNewAnimationTargetCoroutine());
		raycast = GetComponent<perFrameRaycastCSharp>();
	}
	
	IEnumerator ChoseNewAnimationTargetCoroutine () {
		while(true){
			// Smooths each value toward a random target. For example, aniDir 1.0 with a draw of
			// 1.5 gives 1.05.
			aniDir = aniDir * 0.9f + Random.Range(0.5f, 1.5f) * 0.1f;
			minWidth = minWidth * 0.8f + Random.Range(0.1f, 1f) * 0.2f;
			// Waits between 0 and 2 seconds.
			yield return new WaitForSeconds(1.0f + Random.value * 2.0f - 1.0f);
		}
	}
	
	void Update () {
		// Scrolling the texture values and sending them to the shader
		
		renderer.material.mainTextureOffset
			= new Vector2(renderer.material.mainTextureOffset.x 
				                + Time.deltaTime * aniDir * scrollSpeed,
				                renderer.material.mainTextureOffset.y);
		// Uses absolute time, so a change in aniDir also shifts the noise offset.
		renderer.material.SetTextureOffset("_NoiseTex", 
		                                   new Vector2(-Time.time * aniDir * scrollSpeed, 0));
		
		// Ping-ponging the laser width
		float laserWidth = Mathf.PingPong (Time.time * pulseSpeed, 1.0f);
		// Setting a minimal value so the beam don't vanish
		laserWidth = Mathf.Max(minWidth, laserWidth) * maxWidth;
		// For example, a ping-pong of 0.1 with minWidth 0.2 and maxWidth 0.5 gives a width of 0.1.
		lRenderer.SetWidth (laserWidth, laserWidth);
		
		// Updating the renderer endpoint
		hitInfo = raycast.GetHitInfo ();
		if (hitInfo.transform){
			
			// Only the endpoint at index 1 is moved, along forward by the hit distance.
			lRenderer.SetPosition(1, hitInfo.distance * Vector3.forward);

			// Scaling the textures
			renderer.material.mainTextureScale = new Vector2(0.1f * hitInfo.distance, renderer.material.mainTextureScale.y);
			// Tiles once per 10 units, so a 30-unit beam repeats 3 times.
			renderer.material.SetTextureScale("_NoiseTex", 
			                                  new Vector2(0.1f * hitInfo.distance * noiseSize, noiseSize));

			// The sentry acts only while an alarm is raised, and the machineGunFire check makes it
			// act once.
			if(GameConstants.JailAlarm || SecurityCamera){
				if(hitInfo.transform.name == "StealthChar" && gameObject.transform.parent.name=="Sentry Gun" && !GameConstants.machineGunFire)
				{
					Debug.Log("machineGun Bool is :" + GameConstants.machineGunFire + "and hit info is" + hitInfo.transform.gameObject.name);
					hitInfo.transform.gameObject.GetComponentInParent<Gorrila>().enabled = false;
					hitInfo.transform.gameObject.GetComponentInParent<CharacterController>().enabled = false;
					GameConstants.machineGunFire = true;
				}
			}
			// The SecurityCamera check stops a second alarm coroutine from starting while one is
			// running.
			if(hitInfo.transform.name == "StealthChar" && gameObject.transform.parent.gameObject.name=="P_Security_Camera"  && SecurityCamera==false)
			{
				SecurityCamera = true;
				Debug.Log("Laser Scope detected player");
				StartCoroutine(SecurityCam());
			}
			
			// Moving the pointer if any
			if(pointer){
				pointer.renderer.enabled = true;
				// Pulls the pointer back 1% of the way toward the laser origin. At a 50-unit hit,
				// that is 0.5 units.
				pointer.transform.position = hitInfo.point + (transform.position - hitInfo.point) * 0.01f;
				pointer.transform.rotation = Quaternion.LookRotation(hitInfo.normal, transform.up);
				// Replaces the surface-aligned rotation with a 90-degree tilt, keeping only the
				// yaw.
				pointer.transform.eulerAngles = new Vector2(90f, pointer.transform.eulerAngles.y);
			}
		} else {
			// Nothing hit
			if(pointer){
				pointer.renderer.enabled = false;
			}
			
			// Adjusting to max distance
			float maxDistance = 120.0f;
			lRenderer.SetPosition(1, maxDistance * Vector3.forward); 
			
			// Scaling
			renderer.material.mainTextureScale 
				= new Vector2(0.1f * maxDistance, renderer.material.mainTextureScale.y);
			renderer.material.SetTextureScale("_NoiseTex", 
			                                  new Vector2(0.1f * maxDistance * noiseSize, noiseSize));
		}
	}
	/// <summary>
	/// Holds the alarm and its sound for 2.5 scaled seconds, then clears both flags so detection
	/// can fire again.
	/// </summary>
	IEnumerator SecurityCam(){
		GameConstants.JailAlarm = true;
		gameObject.GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(2.5f);
		gameObject.GetComponent<AudioSource>().enabled = false;
		GameConstants.JailAlarm = false;
		SecurityCamera = false;
	}
}
