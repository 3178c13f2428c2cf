/*
 * Toggles its exhaust particles every interval seconds and shoots upward while they emit. It does
 * nothing when interval is 0 and ignores all damage.
 */
using UnityEngine;

public class Fire : Actor {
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
		}

		if(exhaust.enableEmission)
			ShootUp();
	}

	public override void Damage(float dam, Actor by){  }
}
