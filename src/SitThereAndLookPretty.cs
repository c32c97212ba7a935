/*
 * Starts the assigned ant walking at four times normal speed, then after a random delay replays
 * the walk with every animation state slowed to half speed.
 */
using UnityEngine;

public class SitThereAndLookPretty: MonoBehaviour {

	public Component primeAnt;

	// Use this for initialization
	public void Start () {
	    if(primeAnt){

	        primeAnt.animation.Play("Walk");

	        foreach (AnimationState state in primeAnt.animation) {
               state.speed = 4;
            }

	    }
        
        // The delay is drawn once per instance, from 0 to 2.4 seconds.
        Invoke("SlowDown", Random.Range(0f, 2.4f));

	}
	
	public void SlowDown () {

	    if (primeAnt) {
	        primeAnt.animation.Play("Walk");

	        foreach (AnimationState state in primeAnt.animation) {
               state.speed = 0.5f;
            }
	    }

	}
}
