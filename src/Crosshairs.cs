    using UnityEngine;
 
 [System.Serializable]
 public class Crosshairs : MonoBehaviour
 {
     //Be sure to assign a crosshair texture in the Unity Inspector
     public Texture2D crosshairTexture;
     public Rect position;
 
     void Start(){
     }
     /// <summary>
     /// The rect is rebuilt on every GUI pass, so the crosshair stays centred at full texture size
     /// if the screen size changes.
     /// </summary>
     void  OnGUI (){
     	//x and y position of the texture grid on the screen
    	 position = new Rect((Screen.width - crosshairTexture.width) / 2, (Screen.height - crosshairTexture.height) / 2, crosshairTexture.width, crosshairTexture.height);
   	 	
        //draw the texture grid
         GUI.DrawTexture(position, crosshairTexture);
     }
 }
