//So I realize this is named terribly, since it doesn't actually do anything with the sliding tube of metal. In this game it does, however, launch projectiles!

using UnityEngine;

public class WeaponLauncher : MonoBehaviour {
	public GameObject projectile;
	public ParticleEmitter muzzleFlash;
	public GameObject flashLight;
	public ParticleEmitter smokeFlash;
	public string enemyTag = "";
	public float rangeOfError = 1.5f;

	public void Start () {
		// An empty tag picks the side from the root: an Enemy root aims at Player, any other root
		// aims at Enemy. transform.parent must exist here.
		if (enemyTag == ""){
			if (transform.parent.root.tag == "Enemy"){
				enemyTag = "Player";
			}else{
				enemyTag = "Enemy";
			}
		}
	}
 	
	public void Fire () {
		if (projectile) {
			GameObject newProjectile;
			newProjectile = (GameObject)Instantiate(projectile, transform.position, transform.rotation);
			// Each axis is tilted by up to rangeOfError degrees, which scatters the shots.
			newProjectile.transform.Rotate(Random.Range(-rangeOfError, rangeOfError),Random.Range(-rangeOfError, rangeOfError),Random.Range(-rangeOfError, rangeOfError));
			if (muzzleFlash) {
				muzzleFlash.emit = true;
			}
			if (smokeFlash) {
				smokeFlash.emit = true;
			}
			if (flashLight) {
				flashLight.SetActive(true);
			}

			// SendMessage runs at once, so the projectile's first Update already splashes with
			// this tag.
			newProjectile.SendMessage("setPreyName", enemyTag, SendMessageOptions.DontRequireReceiver);
			
		}
	}


	 
}
