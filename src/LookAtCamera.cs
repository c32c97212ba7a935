/*
 * Turns the object each frame to face the same way as the camera tagged MainCamera.
 */
using UnityEngine;

[System.Serializable]
public class LookAtCamera : MonoBehaviour
{
	Transform thetarget;
public  void Start () 
{
		thetarget = GameObject.FindWithTag("MainCamera").transform;
	
	}

public  void Update()
{
		transform.LookAt(transform.position + thetarget.forward);
}
}
