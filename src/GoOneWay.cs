using UnityEngine;
using System;
[Serializable]
public class GoOneWay : MonoBehaviour
{
	
	public float speed;
	public float currentSpeed;
	public Vector3 whichWay = Vector3.forward;
	
	public string switchTag = string.Empty;
	public bool isActive = true;
	
	public string stopNearTag = "Enemy";
	
	public void Activate ()
	{
		// Each call toggles rather than sets, so two calls return to the original state.
		isActive = !isActive;
		if(!string.IsNullOrEmpty(switchTag))
		{
			if(isActive == true)
				this.gameObject.tag = switchTag;
			else
				this.gameObject.tag = "Untagged";
		}
		
	}
	
	public void Update ()
	{
		
		
		
		if(isActive != true)
		{

			if(currentSpeed!=0)
			{
				// Slows down at speed per second, reaching zero about a second after deactivation.
				currentSpeed -= speed * Time.deltaTime;
				if(currentSpeed <0)	currentSpeed = 0f;
			}
			
		}
		else if(isActive == true)
		{
			
			//Check the sqrMagnitude ("square mag.)" of the ship's position and FindClosestEnemy();
			//if sqrMag is under 30(5 square) or so slow way down )
			GameObject theClosest = FindClosestEnemy();
            if (theClosest)
            {
                // 30 is a squared distance, so the stop zone is about 5.5 units; the early return
                // keeps currentSpeed as it is and skips movement that frame.
                if ((theClosest.transform.position - this.transform.position).sqrMagnitude < 30)
                {
                    return;// detect and leave if we are in the stopping zone!
                }
            }
			if(currentSpeed!= speed)
			{
				// Speeds up at the same rate, reaching full speed about one second after starting.
				currentSpeed += speed * Time.deltaTime;
				if(currentSpeed > speed)	currentSpeed = speed;
			}
			
			
		}
		if(currentSpeed == 0) return;//dont do zable just stand
		
		transform.Translate(whichWay * currentSpeed * Time.deltaTime);
		
	
		
	}
	
	public GameObject FindClosestEnemy () 
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag(stopNearTag);
		GameObject closest = null;
		// Compares squared distances only; the nearest is the same and no square root is needed.
		// Returns null when nothing has the tag.
		float distance = Mathf.Infinity;
		Vector3 position = transform.position;
	    foreach (GameObject go in gos) {
	    	Vector3 diff = (go.transform.position - position);
	
			float curDistance = diff.sqrMagnitude;
			if (curDistance < distance) {
	        	closest = go;
				distance = curDistance;
			}
	    }
	    return closest;
	
	}

}
