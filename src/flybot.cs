/*
 * Drives a flying unit that, whenever it has no target, picks one: it takes entries from
 * targetList in order, or else the nearest object tagged enemyTag within radarDistance, or else
 * goHomeToHere. Update then fires the gun when the target is close and roughly ahead. It bobs
 * between minHeight and maxHeight above the ground, or matches the target's height, and eases
 * toward a randomized level heading that is refreshed every courseCorrectSecs. Within stopDistance
 * it either pauses and spawns a projectile halfway to the target, or sends Activate to the target
 * and clears it so that the next Update chooses again. While freezeUntilVisible is set, a line
 * check once per second freezes or unfreezes the unit.
 */
using UnityEngine;

[System.Serializable]
public class flybot : MonoBehaviour
{
	public GameObject target;
	public GameObject hunted;
	public GameObject[] targetList;
	/// <summary>
	/// Index into targetList. targetClosestEnemy moves it past entries whose tag no longer equals
	/// enemyTag, and setCurrentTargetInList only ever moves it forward.
	/// </summary>
	public int currentTargetInList = 0;
	public bool freezeUntilVisible = true;
	public float smooth;
	public bool watchBackwards;

	public bool resetWhenEmpty;

	public string enemyTag = "Player";

	public float minHeight = 4;
	public float maxHeight = 10;
	public float originalMaxHeight = 10;
	public bool goingDown = true;

	public float forwardSpeed = 20;
	public float verticalSpeed = 5;
	public float courseCorrectSecs = 3;
	public float courseCorrectionError = 3;
	public float radarDistance = 100;
	/// <summary>
	/// Time.time after which Update picks a new randomized heading; nextRotation holds that heading
	/// between picks.
	/// </summary>
	public float nextCourseCorrectionAt;
	public Quaternion nextRotation;
	public float bodyWidth = 10;
	/// <summary>
	/// Zero means keep flying forward, with obstacle avoidance when there is no passAlongTarget;
	/// above zero, the unit halts at this horizontal distance from the target.
	/// </summary>
	public float stopDistance;
	public GameObject goHomeToHere;
	public float stopUntil;

	public float waitTime = 2;
	public float minDistanceToTailgate = 4;
	public bool bobs = true;
	public TripodCam passAlongTarget;
	public GameObject lastTarget;

	public GameObject projectile;

	public GameObject activationStreamPrefab;
	public GameObject streamo;
	public LineRenderer currentStream;
	public AudioSource fireSound;
	public AudioSource hissSound;
	/// <summary>
	/// Cleared when a new target replaces lastTarget and set again once the hiss has played for a
	/// large turn, so each new target gets at most one hiss.
	/// </summary>
	public bool soundEffectSpent = true;
	public GameObject lastGameObjectForLaser;

	public AudioSource tSound1;
	public AudioSource tSound2;
	public AudioSource tSound3;
	public AudioSource tSound4;
	public AudioSource tSound5;
	public AudioSource tSound6;

	public bool frozen = false;
	public float autoFireDistance;
	public GenericProjectileWeapon gun;
	public LayerMask layerMask;
	public int RotateOrGoForward;

	public void Start () {
		fireSound = transform.GetComponent("AudioSource") as AudioSource;
		if (freezeUntilVisible){
			frozen = true;
			// Calls unfreeze at once and then every second, so frozen keeps following the latest
			// line-of-sight result.
			InvokeRepeating("unfreeze", 0, 1);
		}
	}

	public void unfreeze(){
		if(target && freezeUntilVisible){
			RaycastHit hit;
			Debug.DrawLine(transform.position + new Vector3(0,1,3), target.transform.position, Color.white);
			// The line starts 1 up and 3 along world Z from the unit, whatever its facing. If the
			// line hits nothing, frozen keeps its previous value; a hit on anything tagged
			// differently from the target, such as a wall, freezes the unit.
			if (Physics.Linecast (transform.position + new Vector3(0,1,3), target.transform.position, out hit)){
				if(hit.transform.gameObject.tag != target.gameObject.tag) frozen = true;
				else frozen = false;
			}
		}
	}

