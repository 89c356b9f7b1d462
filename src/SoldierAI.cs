using UnityEngine;

/// <summary>
/// Soldier turret: detects the player within 10 units ahead, waits fireStartTime, warns for
/// warningTime while turning, then fires on launchTimer ticks.
/// </summary>
public class SoldierAI : MonoBehaviour {

    public Transform lookAtTarget;
	private bool isLookAtTarget = false;
	public float fireStartTime = 3.0f;		//time taken to detect the player and start firing
	public float warningTime = 3.0f;		//warning time before firing
	public float bulletsFirePerMagazine = 2;	// how many times bullets will be launched after gun gets heated up
	public float delayInEachBulletFire = 2.0f;	//how speed a bullet to be fired
	private Timer warningTimer;
	private Timer fireStartTimer;
	private Timer launchTimer;
	bool isFiring = false;

	bool isStartedFiring = false;
	public AudioClip fireSound;
	public bool isDestroyed = false;
	public bool isWayPointActive = false;

	public GameObject muzzleFlash;
	private GorrilaCollisionScript playerScript;

    public Transform PlayerHealthBarObject;
	// Use this for initialization
	void Start () {

		// Each timer is its own clone, so the three run independently.
		fireStartTimer = CreateTimer (fireStartTime);
		warningTimer = CreateTimer (warningTime);
		launchTimer = CreateTimer (delayInEachBulletFire);

        //check if the animal has  waypoint animation
        isWayPointActive = this.gameObject.GetComponentInParent<Way_Points>().enabled;

		playerScript = lookAtTarget.GetComponent<GorrilaCollisionScript> ();


	}

	//starts the play animation and if WayPoint is active then we disable that script temporarily
	public void StartFiring()
	{
		Debug.Log ("StartFiring() ");
		
		fireStartTimer.StartTimer ();
		
		// Path movement is paused while aiming. StopFiring turns it back on only if it was enabled
		// at Start.
		this.gameObject.GetComponentInParent<Way_Points> ().enabled = false;
		
		animation.Play ("FireReady_standing");
	}

	//stop the animation and if WayPoint is active then we reenable that script 
	public void StopFiring()
	{
		StopTimers ();
		
		animation.Play ("Pointing_standing");
		
		if(isWayPointActive)
			this.gameObject.GetComponentInParent<Way_Points> ().enabled = true;
		
		isLookAtTarget = false;
	}

	public void StopTimers()
	{
		fireStartTimer.Stop ();
		launchTimer.Stop ();
		warningTimer.Stop ();
	}

	//checks if the player is in front of the gun
	private bool DetectPlayerDirection()
	{
		//forward vector direction of the gun
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		// vector pointing to player from myposition 
		Vector3 toPlayer = playerScript.transform.position - transform.position;

        //if dot product is gretaer than 0 then object is in front of gun in forward direction
		if (Vector3.Dot (forward, toPlayer) < 0)
			return false;

		return true;
	}

	// Update is called once per frame
	void Update () {
		// Timers measure level time, so time spent returning here still counts toward them.
		if (GameConstants.isGameOver || GameConstants.isGamePaused || isDestroyed)
			return;

		//check if some one is near by
		if (!isFiring && Vector3.Distance(transform.position, lookAtTarget.position) < 10 && DetectPlayerDirection() ) { 
			// isFiring stops this from restarting every frame. Starting needs distance under 10
			// and the player ahead, but stopping needs only distance 10 or more.
			StartFiring();
			isFiring = true;
		}

        //check if player is far away from the gun and the gun is firing then stop the firing animation
		if (Vector3.Distance(transform.position, lookAtTarget.position) >= 10 && isFiring ) { 
			Debug.Log ("Stopped Firing ");
			StopFiring();
			isFiring = false;
		}

        //fireStartTimer is started when someone is detected ahead of the gun 
		if(fireStartTimer.Toggle ()){
			fireStartTimer.Stop();
			warningTimer.StartTimer();
			isLookAtTarget = true;
		}

        //warning timer starts and the launch timer is started once the timer is over
		if(warningTimer.Toggle()){
			warningTimer.Stop();
			launchTimer.StartTimer();
		}

		// Turns only around the vertical axis: the target's height is replaced by ours. Slerp at
		// 4x deltaTime turns gradually.
		if (isLookAtTarget) {
			Vector3 relativePos = new Vector3(lookAtTarget.transform.position.x, transform.position.y, lookAtTarget.transform.position.z);
			Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 4.0f);
			
			rotation = Quaternion.LookRotation(lookAtTarget.transform.parent.position - transform.position);
		}

        //toggle is true when one bullet is fired
		if(launchTimer.Toggle () && launchTimer.GetToggleCount() >= bulletsFirePerMagazine)
		{
			launchTimer.Stop();

            //create a random number for how many bullets are fired at one time
			bulletsFirePerMagazine = Random.Range (8,15);

			//create a random time to reload for next set of firing
			fireStartTimer.SetTimeDuration (Random.Range( 1, 3 ));
			fireStartTimer.StartTimer();
		}

    }
	/// <summary>
	/// Clones the object tagged "Timer" and untags the clone, so later FindGameObjectWithTag calls
	/// still return the original.
	/// </summary>
	private Timer CreateTimer(float delay_) {
		GameObject timerPrefab = GameObject.FindGameObjectWithTag("Timer");
		GameObject tgo = (GameObject) Instantiate (timerPrefab, Vector3.zero, Quaternion.identity);
		Timer t =  (Timer)tgo.GetComponent("Timer");
		t.tag = "Untagged";
		t.SetTimeDuration (delay_);
		return t;
	}
}
