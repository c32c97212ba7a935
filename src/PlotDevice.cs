/*
 * Acts as a story trigger. Twice a second CheckSphere looks for a tagged object inside a sphere
 * sized by the object's Y scale or, in enemy mode, for the absence of any Enemy-tagged object. On
 * a match it pushes its text and image into PlotControl, may retag an object and plays its sound.
 * After delayBeforeActivation seconds, DoThisNow aims the waypoint pointer, sends Activate to up
 * to two targets, and may disable the device or load a level. Activate restarts polling, so
 * devices can be chained.
 */
using UnityEngine;

[System.Serializable]
public class PlotDevice : MonoBehaviour
{
	
	public string startingText = "Put starting text in the thing.";
	public Texture2D startingImage;
	
	public PlotControl plotControl = null;
	public string tagToWatchFor = "Player";
	public bool deactivateAfterUse = false;
	public string changeTagTo = "";
	public GameObject changeGameObjectTag;
	public GameObject activationTarget;
	public GameObject activationTarget2;
	
	public int skipAhead;
	
	public LayerMask layerMask;
	public int status = 0;
	public bool eatOccupant = false;
	public int delayBeforeActivation = 0;
	public int loadThisLevel = -1;
	public GameObject showNextPlotWaypoint;
	public bool autoWaypoint;
	public PointAtTarget pointer;
	public bool activateWhenEnemiesAreDead = false;
	public bool isActive = true;

// Use this for initialization
public  void Start () 
{
	// Polling starts only if the device is active at start; an inactive device waits for an
	// Activate message.
	if (isActive) InvokeRepeating("CheckSphere",0,0.5F);
		if (!plotControl) {
		// The name is looked up with its leading space.
		GameObject go = GameObject.Find(" Brain");
			if (go) plotControl = go.GetComponent("PlotControl") as PlotControl;
		else print("no plot control? Make sure it has a space before its name");
		}
		
	}
	public void Activate () {
		isActive = true;
		InvokeRepeating("CheckSphere", 0, 0.5f);
	}
	public void CheckSphere ()
	{
		if (activateWhenEnemiesAreDead) {
			// When deactivateAfterUse is false, this branch fires on every poll while no enemy
			// remains, repeating the text and queuing DoThisNow each time.
			GameObject go = GameObject.FindWithTag("Enemy");
			if (go) {
			} else { 
				if (plotControl) {
				plotControl.currentText = startingText;
				if (startingImage) 
				plotControl.currentImage = startingImage;
				plotControl.Reactivate();
				if (changeTagTo.Length != 0 && changeGameObjectTag != null) changeGameObjectTag.tag = changeTagTo;
				}
								
				if (deactivateAfterUse){
					isActive = false;
					CancelInvoke();
				}
				Invoke("DoThisNow",delayBeforeActivation);
			}
		} else {
		
		// The sphere radius is half the Y scale, so a scale of 4 checks a radius of 2 around the
		// position.
		if (Physics.CheckSphere(transform.position, transform.localScale.y/2,layerMask)){
				Collider[] hitColliders = Physics.OverlapSphere(transform.position,transform.localScale.y/2,layerMask);
				for (int i = 0; i < hitColliders.Length; i++){
					if(hitColliders[i].transform.gameObject.tag == tagToWatchFor){
						if (plotControl){
						plotControl.currentText = startingText;
						if (startingImage) 
							plotControl.currentImage = startingImage;
						plotControl.Reactivate();
						if (changeTagTo.Length != 0 && changeGameObjectTag != null) changeGameObjectTag.tag = changeTagTo;
						}
						if (deactivateAfterUse) {
						isActive = false;
						CancelInvoke();
						}
						AudioSource theSound = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
						if (theSound) theSound.Play();
						Invoke("DoThisNow",delayBeforeActivation);
						// Each matching collider triggers the whole sequence, so two tagged
						// objects inside the sphere queue DoThisNow twice.
						if (eatOccupant) Destroy(hitColliders[i].transform.gameObject);
					}
				}
			}
		}
		
	}
		
	public GameObject closestActiveWaypoint() {
		// Untagging first keeps this device out of the PlotDevice search, and it stays untagged
		// afterwards.
		gameObject.tag = "Untagged"; // don't accidentally tag yourself
		GameObject closestObject = null;
		GameObject [] taggedObjects = GameObject.FindGameObjectsWithTag("PlotDevice");
		// Only devices nearer than 1000 units count; if none is, null is returned and the caller
		// hides the pointer.
		float closestDistance = 1000;
		foreach(GameObject go in taggedObjects) {
			if (Vector3.Distance(transform.position,go.transform.position) < closestDistance)
			{
				closestDistance = Vector3.Distance(transform.position, go.transform.position);
				closestObject = go;
			}
		}
		return closestObject;
	}
public  void DoThisNow () 
	{

		if (showNextPlotWaypoint != null) {
			if (pointer) {
				pointer.thetarget = showNextPlotWaypoint.transform;
				pointer.gameObject.SetActive(true);
			}
			else print ("you said you wanted me to point at something but you didn't say how. Where's the pointer?");
		} else if (autoWaypoint) {
			GameObject go = closestActiveWaypoint();
			 if (go == null) {
				if (pointer) pointer.gameObject.SetActive(false);
			 } else if (pointer) {
				pointer.gameObject.SetActive(true);
				pointer.thetarget = go.transform;
			}
		} else if (pointer) pointer.gameObject.SetActive(false); 
		if (activationTarget) activationTarget.SendMessage("Activate", SendMessageOptions.DontRequireReceiver) ;
		if (activationTarget2) activationTarget2.SendMessage("Activate", SendMessageOptions.DontRequireReceiver) ;
		if (deactivateAfterUse) {isActive = false; gameObject.SetActive(false);}
		if (loadThisLevel != -1) Application.LoadLevel(loadThisLevel);
		
	}
}
