using UnityEngine;

public class TripodCam: MonoBehaviour{
	public GameObject target;
	public GameObject hunted; //a player to be set in the inspector
	public float smooth; // damping for player animations
	public bool watchBackwards = false;
	public bool resetWhenEmpty;
	public string enemyTag = "Player";
	public float radarDistance = 100;
	public float distanceToTarget; // waiting till notable enemy is within this distance.
	public Camera myCamera;

	//zooming and zooming out on fov
	public float transitionFOV = 60;
	public float minFOV = 30;
	public float maxFOV = 120;
	public bool zoomOut = true; // boolean to flag if we need to zoom out or in next.
	public float zoomAmount = 0.5f;
	public bool XRayVision = false;
	public bool canZoomIn = false;
	public bool shifty = false;
	public float lastTimeIChecked = 0;

	//auto look around
	public bool floating;
	public Vector3 errorOffset;

	//settings to change whether you're on an enemy so camera doesn't go all screwy
	public void setFloatingCamera(bool floatNow){
		// Re-entering while already floating skips InvokeRepeating, so the jitter timer never runs
		// twice.
		if (floatNow){ 
			if (floating){
				//ignore this, already on the camera
			}else{
				// restart cycling through locations to look at
				floating = true;
				InvokeRepeating("updateWhereToLook", 0, 0.5f);
			}
		}
		else{
			print("... and now we've stopped looking around.");
			// With no arguments, CancelInvoke stops every pending Invoke on this component, not
			// just updateWhereToLook.
			CancelInvoke();
		}
		floating = floatNow;
	}

	//makes sure when a player is stolen by enemy that we're not looking for players.
	public void resetTags(){
		// Copies the root's tag; only "Enemy" and "Player" flip enemyTag, and any other tag leaves
		// it unchanged.
		this.transform.tag = this.transform.root.tag;
		if (this.transform.tag == "Enemy"){
			enemyTag = "Player";
		}
		else if (this.transform.tag == "Player"){
			enemyTag = "Enemy";
		}
	}

	// Sets the object to follow. This is the method you will use most frequently.
	public void setTarget(GameObject newTarget)
	{
		target = newTarget;
	}

	// This is the function responsible for looking around semi-randomly.
	public void updateWhereToLook(){
		// Jitter of up to 0.2 on each axis is added to the look offset while floating.
		errorOffset = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
	}

	/// <summary>
	/// Each call moves one step. With the defaults, 60 to 120 takes 120 steps of 0.5, and 120 to 30
	/// takes 180 more; then the repeating call is cancelled and zoomOut is rearmed.
	/// </summary>
	public void updateTransitionFOV() {
		//I want him to zoom over a few seconds
        if (zoomOut) {
        	if (transitionFOV < maxFOV){ 
        		transitionFOV += zoomAmount; 
        	}else {
        		transitionFOV = maxFOV;
        		zoomOut = false;
        	}
        }else{
        	if (transitionFOV > minFOV){ 
        		transitionFOV -= zoomAmount; 
        	}else {
        		transitionFOV = minFOV;
        		CancelInvoke();
        		zoomOut = true;
        	}
        }
        if (myCamera){
	        	myCamera.fieldOfView = transitionFOV;
	        }
	}


	public void Update () {
		//Eyes in the sky! Like watching an ant farm, or tasteless cheap american budget TV. Or just watching small objects in a lab, like the flu virus. Either way.
	    if (!target) {
	        // An inspector-assigned hunted always wins over the tag search.
	        if  (this.hunted) {
	            target = this.hunted;
	        } else {
	        	// find all with enemytag, if none, just resetWhenEmpty.
	        	GameObject[] candidates = GameObject.FindGameObjectsWithTag(enemyTag);
	        	if(candidates.Length != 0){
	        		GameObject closestPrey = null;
					// The search starts at radarDistance, so only objects closer than that count,
					// and each accepted hit shrinks the limit, leaving the nearest visible one.
					distanceToTarget = this.radarDistance;
	        		for(int i = 0; i < candidates.Length; i++){
						float realdistance = Vector3.Distance(candidates[i].transform.position, this.transform.position);

						if (realdistance < this.distanceToTarget) {
							RaycastHit hit;
						    // The first collider on the line must itself carry enemyTag, otherwise
						    // the view is treated as blocked.
						    if (Physics.Linecast(transform.position, candidates[i].transform.position, out hit) && hit.collider.tag == enemyTag) {
						    	distanceToTarget = realdistance;
						    	closestPrey = candidates[i];
						    }
	        			}
	        		}
	        		// Stays null when nothing in range is visible, so the search runs again next
	        		// frame.
	        		target = closestPrey;
	        	}
	        }
	    }  
	    
	    // Stays zero when the target is beyond radarDistance, so the camera only turns if floating
	    // jitter is added.
	    Vector3 offset = Vector3.zero;
	    
	    if (target) {
	    	// so long as player is in layer and can be looked at
	    	if (!XRayVision && target.tag != enemyTag){
	 				target = null;          
	        	}
	        else{

	        	if (radarDistance > Vector3.Distance(target.transform.position, this.transform.position)) {
	            offset =  target.transform.position - transform.position;
	            if (watchBackwards == true) {
	                offset = transform.position - target.transform.position;
	            }
	        	}
	        	
	        	if (floating){
	        		offset = new Vector3((offset.x + errorOffset.x),(offset.y + errorOffset.y),(offset.z + errorOffset.z));
	        	}
	            // LookRotation needs a non-zero direction.
	            if (offset.magnitude != 0){
	                Quaternion rotation = Quaternion.LookRotation(offset);
	                // The easing step scales with frame time; a smooth of 0 never turns the
	                // camera.
	                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * smooth);
	            }
	            
	            // I just like it better when the camera follows them for a while after they go, instead of staring for a couple seconds and then resetting.
	            lastTimeIChecked = Time.deltaTime + 1.5f;
	        }
	    }else if (resetWhenEmpty){

	    	if (XRayVision){
              	// Ignores enemyTag and range and grabs any Player-tagged object.
              	target = GameObject.FindWithTag("Player");
            }

	    	// A zero-degree rotation is identity, so this eases back to the parent's facing.
	    	Quaternion direction = Quaternion.AngleAxis(0, Vector3.up);
	          transform.localRotation = Quaternion.Slerp(transform.localRotation, direction, Time.deltaTime * smooth);
	    }
	}
}
