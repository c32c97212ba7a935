/*
 * Drives a swimming enemy that hunts the nearest object tagged enemyTag. Start can freeze it and
 * poll unfreeze once a second to wake it when the target is in view. Update then handles stun
 * frames, target acquisition, vertical motion (bobbing above the ground or matching the target's
 * height) and steering. Within radarDistance it re-aims now and then with random error, and moves
 * forward unless a wall lies within aheadSpace. Depending on distance it then strikes and
 * retreats, hisses and lunges, or swims. comeback ends a retreat, and resetTags swaps which tag it
 * hunts.
 */
using System;
using UnityEngine;
[Serializable]
public class BuzzBot : MonoBehaviour
{
    public GameObject target;
    public bool freezeUntilVisible = true;
    public float rotationSpeed = 1f;
    public bool resetWhenEmpty;
    public string enemyTag = "Player";
    public float minHeight = 4f;
    public float maxHeight = 10f;
    public bool goingDown = true;
    public float forwardSpeed = 20f;
    public float verticalSpeed = 5f;
    public float courseCorrectSecs = 3f;
    public float courseCorrectionError = 3f;
    public float radarDistance = 100f;
    /// <summary>
    /// Time.time after which Update may pick a new heading. A course-correction frame only turns
    /// and then returns without moving.
    /// </summary>
    private float nextCourseCorrectionAt;
    /// <summary>
    /// Heading the object Slerps toward. It is set by course corrections, wall avoidance and the
    /// retreat after a strike.
    /// </summary>
    private Quaternion nextRotation;
    /// <summary>
    /// Zero replaces the strike and challenge logic with a simple slow turn near ground. Start
    /// warns when this exceeds aheadSpace.
    /// </summary>
    public float attackDistance;
    public float challengeDistance = 7f;
    /// <summary>
    /// Horizontal distance to the target. It is updated only while attackDistance is nonzero.
    /// </summary>
    public float actualDistance;
    /// <summary>
    /// True from a strike until comeback. While set, it blocks course correction and further
    /// attacks.
    /// </summary>
    public bool runAway;
    public GameObject goHomeToHere;
    public float waitTime = 2f;
    public bool bobs = true;
    public TripodCam passAlongTarget;
    private GameObject lastTarget;
    public GameObject projectile;
    public float aheadSpace = 10f;
    public AudioSource hissSound;
    /// <summary>
    /// Starts true, so the hiss plays only after a target change or a comeback rearms it.
    /// </summary>
    public bool soundEffectSpent = true;
    public bool frozen;
    public float autoFireDistance;
    public GenericProjectileWeapon gun;
    public LayerMask groundLayer;
    public float animationSpeed;
    /// <summary>
    /// Number of Update frames to skip. It counts down by one each frame.
    /// </summary>
    public int stun;

    public void Start()
    {
        if (this.attackDistance > this.aheadSpace)
        {
            print("AttackDistance (" + this.attackDistance + ") has to be less than aheadSpace (" + this.aheadSpace + ") or the enemy can run up against the wall and get stuck.");
        }
        // Looks up an AudioSource on this same object. Without one, hissSound is null and the hiss
        // is skipped.
        this.hissSound = (AudioSource)base.transform.GetComponent("AudioSource");
        if (this.freezeUntilVisible)
        {
            this.frozen = true;
            // Polls every second from now on. Nothing here cancels the repeat, so the object
            // freezes again whenever the view becomes blocked.
            this.InvokeRepeating("unfreeze", 0f, 1f);
        }
        // Every clip's playback speed is set to animationSpeed, and this is repeated after each
        // later Play.
        this.animation.Play("Swim");
        foreach (AnimationState animationState in this.animation)
        {
            animationState.speed = this.animationSpeed;
        }
    }

