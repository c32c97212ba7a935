using UnityEngine;

[System.Serializable]
public class QuadWalker : MonoBehaviour
{
	public Transform legs;
	public int currentPivot;
	public int pivotY = -1;
	public float offsetTime;
	public float speed;

// Use this for initialization
public  void Start () 
{
		// The int overload gives a whole-number phase from 0 to 9, so walkers sway out of step.
		offsetTime = Random.Range(0,10);
	}

// Update is called once per frame
public  void Update () 
{
		// Legs sway ±5 degrees about Y, and speed scales the rate.
		legs.localRotation = Quaternion.Euler(new Vector3( 0,  5*Mathf.Sin(20 * speed* Time.time +  offsetTime), 0 ));

	}
}
