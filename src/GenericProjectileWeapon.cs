using UnityEngine;
using System;

/// <summary>
/// Code for generic FP gun weapons with textGUI
/// </summary>
[Serializable]
public class GenericProjectileWeapon : MonoBehaviour
{
	#region Fields
	
	// For internal use
	public GameObject Griffon;//specific for grifflon... there is a main mind
	public GameBrain mind;//for breakdowns of firing,accuracy
	public GameObject target = null;	//For seeking, track stops
	public GameObject hunted = null;	//For seeking, track stops
	public float smooth = 0.0f;			//For seeking, track stops
	public bool resetWhenEmpty = false;
	
	
	public string enemyTag = string.Empty;			//Target
	
	public ParticleSystem muzzleFlash;
	public GameObject flashLight;
	public ParticleEmitter smokeFlash;
	
	public GameObject prefabProjectile;				//Lead prefab keyless
	public GameObject prefabProjectileFire2;		//Second type of keyless lead
	public bool isInSecondaryFireMode = false;		//Fire2 mode if true
	public float rangeOfError = 0;
	public bool setPrey = false;
	public string status;
	
	public GameObject barrel;
	public Vector3 recoilBarrelDelta;
	Vector3 startingBarrelPosition;
	
	// Heading
	public float GuiOffsetH = 20;	
	public float GuiOffsetV = 20;	
	
	public float timeToNextFire = 0;	
	public float timeBetweenShots	= 5;	
	
	public Vector3 makeProjectileHere;		
	public GameObject firesFromHere;
	

	//Weapon specific stats
	public string weaponType = string.Empty;	//Unique identifier, used w/Griffoncomand and weap
	public int projectilesRemaining = 0;		//Minus 1 is nolimit.
	public int fire1or2						= 1;
	public int reloadAmount					= 16;
	
	// Sounds
	public AudioSource fireSound;	
	public AudioSource reloadSound;
	public AudioSource emptySound;
	
	// GUIgages
	public GUIText myGuiText;
	
	public bool fireOnMouse;
	

	#endregion
	
	#region SecondaryMode
	public void setSecondaryFireMode(bool onOrOff)
	{
		isInSecondaryFireMode = onOrOff;
	}
	#endregion
	
	#region Reloading
	public void reloadStandard(object which)
	{
		print("Caught reloadStandard with "+which+" and I am a "+weaponType);
		// Matches only when the message argument equals weaponType by value; any other weapon's
		// reload request is ignored, so one broadcast can reach every gun.
		if(object.Equals(weaponType, which))
			reloadWeapon(reloadAmount);
	}
	#endregion
	
	// Use this for initialization
	public void Start ()
	{
		//Find FireSoundIfExist
		if (!fireSound)
			{
				// Falls back to the first AudioSource on this object, which may be the same source
				// as reloadSound or emptySound.
				fireSound = GetComponent(typeof(AudioSource)) as AudioSource;
			}
		
		//Tell the Grifalon 'mind' that this weapon has updated count and type.
		if(!Griffon)
		{
				// Without an assigned Griffon, the root of the hierarchy is taken as the owner and
				// its GameBrain becomes the mind.
				Griffon = this.transform.root.gameObject;//Get the player object in place
				mind = Griffon.GetComponent(typeof(GameBrain)) as GameBrain;
		}
			
		if(mind)
			print("Found the main griffon mind");
		if(barrel)
			startingBarrelPosition = barrel.transform.localPosition;
		
		// An empty tag is filled from the root's tag: guns on an "Enemy" root aim at "Player", all
		// others at "Enemy".
		if (enemyTag == string.Empty)
		{
			if (this.transform.root.tag == "Enemy" )
				enemyTag = "Player";
			else
				enemyTag = "Enemy";			
			
			
		}
		updateGUI();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		if(fireOnMouse && Input.GetButton("Fire1"))
		{
			Fire();
		}
		
		
		if(resetWhenEmpty==true)
		{
			Quaternion targetRotation = transform.root.rotation;
			
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * smooth);
			
			if(smokeFlash) smokeFlash.emit = false;
		}
		
		if(barrel)
		{
		// Eases the recoiled barrel back a tenth of the remaining gap each frame, so the return
		// speed depends on frame rate.
		barrel.transform.localPosition = Vector3.Lerp(barrel.transform.localPosition, startingBarrelPosition, 0.1f);
		}
		
