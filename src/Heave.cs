/*
 * Makes an object bob along its local Y scale: it grows by growDelta above its starting height,
 * then shrinks back, reversing direction at each end.
 */
using UnityEngine;

public class Heave : MonoBehaviour {

	
	public  float growDelta = 0.4f;
	public  float currentSize = 1;
	public   float growAmount = 0.1f;
	public   float maxSize = 2.0f;
	public  float minSize = 0.01f;
	
	// Use this for initialization
	public void Start () 
	{

		currentSize = transform.localScale.y;
		// Start overwrites the inspector values and splits the swing into 60 steps, so a delta of
		// 0.4 adds about 0.0067 per frame and one pass takes 60 frames.
		growAmount = growDelta/60;
		maxSize = currentSize + growDelta;
		minSize = currentSize;
	}	
	// Update is called once per frame
	public void Update () 
	{
		
		currentSize += growAmount;	
		if (currentSize > maxSize) {
			currentSize = maxSize;
			growAmount = -growAmount;
		} else if (currentSize < minSize) {
			currentSize = minSize;
			growAmount = -growAmount;
		}

		this.transform.localScale = new Vector3(transform.localScale.x,currentSize,transform.localScale.z);
		
		
	}
	
}
