/*
 * Once a Ship enters its trigger, loops a boss through raising a tower, spinning its turrets,
 * sinking the tower and reaching for the ship with the nearest arm. durance counts seconds in the
 * current state and is zeroed on each switch, which times the shooting and grabbing states.
 * Turrets do not fire on their own: each SpaceBossGun calls ShootGun with the index given to it in
 * Initialize, and ShootGun spawns bullets only in the shooting state. The grabbing state polls the
 * arm's IsIdle and IsVisible to extend it, retract it and move on.
 */
using UnityEngine;

public class SpaceBoss: Boss
{
    enum State
    {
        idle, raising, shooting, sinking, grabbing
    }

    //Caller movement settings
    public int speedUp = 10;
    public int speedDown = 20;

    //how long a task should take before the next task begins
    public float duranceGrabbing = 5f;
    public float duranceShooting = 10f;

    //the object that moves on and off the ground
    public GameObject tower;

    //Destination transforms
    public Transform inPosition;
    public Transform outPosition;

    //Speed of rotation of the towers turrets
    public float[] rotateSpeeds;

    //The turrets and the walks
    public SpaceBossGun[] turrets;
    public SpaceBossArm[] arms;

    //Keeps track of how long a current task is running
    private float durance;

    private Actor ship;
    //the direction of the newBullet that spawns at the event of rotating turret triggered by sensor
    private static Vector3 bulletSpawnOffset = new Vector3(7.5f, 0, 0);

    /// <summary>
    /// The arm used for the current grab; it is null between grabs, which makes grabbing pick a new
    /// one.
    /// </summary>
    private SpaceBossArm usedArm;

    /// <summary>
    /// The state of the boss.
    /// Gets activated through triggering.
    /// Starts inactive inside a big and hard-to-see ball
    /// and once the player is in the ball it activates.
    /// Tower and inside stuff gets active and claw
    /// moves towards the player
    /// </summary>
    private State state = State.idle;

    public override void OnStart()
    {
        base.OnStart();
        foreach (var arm in arms)
        {
            // Arms start fully retracted at once, with no claw motion.
            arm.Hide();
            
        }

        //Inits turrets with a position (left and right) in the beginning by a random number
        for (int i = 0; i < turrets.Length; ++i)
        {
            // Each gun learns its index, which it passes back to ShootGun, and gets a random
            // starting yaw.
            turrets[i].Initialize(i, this);
            turrets[i].transform.Rotate(Vector3.up, Random.Range(0f, 359f));
        }
    }
   
