/*
 * Makes a Light flicker at random between its starting intensity and a tenth of it, and holds
 * still while a parent GoNextTarget reports inactive.
 */
using UnityEngine;

[System.Serializable]
public class Flicker : MonoBehaviour {
	
	public Light lights;
	public float duration = 1.0F;
	
	public GoNextTarget theParent;
	public float maxIntensity;
	
	// Use this for initialization
	void Start () {
		lights = (Light)this.gameObject.GetComponent(typeof(Light));
		if(this.transform.parent)
			theParent = (GoNextTarget)this.transform.parent.gameObject.GetComponent("GoNextTarget");
		
		maxIntensity = lights.intensity;
		lights.intensity = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(theParent && theParent.isActive == false) return;
		
		// Range(0, 9) yields an integer from 0 to 8, so only 8 passes and the light is at full
		// brightness about one frame in nine.
		if(Random.Range(0, 9) > 7)
			lights.intensity = maxIntensity;
		else
			lights.intensity = maxIntensity/10;
	}
	
}
