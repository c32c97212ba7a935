using UnityEngine;

[System.Serializable]
public class Fly : MonoBehaviour
{
	// Set by Shield when the shield is destroyed.
	public bool isDead;
}
