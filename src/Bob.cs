/*
 * Makes the object bob above whatever the downward ray hits in layerMask. It moves down until it
 * is minHeight above the hit point, then up until it is maxHeight above, then reverses. goingDown
 * keeps the direction between frames, and if the ray hits nothing the object stays still.
 */
using System;
using UnityEngine;
[Serializable]
public class Bob : MonoBehaviour
{
    public LayerMask layerMask;
    public float verticalSpeed = 4f;
    public bool goingDown = true;
    public float minHeight = 3f;
    public float maxHeight = 30f;

    public void Start()
    {
    }

    public void Update()
    {
        RaycastHit raycastHit;
        if (Physics.Raycast(base.transform.position, -Vector3.up, out raycastHit, float.PositiveInfinity, this.layerMask.value))
        {
            if (this.goingDown)
            {
                if (base.transform.position.y >= raycastHit.point.y + this.minHeight)
                {
                    // Moves at twice verticalSpeed. Translate uses local axes, so a tilted object
                    // moves along its own up.
                    base.transform.Translate(Vector3.up * -this.verticalSpeed * 2f * Time.deltaTime);
                    return;
                }
                // Any overshoot is clamped to the exact limit before reversing, so the height
                // stays in bounds even after a long frame.
                float y = raycastHit.point.y + this.minHeight;
                Vector3 position = base.transform.position;
                position.y = y;
                base.transform.position = position;
                this.goingDown = false;
                return;
            }
            else
            {
                if (base.transform.position.y <= raycastHit.point.y + this.maxHeight)
                {
                    base.transform.Translate(Vector3.up * this.verticalSpeed * 2f * Time.deltaTime);
                    return;
                }
                float y = raycastHit.point.y + this.maxHeight;
                Vector3 position = base.transform.position;
                position.y = y;
                base.transform.position = position;
                this.goingDown = true;
            }
        }
    }

    public void Main()
    {
    }
}
