/*
 * Moves a projectile straight along its forward axis each frame after waiting delayLaunch frames,
 * and destroys it after lifeTime seconds. With canHunt set, it turns toward prey for lookCount
 * frames; with no prey, it searches for a target. Each frame a forward ray as long as that frame's
 * travel detects impact. A hit object whose root has friendlyTag is ignored. Any other hit spawns
 * itBurns, sends hitLocation and ApplyDamage, applies splash damage and destroys the missile.
 * setPreyName sets which side is prey and which is friendly.
 */
using UnityEngine;

[System.Serializable]
public class missile : MonoBehaviour
{
	public GameObject prey;
	public bool lookedOnce;
	public float lifeTime = 30;
	public float burnLife = 10;
	public GameObject itBurns;
	public GameObject itMelted;
	public float speed = 2;
	public float delayLaunch;
	public bool canHunt;

	public float attackForce = 5;

	public int lookCount = 4;
	public bool pleaseDetach = true;

	public float radarDistance = 200;
	public string enemyTag = "Player";
	public string friendlyTag = "Enemy";

	public int Pops = 12;

	public Transform missileBody;

	public float splashRadius;
	public LayerMask slayerMask;

	public void Update () {
		
		if (delayLaunch > 0){
			// delayLaunch counts frames, not seconds.
			delayLaunch -= 1;
			
		} else {
			if(Time.timeScale == 0) return;
			
			
			if(canHunt){
				if(prey != null){
					// Steering lasts only lookCount frames; after that the missile flies straight
					// on its last heading.
					if(lookCount > 0){
						if(prey){
							Quaternion targetRotation = Quaternion.LookRotation(prey.transform.position - transform.position);
							transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime*10);
						}
						lookCount-= 1;
					}
				}else{
					GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
					
					if(enemies.Length > 0) {
						GameObject closest = null;
						float distance = radarDistance;
						for(int i =0; i < enemies.Length; i++) {
							Vector3 enemyPosition = enemies[i].transform.position;
						
							float curDistance = Vector3.Distance(enemyPosition, transform.position);
				
							Vector3 localPos = transform.InverseTransformPoint(enemyPosition);
							// A candidate must be nearer than the best so far, in front of the
							// missile, and less than 45 degrees off its heading.
							if(!(curDistance >= distance)) {
								if(!(localPos.z <= 0)){
									if (!(angleToTarget(enemies[i].transform) >= 45)){
										distance = curDistance;
										closest = enemies[i];
									}
								}
							}
							prey = closest;
							
						}
					}
				}
				
			}

			bulletShot();
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
			if(missileBody)missileBody.Rotate(Vector3.forward * speed * 5 * Time.deltaTime);
		}
	}

	public float angleToTarget(Transform theObject){
		Quaternion nextMove = Quaternion.LookRotation(theObject.position - transform.position);
		return Quaternion.Angle(transform.rotation, nextMove);
	}


	public void bulletShot(){
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		
		if(Physics.Raycast(transform.position, fwd, out hit, speed*Time.deltaTime, slayerMask)){
			Vector3 hitPos = hit.point;
			// A hit on anything whose root is friendly is ignored, and the missile keeps flying.
			if(hit.transform.root.gameObject.tag == friendlyTag) return;

			if(itBurns) Instantiate(itBurns, hitPos, Quaternion.Euler(270, 0, 0));
			

				hit.transform.gameObject.SendMessage("hitLocation", hitPos, SendMessageOptions.DontRequireReceiver);
				hit.transform.gameObject.SendMessage("ApplyDamage", attackForce, SendMessageOptions.DontRequireReceiver);

				// Detaching children before Destroy lets attached objects outlive the missile.
				if(pleaseDetach)transform.DetachChildren();
				
				splash();

				Destroy(gameObject);		
		}
	}

	public void splash(){
		// Splash damages colliders within splashRadius tagged enemyTag; a missile hunting Player
		// also damages objects tagged food.
		if (Physics.CheckSphere(transform.position, splashRadius)){
			Collider[] hitColliders = Physics.OverlapSphere(transform.position, splashRadius);
			int i = 0;
			int j = hitColliders.Length;
			for(i=0; i<j;i++) {
				string thetype = hitColliders[i].transform.tag;
				if(thetype == enemyTag){
					hitColliders[i].transform.gameObject.SendMessage("hitLocation", Vector3.zero, SendMessageOptions.DontRequireReceiver);
					hitColliders[i].transform.gameObject.SendMessage("ApplyDamage", attackForce, SendMessageOptions.DontRequireReceiver);
				}
				
				if(enemyTag == "Player"){
				if(thetype == "food"){
					hitColliders[i].transform.gameObject.SendMessage("hitLocation", Vector3.zero, SendMessageOptions.DontRequireReceiver);
					hitColliders[i].transform.gameObject.SendMessage("ApplyDamage", attackForce, SendMessageOptions.DontRequireReceiver);
				}}
			}
		}
	}

	public void canItHunt(bool canIt){
		canHunt = canIt;
	}

	public void Start () {
		Destroy (gameObject, lifeTime);
	}

	public void setPreyName(string preyName){
		enemyTag = preyName;
		// Hunting Enemy also sets Pops to 8; any other prey leaves Pops unchanged.
		if(enemyTag == "Enemy"){
			friendlyTag = "Player";
			Pops = 8;
		}
		else friendlyTag = "Enemy";
	}
	public void setPops(int pops){
		Pops = pops;
	}

	public void setPrey(GameObject freshMeat){
		prey = freshMeat;
		canHunt = true;
	}	

	public void setAttackForce(float att){
		attackForce = att;
	}
}
