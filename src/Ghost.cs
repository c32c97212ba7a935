/*
 * Removes its own game object after timeOut seconds, or, when fadeOut is set, first lowers that
 * object's material alpha every 0.1 seconds until it drops low enough.
 */
using UnityEngine;
using System;
[Serializable]
public class Ghost : MonoBehaviour
{
	public float timeOut = 1f;
	public bool detachChildren;
	public GameObject fadeOut;
	
	// Use this for initialization
	public void Awake ()
	{
		if(fadeOut != null)
			InvokeRepeating("FadeDestroy",timeOut,0.1f);
		else
			Invoke("DestroyNow", timeOut);
	}
	
	public void DestroyNow()
	{
		if (detachChildren)
			transform.DetachChildren ();
		DestroyObject (gameObject);
	}
	public void FadeDestroy()
	{
		float alphaSizeModifier = 0.03f;
		
		float alpha = (fadeOut.renderer.material.color.a - alphaSizeModifier);
		
		Color tempColor = (fadeOut.renderer.material.color);
		tempColor.a = alpha;
		fadeOut.renderer.material.color = tempColor;
		
		// Starting from alpha 1, about 33 steps of 0.03 pass before this holds.
		if(fadeOut.renderer.material.color.a <= alphaSizeModifier)
			 DestroyNow();
	}
}
