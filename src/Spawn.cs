/*
 * Spawns theThing here every spawnTime seconds, starting at once.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {
    public float spawnTime = 3;
    public GameObject theThing;
   
	public void Start () {
        InvokeRepeating("spawn", 0, spawnTime);
	}

	public void spawn () {
	    // Integer arguments give whole heights from -10 to 9, because the upper bound is excluded.
	    Instantiate(theThing, new Vector3(transform.position.x, Random.Range(-10, 10), transform.position.z), transform.rotation);
	}
	
}
