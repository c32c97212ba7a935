using UnityEngine;
using System;
[Serializable]
public class GoNextTarget : MonoBehaviour
{
	public float speed;
	/// <summary>
	/// Stays at 0.5 until a waypoint is first chosen, then takes the speed value and keeps it.
	/// </summary>
	float speedModifier = 0.5f;//used if we dont find a target
	public GameObject myTarget ;
	public float switchDistance=10;
	public float rotationSpeed= 1;
	public GameObject[] pieces;
	public GameObject[] enemyPieces;
	public GameObject oldTarget;
	
	
	
	
	public string milestoneTag = "Track";
	public string enemyTag = string.Empty;
	public string switchTag = string.Empty;
	public bool isActive = true;
	
	public void Activate ()
	{
		isActive = true;
		if(switchTag.Length >0)
			this.gameObject.tag = switchTag;
	
		
	}
	// Update is called once per frame
	public void Update ()//no longjer point to point. automatic
	{
		if(!isActive)
		{
		return;
		}
		int i=0; int nowLength=0;
		// Waypoints farther than 1000 units are never chosen.
		float shortest = 1000f;
		//Needed in case targets are moving
		if(pieces.Length==0) pieces = GameObject.FindGameObjectsWithTag(milestoneTag);
		
		nowLength = pieces.Length;
		
		
		
		Debug.DrawLine (new Vector3(0,1000,0), transform.position, Color.red);
		
		// Picks the nearest waypoint that is farther than switchDistance and in front of us;
		// reaching one makes it too close and moves us on to the next.
		for(i=0;i<nowLength;i++)
		{
			GameObject targetPoint = pieces[i];
			float distance = Vector3.Distance( transform.position, targetPoint.transform.position);
			
			// Target too close ignore it
			if(distance <= switchDistance) continue;
			
			// Go towards shortest target we are not basically in focus with
			if(distance >= shortest) continue;
			
			// target is behind us. dont go after it!
			if(transform.InverseTransformPoint(targetPoint.transform.position).z <= 0.0f) continue;// behind us!
			
			shortest = distance;
			myTarget = targetPoint;
			speedModifier = speed;
			
		}
		
		//Check for nearby enemies
		if(enemyTag.Length > 0)
		{
			enemyPieces = GameObject.FindGameObjectsWithTag(enemyTag);
			nowLength = enemyPieces.Length;
			for(i=0;i<nowLength;i++)
			{
				GameObject targetPoint = enemyPieces[i];
				float dist = Vector3.Distance( transform.position, targetPoint.transform.position);
				// Any enemy within half of switchDistance stops forward motion, e.g. 5 units with
				// the default 10; speedModifier is reset only when a waypoint is chosen again.
				if(dist < switchDistance /2) speedModifier = 0;
			}
			
		}
		
		if(myTarget != oldTarget)
		{
			//new target
			float dist2 = Vector3.Distance( transform.position, myTarget.transform.position);
			oldTarget = myTarget;
		}
		
			if(myTarget!=null && speed > 0)
			{
				Vector3 flatPosition = transform.position;
				
				flatPosition.y =2; 					//for debugging
				Vector3 flatTarget = myTarget.transform.position;
				flatTarget.y = 2;
				Debug.DrawLine (flatPosition, flatTarget, Color.red);
				
				lookAt(myTarget, 0.0f);
				
				// Moves a fixed amount per frame, not scaled by Time.deltaTime, so speed depends
				// on frame rate.
				transform.Translate( Vector3.forward * speedModifier );
			}
	}
	
	public void lookAt(GameObject targetObject, float rangeOfMistake) 
	{

			Quaternion rotation = Quaternion.LookRotation(targetObject.transform.position - transform.position);
			// Turns only part of the way each frame, so a higher rotationSpeed turns faster.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
	}
	
	public float distanceTo(GameObject myTarget)
	{
		return Vector3.Distance( transform.position, myTarget.transform.position );
	}
}
