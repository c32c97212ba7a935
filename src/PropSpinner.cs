using UnityEngine;

[System.Serializable]
public class PropSpinner : MonoBehaviour
{
	public float rotateSpeed;
	public float autoRotate;
	
	public  void LateUpdate()
	{
		
		// Reads and writes local angles, with X and Y forced to zero. rotateSpeed is in degrees
		// per second.
		float z = transform.localEulerAngles.z;
		z += rotateSpeed * Time.deltaTime;
		
		transform.localEulerAngles = new Vector3(0, 0, z);

	}
}
