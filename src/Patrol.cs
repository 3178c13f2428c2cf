/*
 * Records its start position and nudges itself slightly off it. After that it keeps turning toward
 * and thrusting at that start point.
 */
using UnityEngine;

public class Patrol : ThrustActor {
	private Vector3 target;

	public override void OnStart() {
		base.OnStart();
		target = transform.position;
		transform.Translate(.01f, .01f, 0);
	}

	public override void OnUpdate() {
		base.OnUpdate();

		// Move around a bit
		LookAtOverTime(target);
		Thrust();
	}

}
