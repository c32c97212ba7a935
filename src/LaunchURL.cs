/*
 * Opens myURL in the system browser when an xMouseDown message arrives.
 */
using UnityEngine;

[System.Serializable]
public class LaunchURL : MonoBehaviour
{	
	public  string myURL = "http://localhost";
	
	public void xMouseDown(){
		Application.OpenURL(myURL);
	}
}	
