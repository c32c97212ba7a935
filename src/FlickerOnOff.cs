/*
 * Pulses a Light smoothly between intensity 0 and 1, once every duration seconds, and pauses while
 * a parent GoNextTarget is inactive.
 */
using UnityEngine;

[System.Serializable]
public class FlickerOnOff : MonoBehaviour {
	
	public Light lights;
	public float duration = 1.0F;
	
	public GoNextTarget theParent;
	
	// Use this for initialization
	void Start () {
		lights = (Light)this.gameObject.GetComponent(typeof(Light));
		if(this.transform.parent)
			theParent = (GoNextTarget)this.transform.parent.gameObject.GetComponent("GoNextTarget");
		
		lights.intensity = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(theParent && theParent.isActive == false) return;
		
		float t = Time.time / duration * 2 * Mathf.PI;
        // The cosine is rescaled to 0..1; with a duration of 1, intensity is 1 at 0 s and 0 at 0.5
        // s.
        float lerp = Mathf.Cos (t) * 0.5F + 0.5F;
        lights.intensity = lerp;
     
	}
	
}
