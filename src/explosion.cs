/*
 * Deals splash damage once to every collider within splashRadius whose tag matches enemyTag,
 * sending each one a hit location and attackForce as damage. The setters change targeting and
 * strength, but only enemyTag and attackForce affect the splash.
 */
using UnityEngine;

public class explosion : MonoBehaviour {
	public GameObject prey;
	public bool lookedOnce = false;
	public float lifeTime = 30.0f;
	public float burnLife = 10.0f;
	public GameObject itBurns;
	public GameObject itMelted;
	public float speed = 2;
	public float delayLaunch;
	public bool canHunt;
	public float attackForce = 5.0f;
	public bool pleaseDetach = true;
	public float radarDistance = 200;
	public string enemyTag = "Player";
	public string friendlyTag = "Enemy";
	public int Pops = 12;
	public Transform missileBody;
	public float splashRadius;
	private bool spent = false;

	public void Update () {

		// Update runs every frame, and this flag limits the damage to that first frame.
		if (!spent) {
			splash();
			spent = true;
		}
        
	}

	public void splash() {
		// CheckSphere skips the overlap query when nothing is in range.
		if (Physics.CheckSphere(transform.position, splashRadius)) {
		    Collider[] colliders = Physics.OverlapSphere(transform.position, splashRadius);
		    int i = 0;
		    int count = colliders.Length;
		    
		    for (i = 0; i < count; i++) {
		        string thisTag = colliders[i].transform.tag;
		        
		        // Colliders with any other tag, friendlyTag included, are passed over.
		        if (thisTag == enemyTag) {
		          
		        	// Targets without these handlers are skipped without an error.
		        	colliders[i].transform.gameObject.SendMessage("hitLocation", Vector3.zero, SendMessageOptions.DontRequireReceiver);
		          	colliders[i].transform.gameObject.SendMessage("ApplyDamage", attackForce, SendMessageOptions.DontRequireReceiver);
		          
		        }
		      
		      
		    }
		  }
    }

	// set the tag of what we're chasing
	public void setPreyName(string preyName){
		enemyTag = preyName;

		// Only the Enemy tag lowers Pops, to 8. Any other prey name sets friendlyTag to Enemy and
		// leaves Pops unchanged.
		if (enemyTag == "Enemy"){
			friendlyTag = "Player";
			
			//hack
			Pops = 8;

		}else
			friendlyTag = "Enemy";
	}

	// Set pops for launch
	public void setPops(int pops){
		Pops = pops;

	}

	public void setPrey(GameObject freshMeat){
		prey = freshMeat;
		canHunt = true;

	}

	public void setAttackForce (float att){
		attackForce = att;
	}


	

}
