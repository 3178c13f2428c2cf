/*
 * Flies at the local player's ship and shoots it while the ship is within sensorRadius. Once the
 * ship is farther away, it calls FlyTo with null.
 */
using UnityEngine;

public class Aimer : ThrustActor {
	public float sensorRadius = 10.0f;

	public override void OnUpdate() {
		base.OnUpdate();

		Ship ship = (Ship)global::Player.LocalPlayer.Actor;
		if (ship == null)
			return;

		float distance = Vector3.Distance(transform.position, ship.transform.position);
		if (distance > sensorRadius) {
			FlyTo(null);
		}
		else {
			FlyTo(ship.transform);
            Shoot(ship);
		}
	}
}
