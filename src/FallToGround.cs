/*
 * Lowers the object from its starting height to the ground below it over numberOfSteps frames
 * while spinning it. On landing it spawns an ash cloud, either once or every frame, and can play a
 * sound. When destroy is set, it damages nearby tagged objects after one second and removes itself
 * after three.
 */
using UnityEngine;

[System.Serializable]
public class FallToGround : MonoBehaviour {
	public float numberOfSteps = 60;
	public float counter;

	public float initialHeightOfGround;
	public float initialHeightOfObject;
	public bool destroy;
	public GameObject showAshCloud;
	public bool showJustOneAshCloud;
	public bool isSpent;
	public float impactPower;
	public float impactDistance;
	public string enemyTag ="Enemy";
	public bool playsSound;

	public LayerMask mylayerMask;

	// Use this for initialization
	void Start () {
		// Ground height comes from a downward ray against mylayerMask; with no hit it is 0.
		initialHeightOfGround = heightOfGround();
		initialHeightOfObject = this.transform.position.y;
	}
	
	void flog() {
		//find all enemies and crush them.
		GameObject[] enemyGos = GameObject.FindGameObjectsWithTag (enemyTag);
		
		if(enemyGos.Length !=0) {
			for(int i= 0; i < enemyGos.Length; i++) {
				GameObject go = enemyGos[i];
				Vector3 target = go.transform.position;
				float dist = Vector3.Distance(target, this.transform.position);
				// Only objects strictly closer than impactDistance take damage.
				if(impactDistance <= dist) continue;
				
				go.SendMessage("ApplyDamage", impactPower, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
		// isSpent makes the single-cloud path run once; clearing destroy keeps the destroy step
		// from repeating.
		if(counter > numberOfSteps) {
			if(showJustOneAshCloud) {
				if(isSpent) return;
				isSpent=true;
				if(showAshCloud) Instantiate(showAshCloud, this.transform.position,this.transform.rotation);
				
				if(playsSound) {
					// When playsSound is set, this object needs an AudioSource.
					AudioSource source = (AudioSource)this.transform.GetComponent(typeof(AudioSource)); 
					source.Play();
				}				
			}
			
			else if(showAshCloud) Instantiate(showAshCloud, this.transform.position,this.transform.rotation);
			
			if(destroy== true) {
				if(impactPower > 0 && impactDistance > 0)
					Invoke ("flog", 1.0f);
				
				
				Destroy(this.gameObject, 3.0f);
				destroy = false;
			}
		}
		else {
			// Turns the object one degree about the Y axis per frame while it falls.
			this.transform.Rotate(Vector3.up);
			// Linear interpolation: an object at height 10 above ground at 2, with 60 steps, is at
			// 10 − 8 × 0.5 = 6 when counter is 30.
			float current = initialHeightOfObject - ((initialHeightOfObject - initialHeightOfGround) * (counter / numberOfSteps));
			Vector3 pos = this.transform.position;
			
			pos.y = current;
			this.transform.position = pos;
			
			counter ++;
		}
	}
	
	public float heightOfGround() {
	
		RaycastHit hit;
		float initialHeight = 0.0f;
		
		if(Physics.Raycast(this.transform.position, -Vector3.up, out hit, float.PositiveInfinity, mylayerMask))
        	initialHeight = hit.point.y;
        	
        return initialHeight;
	}
}
