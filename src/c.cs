/*
 * Steers the object from the Vertical and Horizontal input axes. Vertical moves it along world Y
 * and Horizontal along negative world Z, each at mod units per second. Vertical input also builds
 * pitch and yaw, each clamped to ±15 degrees. Every frame both decay toward zero before being
 * written as the X and Z Euler angles.
 */
using System;
using UnityEngine;
[Serializable]
public class c : MonoBehaviour
{
    public float mod = 0.5f;
    public float pitch;
    public float yaw;

    public void Start()
    {
    }

    public void Update()
    {
        if (Input.GetAxis("Vertical") != 0f)
        {
            float axis = Input.GetAxis("Vertical");
            float y = base.transform.position.y + (Time.deltaTime * this.mod * axis);
            Vector3 position = base.transform.position;
            position.y = y;
            base.transform.position = position;
            if (axis > 0f)
            {
                this.pitch += axis;
                this.pitch = Mathf.Min(this.pitch, 15f);
                this.yaw += axis;
                this.yaw = Mathf.Min(this.yaw, 15f);
            }
            else if (axis < 0f)
            {
                this.pitch += axis;
                this.pitch = Mathf.Max(this.pitch, -15f);
                this.yaw += axis;
                this.yaw = Mathf.Max(this.yaw, -15f);
            }
        }
        if (Input.GetAxis("Horizontal") != 0f)
        {
            float axis = Input.GetAxis("Horizontal");
            float z = base.transform.position.z - (Time.deltaTime * this.mod * axis);
            Vector3 position = base.transform.position;
            position.z = z;
            base.transform.position = position;
            // Horizontal input bleeds off a further tenth of pitch on top of the per-frame
            // twentieth below, so pitch 10 drops to 9 and then to 8.55.
            this.pitch -= this.pitch / 10f;
        }
        this.pitch -= this.pitch / 20f;
        this.yaw -= this.yaw / 15f;
        base.transform.eulerAngles = new Vector3(this.pitch, 0f, this.yaw);
    }

    public void Main()
    {
    }
}
