/*
 * Builds on ThrustActor. The ship resets shootDelay to zero on every update before the base update
 * runs. It turns toward the direction it thrusts in, and any damage detaches the pod found in the
 * scene.
 */
using UnityEngine;
using RaltaraFramework;

public class Ship : ThrustActor {
	// functions ////////////////////////////////////////////////
	// unity reserved functions
	public override void OnUpdate() {
		shootDelay = 0;
		base.OnUpdate ();	
	}
	public override void Thrust(Vector3 targetV) {
		base.Thrust(targetV);
		RotateTowardsOverTime(targetV);
	}
	public override void Damage(float dam, Actor damager) {
		base.Damage (dam, damager);
		Pod pod = FindObjectOfType(typeof(Pod)) as Pod;
		if (pod) pod.Detach();
	}
	public override void Die(Actor killer) {
		base.Die(killer);
	}
	public override void Heal (float c) {
		base.Heal (c);
	}
}