	public void Update () {
		if(!target) {
			targetClosestEnemy();
			
			// Each newly chosen target is handed to passAlongTarget once; lastTarget remembers the
			// last one handed over, so repeats are skipped.
			if(passAlongTarget){
				if(lastTarget){
					if(target != lastTarget){
						soundEffectSpent = false;
						lastTarget = target;
						if(target) passAlongTarget.setTarget(target);
					}
				} else {
					if(target) {
						lastTarget = target;
						passAlongTarget.setTarget(target);
					}
				}
			}
			
		}
		// A frozen unit still chooses targets but does not fire, move or turn.
		if(frozen) return;
		
		// Fires only within autoFireDistance and with the target less than 20 degrees off the
		// unit's forward; the gun is aimed at the target before firing.
		if(target && autoFireDistance > Vector3.Distance(transform.position, target.transform.position)){
				float angle = Vector3.Angle(target.transform.position - transform.position, transform.forward);
				if(!(angle >=  20)){
					if(gun){
						gun.transform.LookAt(target.transform.position);
						gun.Fire();
					}
				}
		}
		

		RaycastHit hit;
		
		// The ground is found by a downward ray against layerMask. The unit sinks at twice
		// verticalSpeed until it is minHeight above the hit point and is snapped there, then it
		// rises to maxHeight and snaps again. If the ray hits nothing, the height is left alone.
		if(bobs){
			if(Physics.Raycast(transform.position, -Vector3.up, out hit, Mathf.Infinity, layerMask))
				if(goingDown){
					if(transform.position.y < hit.point.y + minHeight)
					{	
						Vector3 lowered = transform.position;
						lowered.y = hit.point.y + minHeight;
						transform.position = lowered;
						goingDown = false;
					}
					else transform.Translate(Vector3.up * -verticalSpeed*2 * Time.deltaTime);
				} else {
					if(transform.position.y > hit.point.y + maxHeight)
					{
						Vector3 raised = transform.position;
						raised.y = hit.point.y + maxHeight;
						transform.position = raised;
						goingDown = true;
					}
					else transform.Translate(Vector3.up * verticalSpeed*2 * Time.deltaTime);
				}
		} else if (target){
			// Without bobbing, the unit climbs or sinks toward the target's height and stops once
			// within 0.1 units, so it does not jitter about the exact value.
			float dither = target.transform.position.y - transform.position.y;
			if(Mathf.Abs(dither) > 0.1f){
				transform.Translate(Vector3.up * verticalSpeed * Mathf.Sign(dither) * Time.deltaTime);
			}
		}
		
		if(target){
			// During a pause set by the stop branch below, turning and forward motion stop, though
			// bobbing above still runs.
			if(Time.time < stopUntil) return;
			// Beyond radarDistance the target is kept, but the unit neither turns nor moves toward
			// it.
			if(radarDistance > Vector3.Distance(target.transform.position, transform.position)){
				Vector3 targetDir = target.transform.position - transform.position;
				// watchBackwards aims the heading away from the target, so the unit faces away
				// from it and flies away from it.
				if(watchBackwards) targetDir = transform.position - target.transform.position;
				if(targetDir != Vector3.zero){
					Quaternion rotation = Quaternion.LookRotation(targetDir);
					
					if(!(Mathf.Abs(Quaternion.Angle(rotation, transform.rotation)) <= 20)){ 
						
						if(!soundEffectSpent){
							if(hissSound){
								hissSound.pitch = 1.4f;
								hissSound.Play();
							}
							soundEffectSpent = true;
						}
					
					}
					if(nextCourseCorrectionAt < Time.time){
						nextCourseCorrectionAt = Time.time + courseCorrectSecs;
						// Each refresh adds up to courseCorrectionError degrees of random error on
						// every axis, then zeroes pitch and roll so the unit never tilts. Example:
						// with an error of 3 and a target due east (yaw 90), the new heading is
						// roughly yaw 87 to 93, level.
						nextRotation = rotation * (Quaternion.Euler(new Vector3(Random.Range(-courseCorrectionError, courseCorrectionError), Random.Range(-courseCorrectionError, courseCorrectionError), Random.Range(-courseCorrectionError, courseCorrectionError))));
						Vector3 flatX = nextRotation.eulerAngles;
						flatX.x = 0;
						nextRotation.eulerAngles = flatX;
						Vector3 flatZ = nextRotation.eulerAngles;
						flatZ.z = 0;
						nextRotation.eulerAngles = flatZ;
						transform.rotation = Quaternion.Slerp(transform.rotation, nextRotation, Time.deltaTime*smooth); 
						// On a refresh frame the unit only turns; forward motion resumes on the
						// next frame.
						return;
					}
				}
				// Between refreshes the unit keeps easing toward the stored heading, covering a
				// Time.deltaTime*smooth fraction of the remaining angle each frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, nextRotation, Time.deltaTime*smooth);
				
				if(stopDistance == 0) {
					if(!passAlongTarget){
						Debug.DrawRay(transform.position, transform.forward * Mathf.Max(10, forwardSpeed), Color.white);
						// The ray reaches forwardSpeed ahead, but at least 10 units. On a hit the
						// unit yaws at 15 degrees per second instead of advancing.
						if(Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Max(10, forwardSpeed), layerMask)){
							transform.Rotate(Vector3.up * 15 * Time.deltaTime);
							Debug.DrawLine(transform.position, hit.point, Color.red);
						} else transform.Translate(Vector3.forward * forwardSpeed * Time.deltaTime);
					} else transform.Translate(Vector3.forward * forwardSpeed * Time.deltaTime);
				} 
				else{
					Vector3 newTarget = target.transform.position;
					// Distance is measured at the unit's own height, so a difference in height
					// does not count toward stopDistance.
					newTarget.y = transform.position.y;
					if(stopDistance < Vector3.Distance(newTarget, transform.position)) 
						transform.Translate(Vector3.forward * forwardSpeed * Time.deltaTime);
					else if(gameObject.tag == "Enemy"){
						if(stopUntil < Time.time){
							stopUntil = Time.time + Random.Range(waitTime, 3*waitTime);
							
							if(projectile){
								Vector3 spawnExplosion = ((target.transform.position-transform.position)*.5f) + transform.position;
								Instantiate(projectile, spawnExplosion, Quaternion.identity);
							}
						}
							
					} else {
						// Any other unit triggers the target and then drops it; the next Update
						// selects a new target, and the waitTime pause then holds the unit still.
						laserActivate();
						target.transform.SendMessage("Activate", 1, SendMessageOptions.DontRequireReceiver);
						target = null;
						stopUntil = Time.time + waitTime;
					}
				}
			}
		} else {
			// With no target and resetWhenEmpty set, a bobbing unit eases back to the identity
			// rotation.
			if(resetWhenEmpty){
				if(bobs){
					Quaternion rot = Quaternion.AngleAxis(0, Vector3.up);
					transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime*smooth);
				}
			}
		}
	}

	public void resetTags(){
		// Takes the root's tag and hunts the opposite side; a tag other than Enemy or Player
		// leaves enemyTag unchanged.
		transform.tag = transform.root.tag;
		if(transform.tag == "Enemy")enemyTag = "Player";
		else if (transform.tag == "Player")enemyTag = "Enemy";
	}

	public void destroyLaser(){
		if(currentStream){
			// Collapsing both ends of the line to the origin hides the beam before the stream
			// object is destroyed.
			currentStream.SetPosition(0, Vector3.zero);
			currentStream.SetPosition(1, Vector3.zero);
		}
		if(streamo)DestroyObject(streamo);
		
	}

	public void setCurrentTargetInList(int skipAheadNumber) {
		// An index at or past the end is only logged. Otherwise all six tSound sources stop. Only
		// an index ahead of the current one messages every earlier entry, activates its own entry,
		// moves the unit 90% of the way there and turns it to face that entry.
		if(skipAheadNumber >= targetList.Length){
			print("skip ahead is too long. It's set to " + skipAheadNumber + " while the total size is " + targetList.Length);
		} else {
			tSound1.Stop();
			tSound2.Stop();
			tSound3.Stop();
			tSound4.Stop();
			tSound5.Stop();
			tSound6.Stop();
			
			if(currentTargetInList < skipAheadNumber){
				for(int i=0; i < skipAheadNumber; i++){
					targetList[i].SendMessage("SetTagSilently", "Untagged", SendMessageOptions.DontRequireReceiver);
				}
				currentTargetInList = skipAheadNumber;
				if (targetList[currentTargetInList]){
					targetList[currentTargetInList].SendMessage("Activate", 1, SendMessageOptions.DontRequireReceiver);
					
					transform.position = Vector3.Lerp(transform.position, targetList[currentTargetInList].transform.position, .9f);
					transform.LookAt(targetList[currentTargetInList].transform.position);
					target  = targetList[currentTargetInList];
				}

			}
		}
	}

	public void laserActivate(){
		// Beams are drawn only for targets named Zap, and never twice in a row for the same
		// object.
		if (target.name != "Zap") return;
		if(target == lastGameObjectForLaser)return;
		lastGameObjectForLaser = target;
		// The stream object is created when absent, parented to the unit, drawn from the unit to
		// the target and removed by destroyLaser two seconds later.
		if(streamo == null){
			streamo=Instantiate (activationStreamPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			streamo.transform.parent = transform;
		}
		
		if(streamo != null){
		currentStream=streamo.transform.GetComponent("LineRenderer") as LineRenderer;
		if(fireSound)fireSound.Play();
		
		currentStream.SetPosition(0, transform.position);
		currentStream.SetPosition(1, target.transform.position);
		
		currentStream.SetWidth(.1f, .1f);
		
		Invoke("destroyLaser", 2);
		}
	}

	public void targetClosestEnemy(){
		// List mode takes priority while the index is in range and its entry exists. An entry
		// whose tag differs from enemyTag advances the index by one per call and leaves target
		// unset for that frame; otherwise the entry becomes the target. A missing or out-of-range
		// entry falls through to the tag search.
		if(targetList.Length > 0 && currentTargetInList < targetList.Length && targetList[currentTargetInList]){
			//for the path this has to increment to the correct target
			if(targetList[currentTargetInList].tag != enemyTag){
				currentTargetInList++;
			} else {
				target = targetList[currentTargetInList];
			}
			
			return;
		}
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
		
		
		if(enemies.Length > 0) {
			GameObject closest = null;
			// Starting from radarDistance means only enemies strictly closer than that qualify,
			// and on a tie the earlier enemy is kept. Example: with radarDistance 100 and enemies
			// at 120 and 40, the one at 40 is chosen.
			float distance = radarDistance;

			for(int i =0; i < enemies.Length; i++) {
				Vector3 enemyPosition = enemies[i].transform.position;
			
				float curDistance = Vector3.Distance(enemyPosition, transform.position);

				if(!(curDistance >= distance)) {
					distance = curDistance;
					closest = enemies[i];
				}
			}

			if(closest){
				target = closest;
			}
		}
		//path
		if(!target && goHomeToHere) {
			target = goHomeToHere;
		}
	}

	public float distanceTo(GameObject myTarget){
		return Vector3.Distance(transform.position, myTarget.transform.position);
		
	}
}
