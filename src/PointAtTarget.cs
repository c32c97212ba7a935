/*
 * Draws an on-screen marker for thetarget. Update projects its position into GUI coordinates
 * through myCamera. OnGUI then draws either the target icon with its distance from avatar in
 * metres, or an arrow pinned to the screen edge when the target is off-screen or behind the
 * avatar.
 */
using UnityEngine;

[System.Serializable]
public class PointAtTarget : MonoBehaviour
{	
	public Transform avatar;
	public Transform thetarget;
	public bool useSelf;

	public Camera myCamera;
	public Vector3 screenPosition;
	
	public Texture theTargetTexture;
	
	public Texture targetIsLeft;
	public Texture targetIsRight;
	public Texture targetIsAbove;
	public Texture targetIsBelow;
		
	public GUIStyle gstyle;
	
		
	public  void Update () {
		if (thetarget == null)  return;
		
		screenPosition = myCamera.WorldToScreenPoint(thetarget.position);
		// Screen space measures y up from the bottom and GUI space from the top, so y is flipped:
		// at a height of 600, a point at 100 becomes 500.
		screenPosition.y = Screen.height - screenPosition.y;
		
	}

	public  void OnGUI () 
	{
	 	if (thetarget == null) return;
	 	Vector3 dirToThetarget = (thetarget.transform.position -  avatar.position).normalized;
	 	// A non-positive dot product means the target is beside or behind the avatar, and in that
	 	// case both edge arrows are drawn.
	 	if (Vector3.Dot (dirToThetarget, avatar.forward) <=0){
	
			GUI.Label( new Rect(Screen.width - 44,Screen.height/2,32,32), targetIsLeft);
			GUI.Label( new Rect(12,Screen.height/2,32,32), targetIsRight);
	 		return;
	 	}
	 	
		if(screenPosition.x > Screen.width)GUI.Label( new Rect(Screen.width - 44,screenPosition.y,32,32), targetIsLeft);
		else if(screenPosition.x<0)GUI.Label( new Rect(12,screenPosition.y,32,32), targetIsRight);
		else if(screenPosition.y > Screen.height)GUI.Label( new Rect(screenPosition.x,Screen.height - 44,32,32), targetIsBelow);
		else if(screenPosition.y<0)GUI.Label( new Rect(screenPosition.x,0,32,32), targetIsAbove);
		else {
			var distance = Vector3.Distance(thetarget.transform.position, avatar.position);
			GUI.Label( new Rect(screenPosition.x-32/2,screenPosition.y-32/2,32,32), theTargetTexture);
			GUI.Label(new Rect(screenPosition.x-32/2 + 28,screenPosition.y-32/2 +9,100,30),"" + Mathf.Floor(distance) + "m", gstyle);
			}
		
		
	}	
		
}