    public override void OnUpdate()
    {
        base.OnUpdate();

        //the durance gets calculates
        durance += Time.deltaTime;

        switch (state)
        {
            case State.idle:
                break;
            //raising the tower until its at a point where this tower shoots
            case State.raising:
                tower.transform.localPosition = Vector3.MoveTowards(tower.transform.localPosition, outPosition.localPosition, Time.deltaTime * speedUp);
                if (tower.transform.localPosition == outPosition.localPosition)
                {
                    state = State.shooting;
                    durance = 0f;

                }
                break;
            case State.shooting:
                //after the shooting durance the tower sinks
                if (durance >= duranceShooting)
                {
                    // Shooting lasts duranceShooting seconds, 10 by default, counted from reaching
                    // outPosition.
                    state = State.sinking;
                    durance = 0f;
                }
                //Rotating the towers turrets and the Raycast Sensors
                else
                {
                    for (int i = 0; i < turrets.Length; ++i)
                    {
                        // rotateSpeeds[i] is in degrees per second for turret i, so rotateSpeeds
                        // needs an entry for every turret.
                        turrets[i].transform.Rotate(Vector3.up, rotateSpeeds[i] * Time.deltaTime, Space.Self);
                    }
                }
                break;
            case State.sinking:
                tower.transform.localPosition = Vector3.MoveTowards(tower.transform.localPosition, inPosition.localPosition, Time.deltaTime * speedDown);
                if (tower.transform.localPosition == inPosition.localPosition)
                {
                    // Grabbing starts with durance zeroed, so duranceGrabbing counts from the
                    // tower reaching inPosition.
                    state = State.grabbing;
                    durance = 0f;
                }
                break;
            case State.grabbing:
                //Get the correct arm for distance and extend it
                if (usedArm == null)
                {
                    // With no ship to reach for, the boss drops to idle.
                    if (!ship)
                    {
                        state = State.idle;
                        return;
                    }
                    // Picks the arm nearest the ship in world space. When distances are equal the
                    // later arm wins, because the loop keeps overwriting usedArm.
                    float[] armdistance = new float[arms.Length];
                    for (int i = 0; i < arms.Length; ++i)
                    {
                        armdistance[i] = (arms[i].transform.position - ship.transform.position).magnitude;
                    }
                    float shortestDist = Mathf.Min(armdistance);
                    for (int i = 0; i < arms.Length; ++i)
                    {
                        if(armdistance[i] == shortestDist){
                            usedArm = arms[i];
                        }
                    }
                    usedArm.Extend();
                }
                //Retracting the arm
                else
                {
                    // An extended arm is retracted, and once it is fully back the grab is over.
                    // usedArm is cleared either way, so if duranceGrabbing has not passed, the
                    // next frame picks an arm and grabs again. For example, with duranceGrabbing 5
                    // and 3-second grabs, two grabs run before the tower rises.
                    if (usedArm.IsIdle() && usedArm.IsVisible())
                        usedArm.Retract();
                    if (usedArm.IsIdle() && !usedArm.IsVisible())
                    {
                        usedArm = null;
                        if (durance >= duranceGrabbing)
                        {
                            state = State.raising;
                            durance = 0f;
                        }
                    }
                }
                break;
            default:
                break;
        }

    }

    //Shoots a Bullet that looks at the direction of the direction of the turret
    public void ShootGun(int turretIndex)
    {
        if (state == State.shooting)
        {
            Vector3 muzzlePosition = turrets[turretIndex].transform.position;
            // Turret 0's muzzle is lowered by 0.6 units. Two bullets spawn 7.5 units to either
            // side along world x and fly left and right, launched by this boss.
            if (turretIndex == 0)
            {
                muzzlePosition.y -= 0.6f;
            }
            Bullet arrow1 = Instantiate(bullet, muzzlePosition + -1 * bulletSpawnOffset, Quaternion.identity) as Bullet;
            arrow1.Launch(Vector3.right * -1, Vector3.zero, this);
            Bullet arrow2 = Instantiate(bullet, muzzlePosition + bulletSpawnOffset, Quaternion.identity) as Bullet;
            arrow2.Launch(Vector3.right, Vector3.zero, this);
        }
    }

    public override void Die(Actor killer)
    {
        base.Die(killer);

        // Switches off the tower's parent object and everything under it.
        tower.transform.parent.gameObject.SetActive(false);
    }
   
    //starts the boss task (rising everything)
    //gets the ship once it's within the ball
    public void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Ship>())
        {
            // Only an idle boss starts raising; the ship and Rotate are set either way, and the
            // BoxCollider is removed so this runs once.
            if (state == State.idle)
            {
                state = State.raising;
            }
            GetComponent<Rotate>().enabled = true;
            ship = other.GetComponent<Ship>();
            Destroy(GetComponent<BoxCollider>());
        }
    }

    //Returns the angle between two given vectors and the vector of the given up-axis
    public static float Angle(Vector3 forwardDir, Vector3 destinationDir, Vector3 up)
    {
        // Signed angle in degrees: the unsigned angle takes the sign of the cross product along
        // up. For example, forward (1,0,0), target (0,1,0) and up (0,0,1) give +90. Parallel
        // vectors, or a cross product at right angles to up, give 0.
        float result = Vector3.Angle(forwardDir.normalized, destinationDir.normalized);
        Vector3 cross = Vector3.Cross(forwardDir, destinationDir);
        float sign = Vector3.Dot(cross.normalized, up.normalized);
        if(sign>0){
            return result;
        }
        else if (sign < 0)
        {
            return -result;
        }
        return 0f;      
    }
}
