/*
 * Thins the fog by 2% every 0.2 seconds after Activate.
 */
using UnityEngine;

public class Waterfilter : MonoBehaviour {
	public GlobalFog theMurk;
    private int counter = 30;

	public void Activate () {
        counter = 30;
        InvokeRepeating("deGunk", 0, 0.2f);
	}
	
	public void deGunk () {
        
        theMurk.globalDensity = theMurk.globalDensity * 0.98f;
        counter--;
        // Counting down from 30 to below zero gives 31 ticks, which leaves about 53% of the
        // density.
        if (counter < 0) {
            CancelInvoke();
        }

	}
}
