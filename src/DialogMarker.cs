/*
 * Polls a sphere around this object twice a second for colliders with a given tag. On a match it
 * pushes text and an image into PlotControl, can retag another object and can remove the occupant.
 * After a delay it sends Activate to up to two targets, and it may then disable itself or load a
 * level.
 */
using UnityEngine;

[System.Serializable]
public class DialogMarker : MonoBehaviour {
	
	public string startingText = "Put starting text in the thing.";
	public Texture2D startingImage;
	public PlotControl plotControl;
	public string tagToWatchFor ="Player";
	public bool deactivateAfterUse;
	public string changeTagTo=string.Empty;
	public GameObject changeGameObjectTag;
	public GameObject activationTarget;
	public GameObject activationTarget2;
	public int skipAhead;
	public LayerMask layerMask;
	public int status;
	public bool eatOccupant;
	public int delayBeforeActivation;
	public int loadThisLevel = -1;

	// Use this for initialization
	void Start () {
		InvokeRepeating("CheckSphere", 0, .5f);
	}
	
	void CheckSphere () {
		// The radius is half the object's Y scale, so a marker with a Y scale of 4 checks a radius
		// of 2.
		if(Physics.CheckSphere (this.gameObject.transform.position, (this.gameObject.transform.localScale.y/2), layerMask)) {
			Collider[] hitColliders = Physics.OverlapSphere(this.gameObject.transform.position, 
				(this.gameObject.transform.localScale.y/2), layerMask);
			
			
			
			//for each collider that you found that is within range
			for (int i = 0;i < hitColliders.Length;i++) {
				if(hitColliders[i].transform.gameObject.tag == tagToWatchFor) {
					if (plotControl) {
						plotControl.currentText = startingText;
						if(startingImage) plotControl.currentImage = startingImage;
						
						plotControl.Reactivate();
						
						if(changeTagTo.Length != 0 && changeGameObjectTag != null) {
							changeGameObjectTag.tag = changeTagTo;
						}
					}
					
					// Stops the half-second polling so the marker fires once; Invoke is scheduled
					// after this line, so DoThisNow is not cancelled.
					if(deactivateAfterUse) CancelInvoke();
					// Runs for every matching collider, so two tagged occupants found in one poll
					// schedule DoThisNow twice.
					Invoke("DoThisNow", this.delayBeforeActivation);
					if(eatOccupant) Destroy(hitColliders[i].transform.gameObject);
					
				}
			}
		}
	}
	
	void DoThisNow () {
		if(activationTarget) activationTarget.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
		if(activationTarget2) activationTarget2.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
		if(deactivateAfterUse) this.gameObject.SetActive(false);
		if(loadThisLevel != -1) Application.LoadLevel(loadThisLevel);
	}
}
