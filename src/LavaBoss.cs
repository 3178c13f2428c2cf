/*
 * Once a Ship enters the boss's trigger, moves a lobster child through a loop of set points: left,
 * turn, breathe fire, right, turn, breathe fire, and after every numRoundsBeforeVertPhase rounds a
 * detour to the middle to rise and sink while spinning. Each state moves with MoveTowards or
 * RotateTowards and advances when the local position or rotation equals the target; both calls
 * land exactly on the target, and Unity's == is approximate, so those checks are met. The turning
 * and fire states tell left from right by which turn point the lobster stands on. The shooting
 * flag allows aimed bullets only while the lobster moves.
 */
using UnityEngine;

public class LavaBoss: Boss
{
    public GameObject lobster;
    public GameObject fireEmitter;

    //Destination Transforms
    public Transform turnPointL;
    public Transform turnPointR;
    public Transform lowerMiddlePoint;
    public Transform upperMiddlePoint;

    //Rotation settings
    public float turnSpeed = 50f;
    public float moveSpeed = 20f;
    public float fireSpeed = 20f;
    public float rotationSpeed = 50f;

    //Vertical Movement Settings
    public float riseSpeed= 10f;
    public float sinkSpeed = 10f;

    //The lobster's default rotation. Used for turning
    private Quaternion defaultRotation;
    private Quaternion invertedRotation;
    private Quaternion fireDefaultRotation;
    private Quaternion fireTargetRotation;

    /// <summary>
    /// Set by the trigger; bullets are fired only while it is non-null.
    /// </summary>
    private Actor ship;

    enum State 
    {
        idle, goingLeft, turning, fire, goingRight, goingMiddle, rising, sinking
    }

    private bool shooting;

    private int horizontalMovementsCompleted = 0;
    public int numRoundsBeforeVertPhase = 1;

    private State state = State.idle;

    public override void OnStart()
    {
        // The emitter starts hidden, and its start angle is kept so each burst begins from it.
        // Each burst sweeps it to the angle that turns its x axis to up, in the screen plane.
        fireEmitter.SetActive(false);
        fireDefaultRotation = fireEmitter.transform.localRotation;
        fireTargetRotation.SetFromToRotation(Vector3.right, Vector3.up);
        
        // invertedRotation is the lobster's start pose, and defaultRotation looks along the
        // reverse of its forward with up kept.
        invertedRotation = lobster.transform.localRotation;
        defaultRotation.SetLookRotation(-1 * lobster.transform.forward, Vector3.up);
    }

