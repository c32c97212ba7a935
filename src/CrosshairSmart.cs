    using UnityEngine;
 
 [System.Serializable]
 public class CrosshairSmart : MonoBehaviour
 {
     public Texture2D crosshairTexture;
     public Transform vehicle;
     public Camera myCamera;
     public Vector3 myLastPosition;
     public float smoothSpeed 	= 0.1F;
     public float currentSmooth;
     
     void  OnGUI (){
     	
     	Vector3 direction = vehicle.TransformDirection(Vector3.forward);
     	
     	RaycastHit hit;
		Vector3 raycastPoint;
		
		// check to see if we hit something in front, if we do, our aim point is there.
		if (Physics.Raycast (vehicle.position, direction * 60, out hit, 60))
			raycastPoint = hit.point;
		else
			raycastPoint = vehicle.position + (direction * 60);
		
		// Debugging purposes, we draw the ray the vehicle is using.
		Debug.DrawLine(vehicle.position, raycastPoint, Color.blue);
		
		// given a point in world space, determine where on the screen it is, as a percentage.
		Vector3 cameraPoint = myCamera.WorldToViewportPoint(raycastPoint);
 		Vector3 screenPoint = myCamera.ViewportToScreenPoint(cameraPoint);
		
		// A zero last position counts as unset, so the first frame starts smoothing from the
		// current aim point.
		if(myLastPosition == Vector3.zero){
			myLastPosition = screenPoint;
		}
		
		// Moves 80% of the way toward the aim point. A last x of 100 and a target x of 200 gives
		// 180.
		Vector3 newPosition = Vector3.Lerp(myLastPosition, screenPoint, 0.8f );
		myLastPosition = newPosition;

		// The texture is drawn at half size and centred on the point. GUI rows count down from the
		// top, so y is flipped against Screen.height. A 64px texture draws at 32px, offset by 16.
		Rect position = new Rect (newPosition.x - crosshairTexture.width/4,  Screen.height -(newPosition.y+ crosshairTexture.height/4), crosshairTexture.width/2, crosshairTexture.height/2);
		
		GUI.DrawTexture(position,crosshairTexture);
    }
 }
