using UnityEngine;

[System.Serializable]
public class PointAtThis : MonoBehaviour
{	
	public GameObject pointer;
	public float rotationDamper = 5f;	
	public Camera myCamera;


	// Update is called once per frame
public  void Update () 
{
		Vector3 moveToward = myCamera.ScreenToViewportPoint(new Vector3(Screen.width/2, Screen.height/2, 0));
 		Vector3 position = myCamera.ViewportToWorldPoint(moveToward);

		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 10;
		int cameraRange = 60;
 
		// Raycast to detect what we hit...
		RaycastHit hit;
		Vector3 finalTarget;
		// Aims at whatever the ray hits. With no hit it aims 60 times fwd ahead, which is 600
		// units.
		if (Physics.Raycast(position, fwd, out hit))
			finalTarget = hit.point;
		else // ... or note a long distance
			finalTarget = position + (fwd * cameraRange);
 
		// Display a debug ray along the _camera_ position for reference purposes
		Debug.DrawLine(position, finalTarget);
	
		Vector3 relativePos = finalTarget - pointer.transform.position;
		Quaternion rotation = Quaternion.LookRotation(relativePos);		
		// Slerp eases toward the aim; a rotationDamper of 5 at 60 fps covers about 8% per frame.
		pointer.transform.rotation = Quaternion.Slerp(pointer.transform.rotation, rotation, rotationDamper * Time.deltaTime);			
		
	}
}
