using UnityEngine;

// This script handles and keeps track of the shield

[System.Serializable]
public class Shield : MonoBehaviour {

// Visual Effects game objects.
public float hitPoints = 100;
public GameObject chunk;
public GameObject deadBody;
public GameObject smokeTrail;

// Holds the location of damage taken
public Vector3 lastHitLocation = Vector3.zero;

// Option to attach a hole to a specific gameobject in the scene or not.
public bool attachHoleToParent;
public GameObject destroyParent;
public AudioSource painSound;

// Private variables
private Material shield;
public float fadeSpeed = 0.05f;
private int lastIndex = 0;

// For HP recovery
public float framesPerSecond = 1;

public GameObject oilSpill;

// for game over		// Shared weapons script reference
public GenericProjectileWeapon[] weapons;
public PlotControl plotControl; // Reference of all game status controls
public string deathText = "That was not your best performance. Hit return to try again."; //  Text to display when player is dead.
public Texture2D deathImage; // Icon to show when dead
public GameObject myRigidbody;
public Fly fly;
public followAircraft followCam;
public GUITexture shieldLevel;
public float shieldLevelMaxSize = 176;
	
// Update gui shell cylinder to user when damaged
public virtual void updateShieldLevel() {
	// The bar colour is set first so the material copies the new colour.
	UpdateGUI();
	
	if(hitPoints > 0)
	shield.color = shieldLevel.color;
}

public virtual void UpdateGUI() {
	// energy bar limits
	if(hitPoints > 0) {
		// Below 30 the bar is red, from 30 to 74 blue, and 75 and up green.
		if(hitPoints < 30)
			shieldLevel.color = Color.red;
		else if(hitPoints < 75)
			shieldLevel.color = Color.blue;
		else 
			shieldLevel.color = Color.green;
	}

	// Below 10 the bar is hidden through zero alpha instead of being shrunk further.
	if(hitPoints >= 10){
		// With max 176 and 50 hit points the width is 88 and x is -133. The left shift equals the
		// width, so the right edge stays at -45.
		float newShieldSize = shieldLevelMaxSize * hitPoints * 0.01f;
		Rect inset = shieldLevel.pixelInset;
		inset.width = newShieldSize;
		shieldLevel.pixelInset = inset;
		
		float shiftEnergyBar = (-shieldLevelMaxSize * hitPoints * 0.01f) + -45;
		inset = shieldLevel.pixelInset;
		inset.x = shiftEnergyBar;
		shieldLevel.pixelInset = inset;	
	}
	else{ // Turn gui off by passing around it.
		Color newColor = shieldLevel.color;
		newColor.a = 0;		
		shieldLevel.color = newColor;

	}
}


// Initialization
public virtual void  Start () {
shield = gameObject.renderer.material;
UpdateGUI();
}

	// Slow disintigration of hole over time
	public virtual void  Update () {

	// Alpha drops by fadeSpeed each frame, so 0.05 fades full alpha in 20 frames.
	if (shield.color.a > 0)
		{
			float newAlpha = shield.color.a-fadeSpeed;
			Color newColor = shield.color;
			newColor.a = newAlpha;
			shield.color = newColor;
		}
		// RETRY
		if (hitPoints <= 0)
			if (Input.GetKeyDown ("return"))
	   			Application.LoadLevel(Application.loadedLevel);

		//  USE FOR HP RECOVERY
    	if (hitPoints != 0 && hitPoints < 100){
			// The truncated time steps once per whole second, so one point is regained per second.
			// Exactly 0 is excluded, so a destroyed shield never regenerates.
			int index = (int) (Time.time + framesPerSecond);
			if (index != lastIndex){
				hitPoints +=1;
				UpdateGUI();
			}
			lastIndex = index;
		}
	
	}

public virtual void  hitLocation (Vector3 location) {
  lastHitLocation = location;
}

public virtual void  ApplyDamage ( float damage  ){
   if( hitPoints <= 0)
   		return;

  // If no ray cast from weapon found use an explosion.
  if (lastHitLocation == Vector3.zero)
    lastHitLocation = transform.position;

  // Show chunk instantiate
  if (chunk != null) {
	Instantiate(chunk, lastHitLocation, transform.rotation);
  }

  // Show smoke 
  if ( smokeTrail) {
    GameObject smokeHit = (GameObject)Instantiate(smokeTrail, lastHitLocation, transform.rotation);
	// Parented so the smoke moves with the shield.
	smokeHit.transform.parent = gameObject.transform; // Attach to shield
  }

	hitPoints -= damage;
	
	// Clamped to exactly 0 so the regeneration check and the early return both treat the shield as
	// destroyed.
	if(hitPoints < 0)
		hitPoints = 0;

if (hitPoints <= 0) {	
	// Update GUI
	updateShieldLevel();

	// Disable scripts
	fly.isDead = true;
	followCam.isDead = true;

oilSpill.SetActive(true);
// Runs only once, because later calls return early at zero hit points.
Rigidbody myBody = myRigidbody.AddComponent(typeof(Rigidbody)) as Rigidbody;
myBody.AddTorque(0,10,0);

	plotControl.currentText = deathText; // Game objects script
	if(deathImage)
		plotControl.currentImage = deathImage;
	plotControl.Reactivate();
	}
	else {
		if(painSound)
			if(painSound.isPlaying == false)
					painSound.Play();
		updateShieldLevel(); 
	}

	
	// Each hit needs a fresh hitLocation call before ApplyDamage.
	lastHitLocation = Vector3.zero; // Reset damage point
}

public virtual void Main () {}

}
