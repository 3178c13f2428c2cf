/*
 * Spins a boss in two alternating phases: a rotate phase at rot_speed that ramps up at its start
 * and down at its end, and a follow phase that turns the body toward the player no faster than the
 * current spin while one tongue's movement is switched off. toState runs the entry step for the
 * new phase and resets all three timers, so each phase times itself from the switch. rot_speed is
 * the live spin and ROTATE_SPEED its signed target, whose sign changeRotation can flip. The player
 * is found by tag and looked up again each frame until present.
 */
using UnityEngine;

public class AlienBoss : Boss {

	private const int STATE_ROTATE 	= 0;
    private const int STATE_SLOWING = 1;
    private const int STATE_FOLLOW 	= 2;

    public float DUR_FOLLOW		= 7.0f;
	public float DUR_ROTATE		= 7.0f;
	public float DUR_SLOWING	= 2.0f;

    public float ROTATE_SPEED;
    public GameObject[] tongue;
    public GameObject[] brains; 
	public float rot_speed;

	public float TONGUE_SLEEP = 3.0f;

    private int state;
    private int deactivate;
    private bool brainOut = false;

    private GameObject ship;

    private float timestamp;
    private float timestamp_tongue;
    private float timestamp_rotate;
	private float dur_change_rotation;

	public override void OnStart ()
	{
		this.ship = GameObject.FindWithTag ("Player");
		// The spin starts at the full target; the ramps step by fractions of ROTATE_SPEED.
		rot_speed = ROTATE_SPEED;
		timestamp = Time.time;
		timestamp_tongue = Time.time;
		timestamp_rotate = Time.time;
	}

	private void toState (int s)
	{
        switch (s) 
		{
            case STATE_ROTATE:
				beginRotate ();
                break;
            case STATE_SLOWING:
				changeRotation ();
                break;
            case STATE_FOLLOW:
				beginFollow ();
                break;
        }
        timestamp = Time.time;
        timestamp_tongue = Time.time;
        timestamp_rotate = Time.time;
        state = s;
	}
    public override void OnUpdate ()
    {
		if (ship) 
		{
			switch (state) 
			{
				case STATE_ROTATE:
					Rotate ();
					break;
				case STATE_SLOWING:
					changeRotation ();
					break;
				case STATE_FOLLOW:
					Follow ();
					break;
			}
		} 
		else 
		{
			ship = GameObject.FindWithTag("Player");
		}
    }
	
	void beginRotate ()
	{
        // A new interval of 2 to 6 seconds, after which Rotate nudges the spin through
        // changeRotation.
        dur_change_rotation = 2.0F + Random.value * 4;
		timestamp_rotate = Time.time;
	}

    void Rotate ()
    {		
		// With DUR_ROTATE 7 and DUR_SLOWING 2, the spin ramps up from 0 to 2 seconds, holds from 2
		// to 5 and ramps down from 5 to 7, then following starts. Each ramp step is
		// ROTATE_SPEED/50 per frame, not per second.
		if (Time.time - timestamp > DUR_ROTATE) {
			toState (STATE_FOLLOW);
		} else {
			if (Time.time - timestamp > DUR_ROTATE - DUR_SLOWING) {
				slowDownRotation ();
			} else if (Time.time - timestamp < DUR_SLOWING) 
			{
				speedUpRotation ();
			}
		}
		transform.Rotate(Vector3.forward * Time.deltaTime * rot_speed);
		
		
		if (Time.time - timestamp_rotate > dur_change_rotation) 
		{
			changeRotation();
		}
		
		if (Time.time - timestamp_tongue > TONGUE_SLEEP) 
		{
			timestamp_tongue = Time.time;
	   	}
    }
	
	void endRotate ()
	{
	}

	void beginFollow()
	{
		// The int Random.Range excludes the top value, so this gives 0 or 1. The tongue acted on
		// is the other index, |deactivate - 1|, and deactivate 0 also turns the opposite side
		// toward the player.
		deactivate = Random.Range (0, 2);
	}
	
	void Follow()
	{
		// The switched-off tongue is turned back on before returning to the rotate phase.
		if (Time.time - timestamp > DUR_FOLLOW)
		{
			tongue[Mathf.Abs (deactivate - 1)].GetComponent<MoveTo> ().enabled = true;
			tongue[Mathf.Abs (deactivate - 1)].collider.enabled = true;
            brainOut = false;
			toState (STATE_ROTATE);
			return;
		}
		else
		{
			// This mirrors the rotate phase: it slows in the first DUR_SLOWING seconds and speeds
			// up in the last.
			if (Time.time - timestamp < DUR_SLOWING) 
			{
				slowDownRotation();
			} 
			else if (Time.time - timestamp > DUR_FOLLOW - DUR_SLOWING)
			{
				speedUpRotation();
			}
		}
        // Once the tongue is more than 7 units from its parent along local y, its MoveTo and
        // collider are turned off. brainOut stops this from repeating until the phase ends.
        if (Mathf.Abs(tongue[Mathf.Abs(deactivate - 1)].transform.localPosition.y) > 7 && !brainOut)
        {
            tongue[Mathf.Abs(deactivate - 1)].GetComponent<MoveTo>().enabled = false;
            tongue[Mathf.Abs(deactivate - 1)].collider.enabled = false;
            brainOut = true;
        }

        Vector3 shipDir = ship.transform.position - transform.position;
        float aimAngle = Mathf.Atan2(shipDir.y, shipDir.x) * Mathf.Rad2Deg - 90;
        if (deactivate == 0) aimAngle = aimAngle - 180;
        // C# % keeps the sign, so the difference lies in (-360, 360) and values below -180 are
        // wrapped. For example, aim 10 and z 350 give -340, which wraps to 20.
        float angleToRotate = (aimAngle - transform.eulerAngles.z) % 360;
        if (angleToRotate < -180)
        {
            angleToRotate = 360 + angleToRotate;
        }
        float effectiveRotation = angleToRotate;
        // The turn per frame is capped at the current spin in either direction; for example,
        // rot_speed -90 at 60 fps allows 1.5 degrees.
        float frameRotation = Time.deltaTime * Mathf.Abs(rot_speed);
        if (angleToRotate < -frameRotation) effectiveRotation = -frameRotation;
        else if (angleToRotate > frameRotation) effectiveRotation = frameRotation;
        transform.Rotate(Vector3.forward * effectiveRotation);
	}
	
	void endFollow()
	{
	}
	
	void changeRotation ()
	{
		// Steps rot_speed down by ROTATE_SPEED/(DUR_SLOWING*50), which is 1 for ROTATE_SPEED 100
		// and DUR_SLOWING 2. If the spin then exceeds the target's magnitude, it is set to the
		// reversed target and ROTATE_SPEED takes that sign, so later ramps push the other way.
		rot_speed -= (ROTATE_SPEED / (DUR_SLOWING * 50));
		
		if (Mathf.Abs (rot_speed) > Mathf.Abs (ROTATE_SPEED))
		{
			rot_speed = - ROTATE_SPEED;
			ROTATE_SPEED = rot_speed;
		}
		
		beginRotate ();
	}
	
	void slowDownRotation ()
	{
		rot_speed -= (ROTATE_SPEED / 50);
	}
	
	void speedUpRotation ()
	{
		rot_speed += (ROTATE_SPEED / 50);
	}
}
