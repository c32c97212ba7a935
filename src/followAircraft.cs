/*
 * Chase camera that follows mytarget. Each frame it eases the object toward a point height above
 * and distance behind the target, Lerping at damping times deltaTime. It then turns to face the
 * target using the target's up vector, either smoothly or at once. When isDead is set it stops
 * following and only looks at the target.
 */
using System;
using UnityEngine;
[Serializable]
public class followAircraft : MonoBehaviour
{
    public Transform mytarget;
    public float distance = 3f;
    public float height = 3f;
    public float damping = 5f;
    public bool smoothRotation = true;
    public float rotationDamping = 10f;
    public bool isDead;
    private float avg;
    private float lastframe;
    private float currentframe;
    private float myDelta;

    public void Update()
    {
        if (this.isDead)
        {
            base.transform.LookAt(this.mytarget, this.mytarget.up);
        }
        else
        {
            // TransformPoint puts the offset in the target's local space, so the camera stays
            // behind the target as it turns.
            Vector3 position = this.mytarget.TransformPoint(0f, this.height, -this.distance);
            this.currentframe = Time.realtimeSinceStartup;
            this.myDelta = this.currentframe - this.lastframe;
            this.lastframe = this.currentframe;
            this.avg = (Time.deltaTime + Time.smoothDeltaTime + this.myDelta) * 0.33333f;
            base.transform.position = Vector3.Lerp(base.transform.position, position, Time.deltaTime * this.damping);
            if (this.smoothRotation)
            {
                Quaternion lookRotation = Quaternion.LookRotation(this.mytarget.position - base.transform.position, this.mytarget.up);
                base.transform.rotation = Quaternion.Slerp(base.transform.rotation, lookRotation, Time.deltaTime * this.rotationDamping);
            }
            else
            {
                base.transform.LookAt(this.mytarget, this.mytarget.up);
            }
        }
    }

    public void Main()
    {
    }
}