    public override void OnUpdate()
    {
        switch(state)
        {
            case State.idle:
                break;
            case State.goingLeft:
                lobster.transform.localPosition = Vector3.MoveTowards(lobster.transform.localPosition, turnPointL.localPosition, Time.deltaTime * moveSpeed);
                if (lobster.transform.localPosition == turnPointL.localPosition)
                {
                    // The one-degree nudge keeps the coming turn off the exact half-turn, where
                    // RotateTowards has no set direction, and its sign picks the side the lobster
                    // swings through.
                    lobster.transform.Rotate(Vector3.up, -1);
                    state = State.turning;
                    // No bullets are fired during the turn or the fire breath.
                    shooting = false;
                }
                break;
            case State.goingRight: 
                lobster.transform.localPosition = Vector3.MoveTowards(lobster.transform.localPosition, turnPointR.localPosition, Time.deltaTime * moveSpeed);
                if (lobster.transform.localPosition == turnPointR.localPosition)
                {
                    lobster.transform.Rotate(Vector3.up, 1);
                    state = State.turning;
                    shooting = false;
                }
                break;
            case State.turning:
                // At the left point the lobster turns to defaultRotation and at the right point
                // back to invertedRotation; reaching either target starts the fire breath.
                if (lobster.transform.localPosition == turnPointL.localPosition)
                {
                    lobster.transform.localRotation = Quaternion.RotateTowards(lobster.transform.localRotation, defaultRotation, Time.deltaTime * turnSpeed);
                    if (lobster.transform.localRotation == defaultRotation)
                    {
                        state = State.fire;
                        shooting = false;
                    }
                }
                else if (lobster.transform.localPosition == turnPointR.localPosition)
                {
                    lobster.transform.localRotation = Quaternion.RotateTowards(lobster.transform.localRotation, invertedRotation, Time.deltaTime * turnSpeed);
                    if (lobster.transform.localRotation == invertedRotation)
                    {
                        state = State.fire;
                        shooting = false;
                    }
                }
                else
                {
                    Debug.LogWarning("Lobster is turning while not at turning-position!");
                }
                break;
            case State.fire:
                fireEmitter.SetActive(true);
                // Sweeps the emitter toward fireTargetRotation at fireSpeed degrees per second. On
                // arrival the emitter is hidden and snapped back to its start angle for the next
                // burst.
                fireEmitter.transform.localRotation = Quaternion.RotateTowards(fireEmitter.transform.localRotation, fireTargetRotation, Time.deltaTime * fireSpeed);
                if (fireEmitter.transform.localRotation == fireTargetRotation)
                {
                    fireEmitter.SetActive(false);
                    fireEmitter.transform.localRotation = fireDefaultRotation;
                    if (lobster.transform.localPosition == turnPointL.localPosition)
                    {
                        state = State.goingRight;
                        shooting = true;
                    }
                    else if (lobster.transform.localPosition == turnPointR.localPosition)
                    {
                        // A round ends with the fire breath at the right point. With
                        // numRoundsBeforeVertPhase 2, round 1 goes back left and round 2 goes to
                        // the middle. The value must be positive, because zero makes the integer
                        // modulo throw.
                        horizontalMovementsCompleted += 1;
                        if (horizontalMovementsCompleted % numRoundsBeforeVertPhase == 0)
                        {
                            state = State.goingMiddle;
                            shooting = true;
                        }
                        else 
                        {
                            state = State.goingLeft;
                            shooting = true;
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Lobster finished spitting fire but is not in turning-position!");
                    }

                }
                break;
            case State.goingMiddle:
                lobster.transform.localPosition = Vector3.MoveTowards(lobster.transform.localPosition, lowerMiddlePoint.localPosition, Time.deltaTime * moveSpeed);
                if (lobster.transform.localPosition == lowerMiddlePoint.localPosition)
                {
                    Debug.Log( "Reached middle");
                    state = State.rising;
                    shooting = true;
                }
                break;
            case State.rising:
                // Rises to upperMiddlePoint, spinning around up at rotationSpeed on every frame it
                // has not yet arrived; sinking returns to lowerMiddlePoint the same way.
                lobster.transform.localPosition = Vector3.MoveTowards(lobster.transform.localPosition, upperMiddlePoint.localPosition, Time.deltaTime * riseSpeed);
                if (lobster.transform.localPosition == upperMiddlePoint.localPosition)
                {
                    Debug.Log ("Completed rising");
                    state = State.sinking;
                    shooting = true;
                }
                else 
                {
                    lobster.transform.Rotate(Vector3.up, Time.deltaTime * rotationSpeed);
                }
                break;
            case State.sinking:
                lobster.transform.localPosition = Vector3.MoveTowards(lobster.transform.localPosition, lowerMiddlePoint.localPosition, Time.deltaTime * sinkSpeed);
                if(lobster.transform.localPosition == lowerMiddlePoint.localPosition)
                {
                    // At the bottom the spin is undone by turning to invertedRotation, the start
                    // pose, before the next left pass.
                    lobster.transform.localRotation = Quaternion.RotateTowards(lobster.transform.localRotation, invertedRotation, Time.deltaTime * turnSpeed);
                    if(lobster.transform.localRotation == invertedRotation)
                    {
                        Debug.Log("Completed sinking");
                        state = State.goingLeft;
                        shooting = true;
                    }
                }
                else
                {
                    lobster.transform.Rotate(Vector3.up, Time.deltaTime * rotationSpeed);
                }
                break;
            default:
                break;
        }
        
        if (shooting)
        {
            if (IsReadyToShoot())
            {
                if (ship != null)
                {
                    Bullet arrow = Shoot(ship.transform.position - bulletAnchor.transform.position);
                    // Moves the bullet onto z = 0, wherever the anchor sits in depth.
                    arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, 0f);
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<Ship>())
        {
            ship = other.GetComponent<Ship>();
            state = State.goingLeft;
            shooting = true;
            // Removing the BoxCollider means this trigger starts the fight only once.
            Destroy(GetComponent<BoxCollider>());
        }
    }

    //Deactivates objects at death
    //Is public bc called by a function from Boss
    public override void Die(Actor killer)
    {
        // Base death handling runs first, then every object in deactivatedOnDeath is switched off.
        base.Die(killer);
        foreach (GameObject e in deactivatedOnDeath)
        {
            e.SetActive(false);
        }
    }

    public Transform brainIcon;

    public GameObject[] deactivatedOnDeath;
}
