using UnityEngine;

/// <summary>
/// Rotates perpendicular to its directed axis.
/// (i.e. a hanging turret rotates perpendicular to the vertical plane it hangs from).
/// </summary>
public class Turret : ThrustActor {
	
	public float rotSpeed;

	private Actor target;
	private float accRot;

	// Track and shoot rotates at target
	public override void OnUpdate() {
		base.OnUpdate();

		if (target) {
			ShootUp();

			Vector3 targetOffset = target.transform.position - transform.position;

			// Find target rotation
			float tgtAng = Mathf.Atan2(targetOffset.y, targetOffset.x)*Mathf.Rad2Deg - 90; 

			// Find delta angle
			float dAng = (tgtAng - transform.eulerAngles.z) % 360;

			if (dAng < -180)
				dAng = 360 + dAng;

			// Make sure turning to this position is within speed limit
			float newAng = dAng;
			float maxDeltaRot = Time.deltaTime * rotSpeed;
			if (dAng < -maxDeltaRot)
				newAng = -maxDeltaRot;
			else if (dAng > maxDeltaRot)
				newAng = maxDeltaRot;

			// Rotation angle cannot exceed 45 degrees
			if (accRot + newAng > 45)
				return;

			if (accRot + newAng < -45)
				return;

			accRot += newAng;
			transform.Rotate(0, 0, newAng);
		}
	}



	public override void OnSensorEnter(Actor other) {
		if(debug)
			Debug.Log(name + ".OnSensorEnter " + other.name);

		if (IsStunned())
			return;

		// Chase player if found
		if (!(other is Ship))
			return;
		
		audio.PlayOneShot(audio.clip);
		target = other;
	}

	public override void OnSensorExit(Actor other) {
		if (other == target) {
			target = null;
		}
	}
}
