/*
 * Spawns a missile one unit below itself, turns it 180 degrees about the z axis, and launches it
 * at the given target.
 */
using UnityEngine;

public class Mothership : ThrustActor {
	public Missile missilePrefab;
	private Vector3 offset = new Vector3(0, -1, 0);

	public void LaunchMissile(Actor target) {
		Missile missile = (Missile)Instantiate(missilePrefab, transform.position + offset, Quaternion.identity);
		missile.transform.Rotate(Vector3.forward, 180);
		missile.Launch(target);
	}
}
