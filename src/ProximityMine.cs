/*
 * A mine that moves through three states: Idle, Activated, then Detonated. Activation and
 * detonation each have their own trigger: sensor entry, damage taken, or elapsed time. Each scale
 * field holds the threshold for its trigger, either damage to absorb or seconds to wait; for
 * Proximity it is overwritten with the child Sensor's sphere radius. Activation stuns the mine for
 * one second, and detonation calls Die.
 */
using UnityEngine;

public class ProximityMine : ThrustActor {
	
	public ACTIVATE_TRIGGER activate;
	public float activate_scale;

	public DETONATE_TRIGGER detonate;
	public float detonate_scale;

	public BOMB_STATE state;

    public enum ACTIVATE_TRIGGER
    {
        Proximity,
        Damage,
        deltaTime
    };

    public enum DETONATE_TRIGGER
    {
        Proximity,
        Damage,
        deltaTime
    };

    public enum BOMB_STATE
    {
        Idle,
        Activated,
        Detonated
    };
	
	public override void OnStart() {
		base.OnStart();
		
		if (activate == ACTIVATE_TRIGGER.Proximity){
			if (!GetComponentInChildren<Sensor>())
				Debug.LogError("Add Sensor to " + name + " child");
			else 
				activate_scale = GetComponentInChildren<Sensor>().GetComponent<SphereCollider>().radius;
		}
		if (detonate == DETONATE_TRIGGER.Proximity){
			if (!GetComponentInChildren<Sensor>())
				Debug.LogError("Add Sensor to " + name + " child");
			else 
				detonate_scale = GetComponentInChildren<Sensor>().GetComponent<SphereCollider>().radius;
		}
		// A mine placed already Activated still gets its one-second stun at start.
		if (state == BOMB_STATE.Activated){
			OnActivate();
		}

	}
	
	public override void OnUpdate() {
		base.OnUpdate();

		if (state == BOMB_STATE.Detonated)
			return;
		
		if (activate == ACTIVATE_TRIGGER.deltaTime){
			activate_scale -= Time.deltaTime;
			// For example, activate_scale 2 activates the mine after two seconds; the Idle check
			// stops it activating again while the counter keeps falling.
			if (activate_scale <= 0 && state == BOMB_STATE.Idle){
				OnActivate();
				state = BOMB_STATE.Activated;
			}
		}

		// Detonation counters only run after activation, starting in the same frame the mine
		// activates.
		if (state != BOMB_STATE.Activated)
			return;

		if (detonate == DETONATE_TRIGGER.deltaTime){
			detonate_scale -= Time.deltaTime;
			if (detonate_scale <= 0){
				Die(null);
				state = BOMB_STATE.Detonated;
			}
		}
	}
	
	public override void Damage(float dam, Actor damager) {
		base.Damage(dam, damager);

		if (state == BOMB_STATE.Detonated)
			return;

		if (activate == ACTIVATE_TRIGGER.Damage){
			// With activate_scale 30, hits of 10 activate it on the third hit, and that same hit
			// also counts toward a Damage detonation. There is no Idle check here, so each later
			// hit calls OnActivate again.
			activate_scale -= dam;
			if (activate_scale <= 0){
				OnActivate();
				state = BOMB_STATE.Activated;
			}
		}
		
		if (state != BOMB_STATE.Activated)
			return;
		
		if (detonate == DETONATE_TRIGGER.Damage){
			detonate_scale -= dam;
			if (detonate_scale <= 0){
				Die(null);
				state = BOMB_STATE.Detonated;
			}
		}
	}
	
	public override void OnSensorEnter(Actor other) {
		base.OnSensorEnter(other);

		if (state == BOMB_STATE.Detonated)
			return;

		// Any sensor entry activates the mine, even when it is already Activated. With Proximity
		// detonation too, the first entry activates and detonates at once.
		if (activate == ACTIVATE_TRIGGER.Proximity){
			OnActivate();
			state = BOMB_STATE.Activated;
		}

		if (detonate == DETONATE_TRIGGER.Proximity && state == BOMB_STATE.Activated){
			Die(null);
			state = BOMB_STATE.Detonated;
		}
	}

	private void OnActivate(){
		Stun(null,1);
	}
}
