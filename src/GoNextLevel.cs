/*
 * Shows and frees the cursor on wake; xMouseUp either quits, or stores myLevel as CurrentLevel in
 * PlayerPrefs and loads that level, optionally hiding and locking the cursor first.
 */
using UnityEngine;
using System;
[Serializable]
public class GoNextLevel : MonoBehaviour
{
	public int myLevel=1;
	public bool andLockMouse=false;
	public bool quit=false;

	// Use this for initialization
	public void Awake ()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
	}
	
	public void xMouseUp ()
	{
		if (quit)
			Application.Quit();
		else
		{
			if (andLockMouse)
			{
				Screen.showCursor = false;
				Screen.lockCursor = true;	
			
			}
			PlayerPrefs.SetInt("CurrentLevel", myLevel);
			Application.LoadLevel(myLevel);
		}
	}
}
