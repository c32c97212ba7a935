using UnityEngine;

public class bughole : MonoBehaviour {

	public GameObject bug;
	public GameObject bug2;
	public GameObject bug3;
	public int currentWave;
	public float nextBugIn = 120;
    public float lastFrame;
	public GameObject[] bugs;
	public GameObject deadHole;
	public ParticleEmitter deadPoof;
	public int currentBug;
	public bool holeIsOpen;
	public int totalBugs;
	public GameObject ventSmoke;
	public GameObject droller;
	public Vector3 randomLocation;
	public int queueLine;
	public bool onlyWaveActivates;
	public bool changeFlagToEnemy;
	public string setFlagOfBugsTo = "Enemy";
	public GUIText bugCounter;
	public string plotText = "Put some plot text in here.";
	public string plotLabel = "";
	public Texture2D plotImage;
	public int status;

	public void Start () {
		// The array is sized once here, so later changes to totalBugs are not reflected.
		bugs = new GameObject[totalBugs];
		currentBug = 0;
	}

	public void OnTriggerEnter(Collider other) {
		// A hole kept for the waves opens only through WaveActivate.
		if (!onlyWaveActivates)
			Activate();
	}

	// Sent by GameBrain.goNextWave when this hole is the next wave.
	public void WaveActivate () {
		Activate();
	}

	public void Activate () {
		// There can be only one!
		// But wait, we can't start until they're dead? 
		// We're doing it now.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Any Enemy-tagged object in the scene, from any vent, blocks opening.
		if (enemies.Length != 0){
			return;
		}

		// Nothing shown closes the hole, so the droller effect plays once and is removed after 7
		// seconds.
		if (!holeIsOpen){
			holeIsOpen = true;

			if (droller){
				GameObject drollerEffect = (GameObject)Instantiate(droller, transform.position, transform.rotation);
				Destroy(drollerEffect, 7);
			}

		}
	}

	public void Update () {

		//if hole isn't open, no bugssss!!!1
		if (!holeIsOpen){
			return;
		}

		// This counts frames, not seconds: the defaults give 120 to 240 frames between spawns,
		// depending on frame rate.
		if (lastFrame < Time.frameCount) {

            lastFrame = Time.frameCount + Random.Range(nextBugIn, nextBugIn * 2);
			// Spawns inside the box from the vent to vent plus randomLocation.
			Vector3 heresBugga = transform.position + new Vector3(Random.Range(0f, randomLocation.x), Random.Range(0f, randomLocation.y), Random.Range(0f, randomLocation.z));
			
			//check if we're out of bugs yet
			if (currentBug < totalBugs) {
			    //current status
                status = 1;

				//there's always pipe smoke
				if (ventSmoke) {

					Instantiate(ventSmoke, heresBugga, Quaternion.identity);

				}

				//if it's there
				if (bugCounter){
					// Shows the count before this spawn, so the first bug reads "Bugs: 0".
					bugCounter.text = "Bugs: " + currentBug;
				}

				bugs[currentBug] = (GameObject)Instantiate(bug, heresBugga, transform.rotation);
				// An empty string keeps the prefab's own tag.
				if (setFlagOfBugsTo.Length > 0){
					bugs[currentBug].tag = setFlagOfBugsTo;
					// Must follow the tag change, because resetTags reads the root's tag.
					bugs[currentBug].BroadcastMessage("resetTags", SendMessageOptions.DontRequireReceiver);

				}

				currentBug++;
			
			}

            // Checked only on spawn ticks, after spawning, so a just-spawned Enemy keeps the count
            // above zero.
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			if (enemies.Length == 0){

				//out of the bad pool
				if (currentBug >= totalBugs){
				    // Status 2 means every bug has been spawned and no Enemy is left.
				    status = 2;
					//all this mess for a FLAG? Hahahahahahaba

					if (changeFlagToEnemy){
					    this.gameObject.tag = "Untagged";
				            
					}
				}


			}
		}
	}
}
