/*
 * Shows a story text and image overlay, hiding it after 30 seconds or when Return is pressed.
 * Escape unlocks the cursor and shows escapeText; pressing Escape again while that text is still
 * shown loads scene 0. Other scripts set currentText and currentImage, then call Reactivate to
 * show them.
 */
using UnityEngine;

[System.Serializable]
public class PlotControl : MonoBehaviour
{

	public string startingText = "Put starting text in the thing.";
	public Texture2D startingImage;

	public string currentText;	
	public Texture2D currentImage;
	public Texture2D messageBackdrop;	

	public int currentBend;
	
	public bool show = true;

	public bughole[] plotBends;
	public GUIStyle guiStyle;

	public Texture2D escapeImage;
	public string escapeText = "Hit the escape key again to return to the main menu";

// Use this for initialization
public  void Start () 
{

		currentText = startingText;
		currentImage = startingImage;
			
		currentBend =-1;  
		Reactivate();
		
	}
	// Update is called once per frame
	public  void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Return)){
			CancelInvoke();
			show = false;
		}
		if (Input.GetKeyDown(KeyCode.Escape)){
			CancelInvoke();
			Screen.lockCursor = false;
			Screen.showCursor = true;
			// The check runs before currentText is replaced, so only a second press while
			// escapeText is visible leaves the scene.
			if (show && currentText == escapeText) Application.LoadLevel(0);
			currentText = escapeText;
			if (escapeImage)  currentImage = escapeImage;
			Reactivate();
		}
	}

public  void Reactivate () 
	{
		show = true;
		CancelInvoke();
		Invoke("hideme",30);
}

public  void hideme ()
	{
		show = false;
}		
	
public  void OnGUI () 
{
	if (!show) return;
	float hintY = 20;
	// The hint sits just below the image, which is drawn at 80% scale, so a 100-pixel-high image
	// puts it at y 90.
	if (currentImage) hintY = (currentImage.height * .8f) + 10;
	
	GUI.Label( new Rect(150,20,600,100), currentText, guiStyle);
	GUI.Label (new Rect (10,hintY,100,20), "<Return> to hide");
	if(currentImage) GUI.Label(new Rect(10,10,currentImage.width*0.8f,currentImage.height*0.8f),currentImage);

}
	
	
}
