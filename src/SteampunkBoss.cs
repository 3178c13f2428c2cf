/*
 * A boss that stays idle until a Ship enters its trigger, then moves back and forth between a low
 * and a high point, turning its orientation at each end. OnUpdate runs a state machine: rise and
 * sink move the boss object, and rotate turns it toward the orientation for the next leg. The
 * steam emitters are switched on while moving and off while turning. Every frame it also shoots at
 * the stored ship when ready.
 */
using UnityEngine;

public class SteampunkBoss : Boss {
	
	enum State{idle,rise,sink,rotate,shooting };
	
	public GameObject boss;
	public Transform highPoint;
	public Transform lowPoint;
			
	public GameObject[] emitters;
	public GameObject[] DisableOnDeath;
	public float duranceShooting;
	private float durance;
	
	public float riseSpeed = 20;
	public float sinkSpeed = 40;
	public float rotateSpeed = 40;
	public float timePerEmitter = 1f;
	
	public bool enableShooting = true;
	
	private Actor ship;
	
	private State state = State.idle;
	
	private Quaternion upRotation;
	private Quaternion downRotation;
	
	private int currentEmitter = -1;
		
	public override void OnStart()
	{
		base.OnStart();
		
		upRotation = transform.rotation;
		// Half a turn about Z. This is the orientation the boss turns to before each sink.
		downRotation = Quaternion.Euler(0,0,180);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<Ship>())
		{
			ship = other.gameObject.GetComponent<Ship>();
			state = State.rise;
			GetComponent<Rotate>().enabled = true;
			SetSteamEnabled(true);
			Destroy(GetComponent<BoxCollider>());
		}
	}
	
	public override void OnUpdate()
	{
		base.OnUpdate();
		switch (state)
		{
			case State.idle:
				break;
			case State.rise:
				boss.transform.localPosition = Vector3.MoveTowards(boss.transform.localPosition, highPoint.localPosition, Time.deltaTime * riseSpeed);
				boss.transform.rotation= Quaternion.RotateTowards(boss.transform.rotation, upRotation, Time.deltaTime * rotateSpeed);
				// Arrival uses a 0.5 tolerance rather than exact equality.
				if ((boss.transform.localPosition - highPoint.localPosition).magnitude<0.5f)
				{
					state = State.rotate;
					
					SetSteamEnabled(false);
				}
				break;
			case State.sink:
				boss.transform.localPosition = Vector3.MoveTowards(boss.transform.localPosition, lowPoint.localPosition, Time.deltaTime * sinkSpeed);
				if ((boss.transform.localPosition - lowPoint.localPosition).magnitude<0.5f)
				{
					state = State.rotate;
					SetSteamEnabled(false);
				}
				break;
			case State.rotate:
				// Whichever end point is nearer picks the next leg. Near the low point the boss
				// turns upright and rises; otherwise it turns to downRotation and sinks.
				if ((boss.transform.localPosition-lowPoint.localPosition).magnitude < 
					(boss.transform.localPosition-highPoint.localPosition).magnitude)
				{
					boss.transform.rotation= Quaternion.RotateTowards(boss.transform.rotation, upRotation, Time.deltaTime * rotateSpeed);
					// Once the remaining angle fits in one step, RotateTowards returns the target,
					// so this test ends the turn.
					if (boss.transform.rotation == upRotation)
					{
						state = State.rise;
						SetSteamEnabled(true);
					}
					
				}
				else
				{
					boss.transform.rotation= Quaternion.RotateTowards(boss.transform.rotation, downRotation, Time.deltaTime * rotateSpeed);
					if (boss.transform.rotation == downRotation)
					{
						state = State.sink;
						SetSteamEnabled(true);
					}
				}
				break;
		}
		// Shooting runs in every state but needs a ship. Nothing fires before contact.
		if (IsReadyToShoot() && ship)
		{		
			Shoot(ship);
		}
	}
	
	void SetSteamEnabled(bool value)
	{
		foreach(GameObject e in emitters)
		{
			e.SetActive(value);	
		}
	}
	
	void SwitchEmitters()
	{
		// Steps to the next emitter, wrapping to 0 past the end, and leaves only that one active.
		// With 3 emitters the index goes -1, 0, 1, 2, 0.
		currentEmitter++;
		if (currentEmitter>=emitters.Length)
		{
			currentEmitter=0;
		}
		
		for(int i=0;i<emitters.Length;i++)
		{
			emitters[i].SetActive(i == currentEmitter);	
		}
	}
	
	public override void Die(Actor killer)
	{
		base.Die(killer);
		foreach(GameObject g in DisableOnDeath)
		{
			g.SetActive(false);	
		}
	}
}
