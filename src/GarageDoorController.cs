/*
 * Slides one door or a pair of doors between a start position and fixed open offsets by moving a
 * closed fraction from 1 to 0, where 1 is fully closed. Activate arms the doors, plays the sound
 * and marks them closed; Update then calls openDoors each frame while they stay armed. Which door
 * moves depends on which references are set: the up door first, then the down door, then the left
 * and right pair. With flickerOut, reaching fully open schedules closeDoors five seconds later,
 * which snaps the door back and disarms it.
 */
using UnityEngine;

public class GarageDoorController : MonoBehaviour
{
	public GameObject doorLeft;
	public GameObject doorUp;
	public GameObject doorDown;
	public GameObject doorRight;
	
	public Vector3 startPosition = Vector3.zero;
	public bool closed;
	public float percentageClosed2;
	public float garageDoorRange = 500;
	
	public bool isAutomatic = true;
	
	public float doorSpeed = 3;
	public bool doorsAreHot;
	public AudioSource DoorOpeningSound;
	
	// Use this for initialization
	public void Start () {
		
		DoorOpeningSound = (AudioSource)transform.GetComponent("AudioSource");
	}
	public bool flickerOut;
	
	// Update is called once per frame
	public void Update () {
		if (!doorsAreHot)
			return;

		if (isAutomatic)
			openDoors();
		else if (closed)
			openDoors();
			
	}
	
	public void Activate()
	{
		doorsAreHot = true;
		if(DoorOpeningSound)
			DoorOpeningSound.Play();
		if (doorUp)
			doorUp.transform.localPosition = new Vector3(0,10,0);
		
		closed = true;
	}
	
	public void closeDoors()
	{

		// Each call moves by 1/(doorSpeed*60); with a speed of 3 that is 1/180 per call, about
		// three seconds at 60 frames per second.
		percentageClosed2 += 1/(doorSpeed*60);

		
		if(percentageClosed2 > 1)
		{
			percentageClosed2 = 1;
			closed = true;
		}
		else
		{
			if(flickerOut)
			{
				if(doorUp)
					doorUp.transform.localPosition = startPosition;
				else if(doorDown)
					doorDown.transform.localPosition = startPosition;
				else
				{
					doorLeft.transform.localPosition = startPosition;
					doorRight.transform.localPosition = startPosition;
				}
				percentageClosed2 = 1;
				closed = true;
				doorsAreHot = false;
			}
			else if(doorUp)
				doorUp.transform.localPosition = Vector3.Lerp(new Vector3(10,0,0), startPosition, percentageClosed2);
			else
			{
				doorLeft.transform.localPosition = Vector3.Lerp(new Vector3(-30,0,0), startPosition, percentageClosed2);
				doorRight.transform.localPosition = Vector3.Lerp(new Vector3(25,0,0), startPosition, percentageClosed2); //right left sliding
			}	
		}
	}
	public void openDoors()
	{

		percentageClosed2 -= 1/(doorSpeed*60);

		
		if(percentageClosed2 < 0)
		{
			percentageClosed2 = 0;
			closed = false;
			// Invoke runs closeDoors once after five seconds, and that call resets the position
			// and clears doorsAreHot.
			if(flickerOut)
				Invoke("closeDoors", 5);
		}
		else		
		{
			if(doorUp)
				doorUp.transform.localPosition = Vector3.Lerp(new Vector3(0,5,0), startPosition, percentageClosed2);
			else 
			if(doorDown)
				doorDown.transform.localPosition = Vector3.Lerp(new Vector3(0,-5,0), startPosition, percentageClosed2);
			else
			{
				doorLeft.transform.localPosition = Vector3.Lerp(new Vector3(-30,0,0), startPosition, percentageClosed2);
				doorRight.transform.localPosition = Vector3.Lerp(new Vector3(25,0,0), startPosition, percentageClosed2); //right left sliding
			}
		}
	}
}
