/*
 * Destroys the object once accumulated damage drives hitPoints below zero, leaving an optional
 * particle poof and a hole scaled uniformly by embiggenAmount.
 */
using UnityEngine;

[System.Serializable]
public class HitpointDetonator : MonoBehaviour
{
	
	public float hitPoints = 5;
	public float embiggenAmount = 1;
	public GameObject deadHole;
	public ParticleEmitter deadPoof;
	
	public  void ApplyDamage(float damage)
	{
		hitPoints -= damage;
		// The test is strictly below zero, so with 5 hit points, damage totalling exactly 5 does
		// not detonate.
		if (hitPoints < 0)
		{
			
			if (deadPoof != null) Instantiate(deadPoof, transform.position, transform.rotation); 
			if (deadHole != null) {
				GameObject hole = Object.Instantiate(deadHole, transform.position, transform.rotation) as GameObject;
				if (hole != null) hole.transform.localScale = new Vector3(embiggenAmount,embiggenAmount,embiggenAmount);
			}
			Destroy (gameObject,0);
			
		}
	}
}
