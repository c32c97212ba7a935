/*
 * While G is held, extends a claw and hood and casts a short ray backward on layer 9. Enemies the
 * ray touches take damage, and tagged pickups reload matching entries in weapons before being
 * untagged, reshaded and destroyed. Releasing G starts a retraction that runs for a fixed number
 * of frames.
 */
using UnityEngine;

[System.Serializable]
public class Extractor : MonoBehaviour {
	public GameObject claw;
	public GameObject hood;
	public Vector3 startLocation;
	public float retract;
	public GenericProjectileWeapon[] weapons;
	
	public AudioSource extendSound;
	public AudioSource retractSound;
	public GameObject huskExplosion;
	public Shader myShader;
	
	// Use this for initialization
	void Start () {
		// Rest position for the claw; the hood is also moved relative to this same point.
		startLocation = claw.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.G) && extendSound) extendSound.Play ();
		
		// showing claw
		if(Input.GetKey(KeyCode.G)) {
			
			// A factor of 0.7 per frame closes 70% of the remaining gap each frame, so extension
			// is almost immediate.
			claw.transform.localPosition = Vector3.Lerp(claw.transform.localPosition, startLocation + new Vector3(0, 0, -2), 0.7f);
			hood.transform.localPosition = Vector3.Lerp(hood.transform.localPosition, startLocation + new Vector3(0, 0, -.5f), 0.7f);
	        RaycastHit hit;
	        // Only bit 9 is set, so the ray hits nothing outside layer 9.
	        int layerMask = 1 << 9;
	        Vector3 direction = transform.TransformDirection(Vector3.forward);
	        
	        Debug.DrawRay(transform.position, -3 * direction, Color.white);
	        // Casts along -forward for 3 units, matching the drawn debug ray.
	        if (Physics.Raycast(transform.position, -direction, out hit, 3, layerMask))
	        {
        		if(hit.transform.root.gameObject.tag == "Enemy")
        			hit.transform.gameObject.SendMessage("ApplyDamage", 100, SendMessageOptions.DontRequireReceiver);
        		else if (hit.transform.root.gameObject.tag == "Powerup" ) {
        			Powerup myP = (Powerup)hit.transform.root.gameObject.GetComponent(typeof(Powerup));
        			// Every weapon whose type matches is reloaded, not just the first.
        			for(int i = 0; i < weapons.Length; i++){
        				if(weapons[i].weaponType == myP.weapon) {
	        				weapons[i].reloadWeapon(myP.amount); 
	        				// Untagging keeps the object from matching again on later frames while
	        				// G is still held during the 0.2 s before it is destroyed.
	        				hit.transform.root.gameObject.tag = "Untagged";
	        				hit.transform.root.gameObject.renderer.material.shader = myShader;
							Destroy(hit.transform.root.gameObject, 0.2f);
        				}
        			}
				}
				else if (hit.transform.root.gameObject.tag == "Husk" ) {
        			for(int i = 0; i < weapons.Length; i++){
        				if(weapons[i].weaponType == "Missile") {
	        				weapons[i].reloadWeapon(4); 
	        				hit.transform.root.gameObject.tag = "Untagged";
	        				hit.transform.root.gameObject.renderer.material.shader = myShader;
							Destroy(hit.transform.root.gameObject, 0.2f);
        				}
        			}
				}
				else if (hit.transform.root.gameObject.tag == "AirTank" ) {
        			for(int i = 0; i < weapons.Length; i++){
        				if(weapons[i].weaponType == "Repeater") {
	        				weapons[i].reloadWeapon(400); 
	        				hit.transform.root.gameObject.tag = "Untagged";
	        				hit.transform.root.gameObject.renderer.material.shader = myShader;
							Destroy(hit.transform.root.gameObject, 0.2f);
        				}
        			}
				}
	        }
		}
		//retract
		else if (retract > 0) {
			// Runs for 30 frames after release, closing 10% of the remaining gap each frame.
			claw.transform.localPosition = Vector3.Lerp(claw.transform.localPosition, startLocation, 0.1f);
			hood.transform.localPosition = Vector3.Lerp(hood.transform.localPosition, startLocation, 0.1f);
			retract -= 1;
		}
		
		if(Input.GetKeyUp(KeyCode.G)) {
			// This is set after the else-if above, so retraction begins on the following frame.
			retract = 30;
			if(retractSound) retractSound.Play();
		}
		
	}
}
