using UnityEngine;

/// <summary>
/// Moves the object toward objectToMoveTowards each frame while follow is set, stepping through
/// path.nodes.
/// </summary>
public class Way_Points : MonoBehaviour {
	
	
	public Transform objectToMoveTowards;
	public PathWay path;

	public float speed = 0;
	public float turnSpeed = 0;
	public int currentNodeIndex = 0;
	private Transform currentNodeTrasform;
	private bool follow = true;
	public bool isCustomStart;
	
	//patrol speed initialisation for walking and running patrol
	private float tempRunSpeed = 2;
	private float tempWalkSpeed = 1.5f;
	void Start(){
		
		tempRunSpeed += speed;
		follow = true;
		Debug.Log ("TrainWayPointFollow starts");
		if (isCustomStart) {
			setCustomStartNode (objectToMoveTowards.gameObject);
		}
		else {
			currentNodeTrasform = path.nodes[currentNodeIndex].transform;
		}
	}
	
	void Update(){
		
		//alari,Bear should always be in Run mode
		if (this.gameObject.name.Equals ("LION") || this.gameObject.name.Equals ("BEAR"))
			this.gameObject.animation.Play ("run"); 

		//hounter should be in walk mode or in run mode when game starts
		if(this.gameObject.name.Equals ("Hunter") || this.gameObject.name.Equals ("HunterMain"))
		{
			// Hunters walk at 1.5 until GameConstants.JailAlarm, then run at tempRunSpeed. Either
			// way this overwrites the inspector speed.
			if(!GameConstants.JailAlarm)
			{
				speed=tempWalkSpeed;
				this.gameObject.animation.Play ("Walking");  
			}
			else
			{
				speed = tempRunSpeed;
				this.gameObject.animation.Play ("Run");
			}
		}
		if (this.gameObject.name.Equals ("Gorilla"))
			this.gameObject.animation.Play ("Run");  


		//these animals should have one animations
		if (this.gameObject.name.Equals ("cheetahh"))
			this.gameObject.animation.Play ("Slow Run");		
		if (this.gameObject.name.Equals ("panther"))
			this.gameObject.animation.Play ("Slow Run");
		if (this.gameObject.name.Equals ("ELEPHANT"))
			this.gameObject.animation.Play ("ambleTuskAttack");
		if (this.gameObject.name.Equals ("Wolf"))
			this.gameObject.animation.Play ("Run");
		if (this.gameObject.name.Equals ("Fox"))
			this.gameObject.animation.Play ("run_fast");

		if(follow)
		{
			
			//fetch the step size, based on the Time since the last update
			float step = Mathf.Clamp01(turnSpeed*Time.deltaTime);
			
			//rotte the object in direction so that it faces towards weaypoint
			Quaternion lookAtRotation = Quaternion.LookRotation(objectToMoveTowards.position-transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation,lookAtRotation,step);
			
			float stepSize = Mathf.Clamp01(speed*Time.deltaTime);
			// Moves along the current facing rather than straight at the node, so the path curves
			// when turnSpeed is low.
			transform.position += transform.forward*stepSize;
			
			Debug.DrawLine(transform.position,objectToMoveTowards.position,Color.cyan);
			checkAndChangeNextNode();
		}

	}   
	
	
	void checkAndChangeNextNode(){
		//if  object distance from current waypoint is <1 then that means he has reached the first W,P
		//ew increment the currentNodeIndex and move to next WP
		if((transform.position-path.nodes[currentNodeIndex].transform.position).magnitude<2){
			currentNodeIndex++;
			//if object reaches the last WP and if path is circular then it goes back to first Wp
			if (path.isCircular && path.nodes.Length==currentNodeIndex)
				currentNodeIndex = 0;
			//else the object stops at the last WP
			else if (path.nodes.Length==currentNodeIndex) {
				currentNodeIndex--;
				follow = false;
			}
			objectToMoveTowards = path.nodes[currentNodeIndex];

		}

		
	}
	
	
	//set the new WayPoint path for object
	public void setNewPath( PathWay path_ ) {

		Debug.Log ("setting New Path for" + this.gameObject.name);
		
		path = path_;
		currentNodeIndex = 0;
		objectToMoveTowards = path.nodes[currentNodeIndex];
		currentNodeTrasform = path.nodes[currentNodeIndex].transform;
		// Leaves follow false, so movement resumes only through setCustomStartNode.
		follow = false;
		
	}
	
	
	//set a new node other than the first one
	
	public void setCustomStartNode(GameObject customStartNode)
	{
		Debug.Log ("setting new path with custom node");
		// Matches nodes by name. With no match, the index and target stay as they were, but
		// following still resumes.
		for (int i=0; i<path.nodes.Length; i++) {
						if (customStartNode.name == path.nodes [i].name) {
								Debug.Log ("---->customNodeIndex:" + i);
								currentNodeIndex = i;
								objectToMoveTowards = path.nodes [i];
								currentNodeTrasform = objectToMoveTowards.transform;
								break;
						}
				}
				follow = true;
		}
}
