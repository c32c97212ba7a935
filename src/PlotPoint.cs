/*
 * Activates its bughole only when no Enemy-tagged objects exist, setting status to 1; Update sets
 * status to 2 on any frame with no enemies.
 */
using UnityEngine;

[System.Serializable]
public class PlotPoint : MonoBehaviour
{
	
	public string plotText = "Put some plot text in here.";
	public string plotLabel = "";
	public Texture2D plotImage;
	public int status = 0;
	
	public bughole myBugHole = null;	
	
	public  void Start () 
	{
	
	}
	public  void Activate()
	{
		if (myBugHole != null) {
			GameObject [] gos = GameObject.FindGameObjectsWithTag("Enemy");
			if (gos.Length == 0) {
				myBugHole.Activate();
				status = 1;
			}
		}


	}
	public void Update () 
	{
		// This runs a full tag search every frame.
		GameObject [] gos = GameObject.FindGameObjectsWithTag("Enemy");
			if (gos.Length == 0) status = 2;
	}
}
