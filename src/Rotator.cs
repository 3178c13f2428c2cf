/*
 * Shoots upward on every update and halts its RotateTo spin while stunned, turning it back on at
 * Awaken.
 */
using UnityEngine;

public class Rotator : ThrustActor {

	public override void OnUpdate() {
		base.OnUpdate();

		ShootUp();
	}

	public override void Stun(Actor stunnedBy, float stunTime) {
		base.Stun(stunnedBy, stunTime);
		GetComponent<RotateTo>().enabled = false;
	}

	public override void Awaken() {
		base.Awaken();
		GetComponent<RotateTo>().enabled = true;
	}
}