		// Flash and light are switched off on the next Update, so each shot shows them for about
		// one frame.
		if(muzzleFlash) muzzleFlash.Stop();
		if(flashLight) flashLight.SetActive(false);
		
	}
	
	#region reloading&brain
	public void reloadWeapon(int ammoCount)
	{
		if(reloadSound)
		reloadSound.Play ();
		
		
		// Adds to the current count with no upper cap; adding to -1 (no limit) turns it into a
		// limited count.
		projectilesRemaining += ammoCount;
		updateGUI();
	}
	
	
	public void updateBrain()
	{
		if(myGuiText) myGuiText.text = string.Empty + projectilesRemaining;
		if(!mind)
		{
			if(!Griffon)//Plan B grab griff
				Griffon = this.transform.root.gameObject;//Get the player object in place
			
			mind = Griffon.GetComponent(typeof(GameBrain)) as GameBrain;
		}
		else
		{
			// The message name is built from weaponType, e.g. "Rocket" sends "updateRocketCount"
			// with the remaining count.
			string howToSend = "update"+weaponType+"Count";
			
			mind.SendMessage(howToSend, projectilesRemaining, SendMessageOptions.DontRequireReceiver);
				//also this mind can be the player, and that would send out message				
		}
	}
	#endregion
	
	#region  firing
	public void Fire()
	{
		FireAllGuns();
	}
	
	public void Fire2()
	{
		if(fire1or2==1) return;
		
	FireAllGuns();
	}
	
	public void Fire1()
	{
		if(fire1or2==2) return;
		
		FireAllGuns();
	}
	
	public void FireAllGuns()
	{
				
		// Gate on the cooldown first; a call made too early consumes no ammo and plays no empty
		// sound.
		if (Time.time > timeToNextFire)
		{
			// Prepare for next shot
			timeToNextFire = Time.time  + timeBetweenShots;
		}
		else
			return;
		
		
		// Secondary mode costs 10 extra rounds plus the normal 1, so 11 per shot; with 10 or fewer
		// left it drops back to primary for this shot.
		if(isInSecondaryFireMode) //one/2 things
		{
			if(projectilesRemaining > 10)
				projectilesRemaining -= 10;
			else
				isInSecondaryFireMode = false; //you ran out, try back up
		}
	
		
		// A negative count (-1) skips both branches, so it fires without ever decrementing.
		if(projectilesRemaining>0)	//Some G Ammo going off
		{
			projectilesRemaining -= 1;
			updateGUI();
			//Do we have a Mind and a name
			
				
				if(mind && weaponType.Length>0)	
				{
					updateBrain();
					// Only guns with a mind and a weaponType disable themselves on their last
					// round, which still fires; others stay active and play emptySound next time.
					if(projectilesRemaining==0)//we just emptied up
					{
					this.gameObject.SetActive(false);//You can turn off the gun that you ran dry
					}
				}
			
		}
		else if(projectilesRemaining==0) //Normal empty
		{
			if(emptySound) emptySound.Play();
			return;//we have nothing for you sir!
		}
		
		//We passed through a normal
		if (!prefabProjectile)
				return;
		
		GameObject projectile = prefabProjectile;
		// The secondary prefab is used only if assigned, otherwise secondary mode fires the
		// primary projectile.
		if(isInSecondaryFireMode && prefabProjectileFire2) projectile = prefabProjectileFire2;
		
		// Create a projectile from the projectile prefab
		
		GameObject projectileInstance = null;
		
		//we have a place they fire from 
		if(firesFromHere)
			projectileInstance =(GameObject) Instantiate(projectile, firesFromHere.transform.position, transform.rotation);
		
		else //Alternative FromLocationOfThisObject
			projectileInstance =(GameObject) Instantiate(projectile, transform.position + makeProjectileHere, transform.rotation);
		
		// Play sound
		if (fireSound) 
			fireSound.Play();
		
		// Apply velocity
		projectileInstance.transform.rotation = transform.rotation;
		// Lock-on replaces the gun's rotation before the random spread is added.
		if(target)//lockon
			projectileInstance.transform.LookAt(target.transform.position);
		
		// Each axis gets an independent offset in [-rangeOfError, rangeOfError] degrees; 0 gives
		// no spread.
		projectileInstance.transform.Rotate( UnityEngine.Random.Range(-rangeOfError, rangeOfError), UnityEngine.Random.Range(-rangeOfError, rangeOfError), UnityEngine.Random.Range(-rangeOfError, rangeOfError) );
		
			
		// Burst
		if(muzzleFlash)
			muzzleFlash.Emit(10);
		
		if(smokeFlash)
			smokeFlash.emit = true;
		
		//light
					
		if(flashLight)
			flashLight.SetActive(true);
		
		if(setPrey)
			projectileInstance.SendMessage("setPrey", target, SendMessageOptions.DontRequireReceiver);
		
		if(barrel)
			barrel.transform.Translate(recoilBarrelDelta);
		
		// Sent on every shot so the projectile knows which tag to hunt, whether or not setPrey is
		// on.
		projectileInstance.SendMessage("setPreyName", enemyTag, SendMessageOptions.DontRequireReceiver);
		
		
	}
	#endregion
	
	public void updateGUI()
	{
		if(myGuiText) myGuiText.text = string.Empty+projectilesRemaining;
	}	
}
