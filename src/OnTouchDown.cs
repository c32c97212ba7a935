/*
 * Each Fire1 press casts a ray from this object's camera through the mouse position. The object it
 * hits gets an xMouseDown message, then an xMouseUp message one second later.
 */
using UnityEngine;

[System.Serializable]
public class OnTouchDown : MonoBehaviour
{
	public GameObject tapTarget;
	public AudioSource tapSound;
		
	// Use this for initialization
	public  void Start () 
	{
		tapSound = this.gameObject.audio;
	}

	
	// Update is called once per frame
	public  void Update ()
	{
		RaycastHit hit; 
		if ( Input.GetButtonDown("Fire1")){
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				tapTarget = hit.transform.gameObject;
				if (tapSound) tapSound.Play();
				tapTarget.transform.gameObject.SendMessage("xMouseDown", SendMessageOptions.DontRequireReceiver);									                
				// tapTarget is read only when the delayed call fires, so another click within that
				// second changes or clears who receives xMouseUp.
				Invoke("fakeOnMouseUp",1);
			} else {
				tapTarget = null;
			}
		}	
	}
	public  void fakeOnMouseUp () {
		if (tapTarget) tapTarget.transform.gameObject.SendMessage("xMouseUp", SendMessageOptions.DontRequireReceiver);					                
	}
		
}
