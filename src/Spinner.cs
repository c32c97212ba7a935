/*
 * Spins the object about its Y Euler angle each late frame while active, at rotateSpeed degrees
 * per second, keeping the current X and Z angles.
 */
using UnityEngine;

[System.Serializable]
public class Spinner : MonoBehaviour {

    public float rotateSpeed;
    public float autoRotate;
    public bool isActive = true;

    private float startX;
    private float startZ;

    public void LateUpdate( ) {
        if (!isActive) return;

        float y = transform.eulerAngles.y;

        startZ = transform.eulerAngles.z;
        startX = transform.eulerAngles.x;

        // Scaling by frame time keeps the speed frame-rate independent: 90 over a 0.5-second frame
        // adds 45 degrees.
        y += rotateSpeed * Time.deltaTime;

        transform.eulerAngles = new Vector3(startX, y, startZ);
    }

    public void Activate ( ) {
        isActive = true;
    }
}
