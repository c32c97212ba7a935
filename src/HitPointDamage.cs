/*
 * Tracks an object's hit points and reacts to each ApplyDamage call while it is still alive. It
 * stuns and retargets a BuzzBot, plays a pain animation, spawns debris at the last hit point and
 * subtracts the damage. At zero or below it informs the GameBrain, then leaves a dead body, plays
 * a death animation or bursts smoke, destroying the object in every case but the animation one. A
 * hit that does not kill only plays the pain sound. Calling hitLocation before ApplyDamage places
 * the effects at the point of impact.
 */
using UnityEngine;

[System.Serializable]
public class HitPointDamage : MonoBehaviour
{
	public GameObject GB;
	public GameBrain mind;
	
	public float hitPoints = 100;
	public float experienceWorth;

	public GameObject chunk;
	public GameObject deadBody;
	public GameObject smokeTrail;

	public Vector3 lastHitLocation = Vector3.zero;

	public int queueTextLine = 0;


	public bool pokeBrain = true;

	public GameObject thingItDrops;

	public bool attachHoleToParent = false;
	public Animation useDeathAnimation = null;
	public Component usePainAnimation = null;
	public GameObject destroyParent;

	public AudioSource painSound;
	public BuzzBot buzzBot;

	public void Start () 
	{
		// The component is looked up by type name only when none was assigned in the inspector.
		if (!buzzBot) buzzBot = gameObject.GetComponent("BuzzBot") as BuzzBot;
	}

	public void hitLocation(Vector3 location) {
		lastHitLocation = location;
	}

	public void ApplyDamage( float damage )
	{
		// Once hitPoints is at or below zero, further damage is ignored, so the death branch runs
		// at most once.
		if (hitPoints > 0) {
		if (buzzBot) {
		buzzBot.stun += 1;
		buzzBot.enemyTag = "Player";
		buzzBot.target = GameObject.FindWithTag("Player");
		}

		if (usePainAnimation) {
				usePainAnimation.animation.Play("Attack");
				foreach (AnimationState animationState in usePainAnimation.animation) {
				    animationState.speed = 4f;
				}
			}
		
		// A zero vector means no location was reported, so the effects fall back to the object's
		// own position.
		if (lastHitLocation == Vector3.zero)
		lastHitLocation = transform.position;
		
			if (chunk != null) 
				{
				Instantiate(chunk,lastHitLocation,transform.rotation);
				}
			
			if (smokeTrail) {
				GameObject myTrail = Instantiate(smokeTrail,lastHitLocation,transform.rotation) as GameObject;
				  myTrail.transform.parent = gameObject.transform;
		
			}
			hitPoints -= damage;
			if ( hitPoints <= 0 )
			{
				if (pokeBrain && mind) {
				mind.SendMessage("Poke",transform.position, SendMessageOptions.DontRequireReceiver);
				}
					if (mind) mind.boostExperienceLevel((int)experienceWorth);
					if (mind && queueTextLine > 0) {
						mind.addLineToQueue(queueTextLine);
						mind.addLineToQueue(queueTextLine+1);
					}

				if (deadBody != null) {
					GameObject myHole = Instantiate(deadBody, transform.position, transform.rotation) as GameObject;	
					if (attachHoleToParent) myHole.transform.parent = gameObject.transform.root;
						if (destroyParent != null) Destroy(destroyParent,0);
						else Destroy ( gameObject,0);
					} else if (useDeathAnimation != null) {
						useDeathAnimation.Play("Death");
						useDeathAnimation.tag = "Husk";
						
						foreach (AnimationState animationState in  useDeathAnimation.animation) {
						    animationState.speed = 1f;
						}
					
					} else {
					
					if (smokeTrail) {
						for (int i = 0; i < 10; i ++) {
				Instantiate(smokeTrail,lastHitLocation,transform.rotation);		
				}		
		}
					
		
					if (destroyParent != null) Destroy(destroyParent,0);
					else Destroy ( gameObject,0);
				}
		} else if (painSound) {
		if (!painSound.isPlaying) painSound.Play();
		}
		// Cleared so that a later hit with no reported location uses the object's position instead
		// of a stale one.
		lastHitLocation = Vector3.zero;
		} 
	}
}
