/*
 * Moves the object along negative world Z at mod units per second every frame, and destroys it
 * dieTimer seconds after Start through a delayed Invoke of die.
 */
using System;
using UnityEngine;
[Serializable]
public class BadGuyFlightControls : MonoBehaviour
{
    public float dieTimer = 3f;
    public float mod = 0.5f;

    public void Start()
    {
        this.Invoke("die", this.dieTimer);
    }

    public void Update()
    {
        float z = base.transform.position.z - Time.deltaTime * this.mod;
        Vector3 position = base.transform.position;
        position.z = z;
        base.transform.position = position;
    }

    public void die()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void Main()
    {
    }
}
