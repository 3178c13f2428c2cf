/*
 * Flies a bee child back and forth between two turn points, turning around at each end, and
 * animates its tail and wings every frame. Movement runs from the start, because the state begins
 * at movingToLeft, but shooting at the player begins only when a Ship enters the trigger, which
 * also enables a Rotate component and removes the BoxCollider. defaultRotation is the bee's start
 * pose and invertedRotation looks the opposite way; the left turn goes to the inverted pose and
 * the right turn back to the default. On death, the die effect spawns at the bee and the listed
 * objects are switched off or on.
 */
using UnityEngine;

public class NatureBoss: Boss
{
    enum State
    {
        idle, movingToLeft, movingToRight, turning
    }

    private const float START_SHOOTING_ANGLE = 60f;

    //Destination transforms
    public Transform localTurnpointL;
    public Transform localTurnpointR;

    //Bees movementspeed
    public float moveSpeed;

    //Speed of rotation at a turnpoint
    public float turnSpeed;

    //The Bee and its parts
    public GameObject bee;
    public GameObject[] wings;
    public GameObject tail;

    //Objects activated and deactivated via script at death
    public GameObject[] activatedOnDeath;
    public GameObject[] disabledOnDeath;

    //Default and inverted rotation of the bee
    private Quaternion defaultRotation;
    private Quaternion invertedRotation;

    private float distance;

    //adapts the rotation in which the tail gets rotated
    private float tailRotate = 0.4f;

    private bool shooting;

    /// <summary>
    /// Starting at movingToLeft means the bee patrols before the player arrives.
    /// </summary>
    private State state = State.movingToLeft;
    private Ship ship;

    public override void OnStart()
    {
        base.OnStart();
        distance = (localTurnpointL.transform.localPosition - localTurnpointR.transform.localPosition).magnitude;

        //Gets default/invertedRotation of Boss
        defaultRotation = bee.transform.localRotation;
        invertedRotation.SetLookRotation(-1 * bee.transform.forward, Vector3.up);
    }

    public override void OnUpdate()
    {
        switch (state)
        {
            case State.idle:
                break;
            //moving at left and right
            case State.movingToLeft:
                bee.transform.localPosition = Vector3.MoveTowards(bee.transform.localPosition, localTurnpointL.transform.localPosition, Time.deltaTime * moveSpeed);
                // MoveTowards lands exactly on the target, so this equality holds on the arrival
                // frame.
                if (bee.transform.localPosition == localTurnpointL.transform.localPosition)
                {
                    state = State.turning;
                }
                break;

            case State.movingToRight:
                bee.transform.localPosition = Vector3.MoveTowards(bee.transform.localPosition, localTurnpointR.transform.localPosition, Time.deltaTime * moveSpeed);
                if (bee.transform.localPosition == localTurnpointR.transform.localPosition)
                {
                    state = State.turning;
                }
                break;

            case State.turning:
                //Moving clockwise when at left one
                if (bee.transform.localPosition == localTurnpointL.transform.localPosition)
                {
                    // Turns at turnSpeed degrees per second, and sets off again only once the
                    // rotation matches exactly.
                    bee.transform.localRotation = Quaternion.RotateTowards(bee.transform.localRotation, invertedRotation, Time.deltaTime * turnSpeed);
                    if (bee.transform.localRotation == invertedRotation)
                    {
                        state = State.movingToRight;
                    }
                }
                    //Moving counterclockwise when at right one
                else if (bee.transform.localPosition == localTurnpointR.transform.localPosition)
                {
                    //rotates and eventually gets the default rotation
                    bee.transform.localRotation = Quaternion.RotateTowards(bee.transform.localRotation, defaultRotation, Time.deltaTime * turnSpeed);
                    if (bee.transform.localRotation == defaultRotation)
                    {
                        state = State.movingToLeft;
                    }
                }
                else
                {
                    Debug.LogWarning("Bee is turning while not at turning-position!");
                }
                break;
            default:
                break;
        }

         if (shooting) 
         {
             // Needs both the ship from the trigger and a ready shot; the bullet's z is then set
             // to 0.
             if(IsReadyToShoot() && ship)
             {
                 Bullet arrow = Shoot(ship.transform.position - bulletAnchor.transform.position);
                 arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, 0f);
             }
         }

        //tail rotates back and forth between two angles
        tail.transform.Rotate(0, 0, tailRotate);
        // The tail turns 0.4 degrees per frame, not per second, and reverses whenever its world z
        // angle goes above 70 or below 20, so it swings within that band.
        if (tail.transform.eulerAngles.z > 70)
        {
            tailRotate = -tailRotate;
         }
        else if (tail.transform.eulerAngles.z < 20)
        {
            tailRotate = -tailRotate;
        }

        foreach (GameObject wing in wings)
        {
            Vector3 angles = wing.transform.localEulerAngles;
            // The int Random.Range excludes the top value, so each wing gets a new whole angle
            // from -90 to 15 every frame.
            angles.z = Random.Range(-90, 16);
            wing.transform.localEulerAngles = angles;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Ship>())
        {
            ship = other.GetComponent<Ship>();
            // Enables the Rotate component together with shooting; the BoxCollider is destroyed so
            // this happens once.
            GetComponent<Rotate>().enabled = true;
            shooting = true;
            Destroy(GetComponent<BoxCollider>());
        }
    }

    //Deactivates/activates specific objects and creates the die-effect at bees death
    public override void Die(Actor killer)
    {
        shooting = false;
        // The effect spawns at the bee's position, not at this object's.
        if (dieEffect)
        {
            Instantiate(dieEffect, bee.transform.position, Quaternion.identity);
        }
        base.Die(killer);
        // disabledOnDeath is handled before activatedOnDeath, so an object listed in both ends up
        // active.
        foreach (GameObject e in disabledOnDeath)
        {
            e.SetActive(false);
        }

        foreach (GameObject e in activatedOnDeath)
        {
            e.SetActive(true);
        }
    }
}
