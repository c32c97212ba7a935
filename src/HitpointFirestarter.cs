/*
 * Once damage pushes hitPoints below zero, spawns the fire object and turns the material black;
 * onFire stops this from happening again.
 */
using UnityEngine;

[System.Serializable]
public class HitpointFirestarter : MonoBehaviour
{
	
	public float hitPoints = 20;
	public GameObject fire;
	public bool onFire = false;


	public  void ApplyDamage(float damage)
	{
		hitPoints -= damage;
		if (hitPoints < 0)
		{
			
			if (!onFire){
				onFire = true;				
				Instantiate(fire, transform.position, transform.rotation);
				renderer.material.color = Color.black;
			}
		}
	}
}
