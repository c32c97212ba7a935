using UnityEngine;

[System.Serializable]
public class FaceCameraAndSpin : MonoBehaviour {

	//no mesh in the Unity engine will have a tilt of 270 degrees, so we can switch
	//the golder mesh into a hologram by changing its angle to 270;
	
	//UV Animation variables
 	public int uvAnimationTileX = 24; //Here you can place the number of columns of your sheet. 
 	public int uvAnimationTileY = 1; //Here you can place the number of rows of your sheet.
 	public float framesPerSecond = 10.0f; //Here you can adjust the speed of the animation.
 	public int lastIndex; //don't change this.
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	 	UpdateSprite();
	}

	void UpdateSprite() {
	// Frame number from time, wrapped over all tiles. With 24x1 tiles at 10 fps, 3.0 s gives 30,
	// which wraps to 6.
	int index = (int)(Time.time * framesPerSecond);
	index = index % (uvAnimationTileX * uvAnimationTileY);
				
				// The object reorients only when the frame changes, so the random spin changes at
				// animation rate.
				if(index != lastIndex) {
					
			        	Vector3 dir = Camera.main.transform.position - transform.position;
			        	Quaternion rot = Quaternion.LookRotation(dir);
			        	
						// Tilts the camera-facing rotation 270 degrees about the left axis, then
						// adds a random whole-degree yaw from 0 to 179.
						rot *= Quaternion.AngleAxis(270, Vector3.left);
						Quaternion spin = Quaternion.Euler(0, Random.Range(0, 180), 0);
						transform.rotation = rot * spin;
				}
				
				lastIndex = index;
				
				// size of every tile
				Vector2 uvTiling = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
				
				// calculate index
				int x = index % uvAnimationTileX;
				// Rows count from the top, so the v offset is inverted below. With one row the
				// offset is 0.
				int y = index / uvAnimationTileX;
				
				// split into horizontal and vertical index
				
				// build offset
				// v coordinate is the bottom of the image in opengl so we need to invert.
				Vector2 uvOffset = new Vector2 ((x * uvTiling.x), (1.0f - uvTiling.y) - (y * uvTiling.y));
				
				// Using renderer.material gives this object its own material copy, so other
				// sprites keep their offsets.
				renderer.material.SetTextureOffset ("_MainTex", uvOffset);
				renderer.material.SetTextureScale ("_MainTex", uvTiling);
	}
}
