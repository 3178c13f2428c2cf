/*
 * Sits still until a Ship enters its sensor or Launch is called. It then turns toward its target
 * and thrusts on every update. Any collision destroys it and spawns impactExplosion.
 */
using UnityEngine;

public class Missile : ThrustActor {

	public ParticleEmitter thrusterOld;
	public Effect impactExplosion;

	private Actor target;

	public override void OnUpdate() {
		base.OnUpdate();

		if (target == null)
			return;

		// Follow target
		LookAtOverTime(target.transform.position);
		Thrust();

	}

	public override void OnSensorEnter(Actor other) {
		if(debug)
			Debug.Log(name + ".OnSensorEnter() " + other.name);

		// Ignore new targets if already launched
		if (target)
			return;

		if (other is Ship)
			Launch(other);
	}

	// Take off
	public void Launch(Actor a) {
		if(debug)
			Debug.Log(name + ".Launch() " + a.name);
		target = a;
		rigidbody.isKinematic = false;
		audio.PlayOneShot(audio.clip);
		thrusterOld.emit = true;
	}

	// Cause explosion
	public override void OnCollisionEnter(Collision other) {
		if(debug)
			Debug.Log(name + ".OnCollisionEnter() " + other.gameObject.name);

		Destroy(gameObject);
		dead = true;

        // transform is still readable here because Destroy only takes effect after the current
        // frame.
        Instantiate(impactExplosion, transform.position, transform.rotation);
	}

}
