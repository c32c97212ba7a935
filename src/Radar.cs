/*
 * Draws a square radar overlay on the GUI, with a blip for each tagged scene object near a center
 * object. Start places and sizes the square once. Each OnGUI call draws the background, then finds
 * objects by the enemy tag, and by the player tag when friends are shown, and passes each one to
 * drawBlip. drawBlip turns the object's ground-plane offset by the center's yaw and scales it into
 * screen pixels. The enemyFound flag is shared state: the blip pass clears and sets it, and the
 * next OnGUI call reads it to pick the hot background.
 */
using UnityEngine;

[System.Serializable]
public class Radar : MonoBehaviour {
       public Texture blipFriend;
       public Texture blipEnemy;
       public Texture radarBG;
       public Texture radarBGHot;
      public Transform centerObject;
      /// <summary>
      /// Screen pixels per world unit for blip offsets. With the radar width it sets the range: a
      /// 150-pixel radar at 0.3 covers 250 units.
      /// </summary>
      public float mapScale = 0.3f;
      /// <summary>
      /// Radar side as a percent of screen width; the height is set equal to the width.
      /// </summary>
      public int mapSizePercent = 15;
      public bool checkAIscript = false;
      
      public string enemyTag= "Enemy";
       public string playerTag= "Player";
      public GameObject[] gos;
      
      public bool showFriends=false;
      public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
    
           private float mapWidth; //Width of radar on screen
      private float mapHeight; //height of radar on screen
      private Vector2 mapCenter; //Center of Radar on screen
      public Vector2 mapCenterCustom;
      public bool enemyFound = false; //Enemy or not found on radar
      public Vector2 mapCenterOffset;

    //Start
       public virtual void Start () {
       setMapLocation();
       }

       //OnGUI
       public virtual void OnGUI () {
       
         gos = GameObject.FindGameObjectsWithTag(enemyTag);

            // The flag still holds the result of the previous blip pass, because
            // DrawBlipsForEnemies clears and recomputes it only after this background is drawn.
            if(enemyFound)
            {
              GUI.color = Color.black;
                GUI.DrawTexture(new Rect(mapCenter.x-mapWidth/2, mapCenter.y-mapHeight/2,  mapWidth, mapHeight), radarBGHot);
            }
            else{
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(mapCenter.x-mapWidth/2, mapCenter.y-mapHeight/2,  mapWidth, mapHeight), radarBG);
            }

            DrawBlipsForEnemies();
       }
      
       //drawBlip
       public virtual void drawBlip (object go, object aTexture, object isEnemy) 
       {
                // go, aTexture and isEnemy arrive as object and are cast, so they must be a
                // GameObject, a Texture and a boxed bool, or the casts throw.
                var centerPosition = centerObject.position;

            //position of object relative to center:
            var posObject = ((GameObject)go).transform.position;

            //Distance from player
            float distanceFromObject = Vector3.Distance( centerPosition, posObject);  
            //distance from object to center of grid
            float cObjectX = centerObject.transform.position.x-posObject.x;
            // The direction uses only x and z, running from object to center, so height never
            // changes the bearing; the distance above does include height.
            float cObjectY = centerObject.transform.position.z-posObject.z;
            
            //Direction of Object relative to center object (as a number between 0-360), subtract object's eulers from centerobject eulers
            float angleObject = (Mathf.Atan2(cObjectX,cObjectY)*Mathf.Rad2Deg)  -270-centerObject.eulerAngles.y;

            //Object x,y depending if outside radar grid
            float objectCX = distanceFromObject*Mathf.Cos(angleObject * Mathf.Deg2Rad);
            // With center yaw 0, an object on +z gives atan2(0,-d)=180 and an angle of -90, so x=0
            // and y=-d. GUI y grows downward, so the blip appears above center. An object on +x
            // gives -90, then -360, so its blip appears to the right.
            float objectCY = distanceFromObject*Mathf.Sin(angleObject * Mathf.Deg2Rad);
            
            //positon with map scale
            objectCX = objectCX*mapScale;
            objectCY = objectCY*mapScale;
            
            //Check if outside grid
            if (distanceFromObject <= (mapWidth*0.5f)/mapScale)
            {
             // Objects farther than half the radar width in world units are skipped, not clamped
             // to the edge.
             if ((bool)isEnemy) enemyFound = true;
                GUI.color = Color.white;
                // The 8x8 blip's top-left corner, not its middle, sits at the offset point.
                GUI.DrawTexture(new Rect(mapCenter.x + objectCX, mapCenter.y + objectCY, 8, 8), (Texture)aTexture);
                
           }
       }

      //Blips
       public virtual void DrawBlipsForEnemies() 
       {
            // Cleared first so the flag reflects only enemies drawn in this pass.
            enemyFound = false;
      gos = GameObject.FindGameObjectsWithTag(enemyTag);
         foreach (GameObject go in gos)
         {
             drawBlip(go, blipEnemy, true);
         }
      if(showFriends)
      {
             gos = GameObject.FindGameObjectsWithTag(playerTag);
             foreach (GameObject go in gos)
         {
             // Leaves out the center object itself when it carries the player tag.
             if(centerObject != go.transform)
             drawBlip(go, blipFriend, false);
         }
         }
    }
        //setMapLocation
        public virtual void setMapLocation()
        {
        // A 1280-pixel-wide screen at 15 percent gives a 192-pixel square.
        mapWidth = Screen.width * mapSizePercent / 100f;
        mapHeight = mapWidth;


        // Each preset puts the square's middle half a side in from the chosen edges, so the whole
        // square stays on screen.
        if (radarLocation == radarLocationValues.topLeft) mapCenter = new Vector2(mapWidth / 2, mapHeight / 2);
        else if (radarLocation == radarLocationValues.topCenter) mapCenter = new Vector2(Screen.width / 2, mapHeight / 2);
        else if (radarLocation == radarLocationValues.topRight) mapCenter = new Vector2(Screen.width - mapWidth / 2, mapHeight / 2);

        else if (radarLocation == radarLocationValues.middleLeft) mapCenter = new Vector2(mapWidth / 2, Screen.height / 2);
        else if (radarLocation == radarLocationValues.middleCenter) mapCenter = new Vector2(Screen.width / 2, Screen.height / 2);
        else if (radarLocation == radarLocationValues.middleRight) mapCenter = new Vector2(Screen.width - mapWidth / 2, Screen.height / 2);

        else if (radarLocation == radarLocationValues.bottomLeft) mapCenter = new Vector2(mapWidth / 2, Screen.height - mapHeight / 2);
        else if (radarLocation == radarLocationValues.bottomCenter) mapCenter = new Vector2(Screen.width / 2, Screen.height - mapHeight / 2);
        else if (radarLocation == radarLocationValues.bottomRight) mapCenter = new Vector2(Screen.width - mapWidth / 2, Screen.height - mapHeight / 2);

        else if (radarLocation == radarLocationValues.custom) mapCenter = mapCenterCustom;

        // The offset is added whichever location was chosen, custom included.
        mapCenter.x += mapCenterOffset.x;
        mapCenter.y += mapCenterOffset.y;
        }

    //Main
       public virtual void Main () {}
}
