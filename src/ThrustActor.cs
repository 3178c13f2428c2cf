using UnityEngine;
using RaltaraFramework;

public class ThrustActor : Actor {
	// attributes ////////////////////////////////////////////////
	// public values
	public ParticleSystem	thruster			= null;
	
	public float			energyConsumption	= 0.0f;
	// private values
	private bool			thrusting			= false;
	private Transform		goal				= null;
	// public exposed
	public	float			rotateSpeed			= 1.0f;
	public	float			thrustForce			= 5.0f;
	
	// functions ////////////////////////////////////////////////
	// unity reserved functions
	
	public override void OnStart() {
		if (thruster) thruster.enableEmission = false;
	}
	
	public override void OnUpdate() {
		// move to goal if set
		if (goal && !IsApproxAtPosition(goal.position, 0.008f)) {
			LookAtOverTime(goal.position);
			Thrust();
		}
		
		// stop emitting particles unless thrust was possed
		if (thrusting){
			thrusting = false;// so we can tell if we didn't get thrust command
		}else if (thruster) {
			thruster.enableEmission = false;
			thruster.audio.Stop();
		}
	}
	
	public virtual void OnCollisionEnter(Collision other) {
		if (debug) Debug.Log (name + ".OnCollisionEnter() " + other.gameObject.name);

		// only count this collider, not all the child colliders on the other side
		if (other.contacts[0].thisCollider != collider) return;
		
		float damage = 0;
		if (other.rigidbody) {
			// kinetic energy relative to that of other object
			damage = (rigidbody.velocity - other.rigidbody.velocity).magnitude;
		} else {
			// kinetic energy
			damage = rigidbody.velocity.magnitude;
		}
		
		Actor damager = other.gameObject.GetComponent<Actor>();
		Damage (damage, damager);
	}
	
	public virtual void OnDestroy() {
		if (thruster) thruster.audio.Stop();
	}
	
	public override void Stun(Actor stunnedBy, float time) {
		base.Stun(stunnedBy, time);
		goal = null;
	}
	
	public virtual void Thrust() {
		Thrust(transform.up);// default is forward
	}
	public virtual void Thrust(Vector3 targetV) {
		thrusting = true;
		if (thruster) {
			if (!thruster.audio.isPlaying) thruster.audio.Play();
			thruster.audio.volume = targetV.magnitude;
			thruster.enableEmission = true;
		}
		rigidbody.AddForce(targetV * thrustForce);
		ReduceHealthBy(energyConsumption);
	}
	
	public void FlyTo(Transform t) {
		if (debug) {
			if (t == null) {
				Debug.Log (name + ".FlyTo() null");
			}else {
				Debug.Log (name + ".FlyTo() " + t.ToString());
			}
		}
		goal = t;
	}

	// rotate over time towards targetRotation
	public void LookAtOverTime(Vector3 targetPoint) {
		Vector3 targetRotation = (targetPoint - transform.position);
		RotateTowardsOverTime(targetRotation);
	}
	// rotate over time towards targetRotation
	public void RotateTowardsOverTime(Vector3 targetRotation) {
		Vector3 newRotation = Vector3.RotateTowards(transform.up, targetRotation, rotateSpeed * Time.deltaTime, 0);
		float newRotationZ = DeltaAngle(Vector3.up, newRotation, Vector3.forward);
		if (newRotationZ != 0) {
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, newRotationZ));
		}
		if (transform.rotation.x != 0 || transform.rotation.y != 0) {
			Debug.Log (name + ": GIMBAL LOCK situation");
			Debug.Log (" --- Target Rotation: " + targetRotation.ToString());
			Debug.Log (" --- Rotation: "  + transform.rotation.eulerAngles.ToString());
			Debug.Log (" --- Transform.up: "  + transform.up.ToString());
		}
	}
	public static float DeltaAngle(Vector3 from, Vector3 to, Vector3 up) {
		var unangle	= Vector3.Angle (from.normalized, to.normalized);
		var cross	= Vector3.Cross (from, to);
		var sign	= Vector3.Dot (cross.normalized, up.normalized);
		if (sign > 0) {
			return unangle;
		}else if (sign < 0) {
			return - unangle;
		}
		return 0;
	}
}
