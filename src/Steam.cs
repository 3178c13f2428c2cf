using UnityEngine;

public class Steam : Actor {
	public float damage;
	public float interval;
	public ParticleSystem exhaust;
	public float force = 1.0f;

	private float timestamp;

	public override void OnUpdate(){
		if (interval == 0)
			return;
		
		if (Time.time-timestamp > interval) {
			timestamp = Time.time;
			exhaust.enableEmission = !exhaust.enableEmission;

			if(exhaust.enableEmission)
				audio.Play();
			else
				audio.Stop();
		}
	}

	void OnTriggerStay(Collider other){
		if(debug)
			Debug.Log(name + ".OnTriggerStay() " + other.gameObject.name);

		// Stops when emissions off
		if (!exhaust.enableEmission)
			return;

		// Ignore bullets
		if (other.GetComponent<Bullet>()) {
			return;
		}

		RaycastHit hit;
		if (!Physics.Raycast(transform.position, transform.up, out hit))
			hit.point = other.transform.position;

		// Apply force if there is rigidbody - point of impact on direction	
		if(other.rigidbody)
			other.rigidbody.AddForceAtPosition(transform.up * force * Time.deltaTime, hit.point);

		// Zero dam = fan creeps
		if (damage == 0)
			return;

		// Apply dam if there is an actor
		Actor actor = other.GetComponent<Actor>();
		if (actor) {
			actor.Damage(damage * Time.deltaTime, null);
		}
	}
	
	public override void Damage(float dam, Actor by){  }
}
