/*
 * Locks onto the first Ship its sensor detects while it is not stunned. From then on it flies at
 * that ship and shoots upward on every update.
 */
using UnityEngine;

public class Chaser : ThrustActor {
	private Ship target;

	public override void OnUpdate() {
		base.OnUpdate();

		if (target == null)
			return;

		FlyTo(target.transform);
		ShootUp();
	}

	public override void OnSensorEnter(Actor other) {
		if(debug)
			Debug.Log(name + ".OnSensorEnter " + other.name);

		if (IsStunned())
			return;

		if (!(other is Ship))
			return;

		// Once set, the target is kept; a new one is only taken after the old target object is
		// destroyed.
		if (target != null)
			return;

		audio.PlayOneShot(audio.clip);
		target = (Ship)other;
	}
}