    public void unfreeze()
    {
        if (this.target && this.freezeUntilVisible)
        {
            RaycastHit raycastHit;
            // The line starts three units ahead along forward. The target counts as visible when
            // the first hit's root object carries the target's tag. If the line hits nothing,
            // frozen is left as it was.
            if (Physics.Linecast(base.transform.position + base.transform.forward * 3f, this.target.transform.position, out raycastHit))
            {
                if (raycastHit.transform.root.gameObject.tag != this.target.tag)
                {
                    this.frozen = true;
                    return;
                }
                this.frozen = false;
            }
        }
    }

    public void Update()
    {
        // While stunned the object does nothing at all, not even retargeting.
        if (this.stun > 0)
        {
            this.stun--;
            return;
        }
        this.stun = 0;
        // A new target is searched for only when none is held. A held target is therefore kept
        // even if a closer one appears, until it is destroyed.
        if (!this.target)
        {
            this.targetClosestEnemy();
            // Each newly acquired target is relayed to passAlongTarget. The first target is passed
            // on without rearming the hiss, and each later change rearms it.
            if (this.passAlongTarget)
            {
                if (this.lastTarget)
                {
                    if (this.target != this.lastTarget)
                    {
                        this.soundEffectSpent = false;
                        this.lastTarget = this.target;
                        if (this.target)
                        {
                            this.passAlongTarget.setTarget(this.target);
                        }
                    }
                }
                else if (this.target)
                {
                    this.lastTarget = this.target;
                    this.passAlongTarget.setTarget(this.target);
                }
            }
        }
        // A frozen object still retargets but neither moves nor turns.
        if (this.frozen)
        {
            return;
        }
        RaycastHit raycastHit;
        // Bobbing works as in Bob: down to minHeight above the groundLayer hit and up to
        // maxHeight, at twice verticalSpeed.
        if (this.bobs)
        {
            if (Physics.Raycast(base.transform.position, -Vector3.up, out raycastHit, float.PositiveInfinity, this.groundLayer.value))
            {
                if (this.goingDown)
                {
                    if (base.transform.position.y >= raycastHit.point.y + this.minHeight)
                    {
                        base.transform.Translate(Vector3.up * -this.verticalSpeed * 2f * Time.deltaTime);
                    }
                    else
                    {
                        float y = raycastHit.point.y + this.minHeight;
                        Vector3 position = base.transform.position;
                        position.y = y;
                        base.transform.position = position;
                        this.goingDown = false;
                    }
                }
                else if (base.transform.position.y <= raycastHit.point.y + this.maxHeight)
                {
                    base.transform.Translate(Vector3.up * this.verticalSpeed * 2f * Time.deltaTime);
                }
                else
                {
                    float y = raycastHit.point.y + this.maxHeight;
                    Vector3 position = base.transform.position;
                    position.y = y;
                    base.transform.position = position;
                    this.goingDown = true;
                }
            }
        }
        else if (this.target)
        {
            // Without bobbing, it closes the height gap to the target at verticalSpeed. A 0.1-unit
            // dead band keeps it from oscillating around the target's height.
            float heightDifference = this.target.transform.position.y - base.transform.position.y;
            if (Mathf.Abs(heightDifference) > 0.1f)
            {
                base.transform.Translate(Vector3.up * this.verticalSpeed * Mathf.Sign(heightDifference) * Time.deltaTime);
            }
        }
        if (this.target)
        {
            // All steering and attacking needs the target inside radarDistance. Out of range the
            // object only moves vertically.
            if (this.radarDistance > Vector3.Distance(this.target.transform.position, base.transform.position))
            {
                Vector3 toTarget = this.target.transform.position - base.transform.position;
                Quaternion targetRotation = default(Quaternion);
                if (toTarget != Vector3.zero)
                {
                    targetRotation = Quaternion.LookRotation(toTarget);
                    // Every courseCorrectSecs the heading is re-aimed at the target with up to
                    // courseCorrectionError degrees of random error per axis, for example ±3
                    // degrees of yaw. Pitch and roll are then zeroed so only yaw remains. That
                    // frame only turns and returns, skipping forward motion and the attack checks.
                    if (!this.runAway && this.nextCourseCorrectionAt < Time.time)
                    {
                        this.nextCourseCorrectionAt = Time.time + this.courseCorrectSecs;
                        this.nextRotation = targetRotation * Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-this.courseCorrectionError, this.courseCorrectionError), UnityEngine.Random.Range(-this.courseCorrectionError, this.courseCorrectionError), UnityEngine.Random.Range(-this.courseCorrectionError, this.courseCorrectionError)));
                        Vector3 eulerAngles = this.nextRotation.eulerAngles;
                        eulerAngles.x = 0f;
                        this.nextRotation.eulerAngles = eulerAngles;
                        Vector3 eulerAngles2 = this.nextRotation.eulerAngles;
                        eulerAngles2.z = 0f;
                        this.nextRotation.eulerAngles = eulerAngles2;
                        base.transform.rotation = Quaternion.Slerp(base.transform.rotation, this.nextRotation, Time.deltaTime * this.rotationSpeed);
                        return;
                    }
                }
                RaycastHit wallHit;
                Vector3 forward = base.transform.forward;
                // Moves forward only when no groundLayer surface lies within aheadSpace ahead.
                // Otherwise it stays put and takes a heading turned about Y, signed and scaled by
                // the Y component of the negated cross product of forward and the wall normal. A
                // normal 45 degrees off straight back gives a turn of about 64 degrees.
                if (!Physics.Raycast(base.transform.position, forward, out wallHit, this.aheadSpace, this.groundLayer.value))
                {
                    base.transform.Translate(Vector3.forward * this.forwardSpeed * Time.deltaTime);
                }
                else
                {
                    Vector3 turnAxis = -Vector3.Cross(forward, wallHit.normal);
                    this.nextRotation = base.transform.rotation * Quaternion.Euler(0f, turnAxis.y * -90f, 0f);
                }
                // This Slerp runs on every non-correction frame, so the object keeps easing toward
                // nextRotation whether it moved or not.
                base.transform.rotation = Quaternion.Slerp(base.transform.rotation, this.nextRotation, Time.deltaTime * this.rotationSpeed);
                if (!this.runAway)
                {
                    // With no attack range, an object without passAlongTarget yaws at 15 degrees
                    // per second while ground lies within max(10, forwardSpeed) ahead. With
                    // forwardSpeed 20, that look-ahead is 20.
                    if (this.attackDistance == 0)
                    {
                        if (!this.passAlongTarget && Physics.Raycast(base.transform.position, base.transform.forward, out raycastHit, Mathf.Max(10f, this.forwardSpeed), this.groundLayer.value))
                        {
                            base.transform.Rotate(Vector3.up * 15f * Time.deltaTime);
                        }
                    }
                    else
                    {
                        // Distance is measured in the horizontal plane by copying this object's
                        // height onto the target point.
                        Vector3 targetPosition = this.target.transform.position;
                        targetPosition.y = base.transform.position.y;
                        this.actualDistance = Vector3.Distance(targetPosition, base.transform.position);
                        // Inside attackDistance, only objects tagged Enemy strike. They start a
                        // retreat lasting 1 to waitTime seconds, swim, and snap to a heading yawed
                        // randomly by up to 45 degrees either way. They then fire the projectile
                        // and the gun once.
                        if (this.attackDistance > this.actualDistance)
                        {
                            if (base.gameObject.tag == "Enemy")
                            {
                                this.runAway = true;
                                this.bobs = true;
                                this.animation.Play("Swim");
                                foreach (AnimationState animationState in this.animation)
                                {
                                    animationState.speed = this.animationSpeed;
                                }
                                this.Invoke("comeback", UnityEngine.Random.Range(1f, this.waitTime));
                                targetRotation.x = 0f;
                                targetRotation.z = 0f;
                                this.nextRotation = targetRotation * Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(-45, 45), 0f));
                                base.transform.rotation = this.nextRotation;
                                if (this.projectile)
                                {
                                    // The projectile spawns unrotated, midway between this object
                                    // and the target.
                                    Vector3 spawnPosition = (this.target.transform.position - base.transform.position) * 0.5f + base.transform.position;
                                    UnityEngine.Object.Instantiate(this.projectile, spawnPosition, Quaternion.identity);
                                }
                                if (this.gun)
                                {
                                    this.gun.Fire();
                                }
                            }
                        }
                        else if (this.challengeDistance > this.actualDistance)
                        {
                            // Between attackDistance and challengeDistance it hisses once per
                            // arming. If no groundLayer surface blocks the line to the target, it
                            // turns toward the target, stops bobbing and plays Attack.
                            if (!this.runAway && this.target)
                            {
                                if (!this.soundEffectSpent)
                                {
                                    if (this.hissSound)
                                    {
                                        this.hissSound.Play();
                                    }
                                    this.soundEffectSpent = true;
                                }
                                float targetDistance = Vector3.Distance(this.target.transform.position, base.transform.position);
                                Vector3 targetDirection = this.target.transform.position - base.transform.position;
                                if (!Physics.Raycast(base.transform.position, targetDirection, targetDistance, this.groundLayer.value))
                                {
                                    Quaternion lungeRotation = Quaternion.LookRotation(targetDirection);
                                    // A fixed rate of 10 turns ten times faster than the default
                                    // rotationSpeed. Forward motion on later frames carries it at
                                    // the target.
                                    base.transform.rotation = Quaternion.Slerp(base.transform.rotation, lungeRotation, Time.deltaTime * 10f);
                                    this.bobs = false;
                                    this.animation.Play("Attack");
                                    foreach (AnimationState animationState in this.animation)
                                    {
                                        animationState.speed = this.animationSpeed;
                                    }
                                }
                            }
                        }
                        else if (!this.animation.IsPlaying("Swim"))
                        {
                            // Farther out, Swim is restarted only when it is not already playing,
                            // so the clip is not reset every frame.
                            this.animation.Play("Swim");
                        }
                    }
                }
            }
        }
        else if (this.resetWhenEmpty && this.bobs)
        {
            // With no target and resetWhenEmpty set, a bobbing object eases back to the identity
            // rotation.
            Quaternion homeRotation = Quaternion.AngleAxis(0f, Vector3.up);
            base.transform.rotation = Quaternion.Slerp(base.transform.rotation, homeRotation, Time.deltaTime * this.rotationSpeed);
        }
    }

    /// <summary>
    /// Invoked after a strike. It clears the retreat so course correction resumes, and rearms the
    /// hiss.
    /// </summary>
    public void comeback()
    {
        this.runAway = false;
        this.soundEffectSpent = false;
    }

    /// <summary>
    /// Copies the root's tag onto this transform and hunts the opposite side. Any other tag leaves
    /// enemyTag unchanged.
    /// </summary>
    public void resetTags()
    {
        base.transform.tag = base.transform.root.tag;
        if (base.transform.tag == "Enemy")
        {
            this.enemyTag = "Player";
            return;
        }
        if (base.transform.tag == "Player")
        {
            this.enemyTag = "Enemy";
        }
    }

    /// <summary>
    /// Picks the nearest enemyTag object strictly closer than radarDistance. If none qualifies and
    /// no target is held, it falls back to goHomeToHere.
    /// </summary>
    public void targetClosestEnemy()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(this.enemyTag);
        if (enemies.Length != 0)
        {
            GameObject closest = null;
            float closestDistance = this.radarDistance;
            for (int i = 0; i < enemies.Length; i++)
            {
                Vector3 enemyPosition = enemies[i].transform.position;
                float distance = Vector3.Distance(enemyPosition, base.transform.position);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closest = enemies[i];
                }
            }
            if (closest)
            {
                this.target = closest;
            }
        }
        if (!this.target && this.goHomeToHere)
        {
            this.target = this.goHomeToHere;
        }
    }

    /// <summary>
    /// Straight-line distance to myTarget, which must not be null.
    /// </summary>
    public float distanceTo(GameObject myTarget)
    {
        return Vector3.Distance(base.transform.position, myTarget.transform.position);
    }

    public void Main()
    {
    }
}
