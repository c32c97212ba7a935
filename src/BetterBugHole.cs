/*
 * Once Activate is called, spawns bug prefabs in waves around the object. Each wave instantiates
 * maxBugsPerWave copies of bugs[currentWave], one per spawn tick, at a random point inside the
 * randomLocation box. Each spawn can add an optional poof effect and a tag. Spawn ticks are spaced
 * a random delayBetweenBugs to twice that many frames apart, and the hole closes itself after the
 * last wave.
 */
using System;
using UnityEngine;
[Serializable]
public class BetterBugHole : MonoBehaviour
{
    public int currentWave;
    public int currentBug;
    public int maxBugsPerWave = 10;
    public GameObject[] bugs;
    public bool holeIsOpen;
    public int delayBetweenBugs = 60;
    public Vector3 randomLocation;
    public GameObject bugHolePoof;
    public string setFlagOfBugsTo = "Enemy";
    private int lastFrame;

    public void Activate()
    {
        this.holeIsOpen = true;
    }

    public void Update()
    {
        if (!this.holeIsOpen)
        {
            return;
        }
        if (this.lastFrame < Time.frameCount)
        {
            // Frame gating: with delayBetweenBugs 60, the next tick falls 60 to 119 frames ahead,
            // because integer Random.Range excludes its maximum.
            this.lastFrame = Time.frameCount + UnityEngine.Random.Range(this.delayBetweenBugs, this.delayBetweenBugs * 2);
        }
        else
        {
            return;
        }
        if (this.currentWave < this.bugs.Length)
        {
            if (this.currentBug < this.maxBugsPerWave)
            {
                // X and Z are centred on the object and Y only goes upward, so randomLocation (4,
                // 2, 4) gives offsets from -2 to 2 sideways and 0 to 2 up.
                Vector3 position = base.transform.position + new Vector3(UnityEngine.Random.Range(-this.randomLocation.x / 2f, this.randomLocation.x / 2f), UnityEngine.Random.Range(0f, this.randomLocation.y), UnityEngine.Random.Range(-this.randomLocation.z / 2f, this.randomLocation.z / 2f));
                if (this.bugHolePoof)
                {
                    UnityEngine.Object.Instantiate(this.bugHolePoof, position, base.transform.rotation);
                }
                GameObject bug = (GameObject)UnityEngine.Object.Instantiate(this.bugs[this.currentWave], position, base.transform.rotation);
                if (this.setFlagOfBugsTo.Length > 0)
                {
                    bug.tag = this.setFlagOfBugsTo;
                }
                this.currentBug++;
                return;
            }
            // A full wave spends one tick only on advancing, so the next wave's first bug appears
            // one tick later.
            this.currentBug = 0;
            this.currentWave++;
            if (this.currentWave >= this.bugs.Length)
            {
                this.holeIsOpen = false;
            }
        }
    }

    public void Main()
    {
    }
}
