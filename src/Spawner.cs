/*
 * Every spawnTime seconds, clones spawnObject at its position. The clone is aimed along the
 * spawner's up axis turned by a random angle within spawnVariationAngle, then given an impulse and
 * a torque.
 */
using UnityEngine;

public class Spawner : IndestructibleActor {
	public GameObject spawnObject;
	public float spawnTime;
	public float spawnForce;
	public float spawnVariationAngle;
	public float spawnTorque;

	private float timestamp;

	// Spawn stuff periodically
	public override void OnUpdate(){
		if (Time.time - timestamp < spawnTime)
			return;

		timestamp = Time.time;

		// Find variation angle
		float halfangle = spawnVariationAngle/2;
		// With 30 degrees of variation, the angle is random between -15 and 15.
		float angle1 = -halfangle;
		float angle2 = halfangle;
		float angle = Random.Range(angle1, angle2);// degrees

		// Spawn stuff
		transform.Rotate(0, 0, angle);
		GameObject spawnObj = (GameObject)Instantiate(spawnObject, transform.position, transform.rotation);
		spawnObj.rigidbody.AddForce(transform.up * spawnForce, ForceMode.Impulse);
		spawnObj.rigidbody.AddTorque(spawnTorque, spawnTorque, spawnTorque);
		// Rotating back restores the spawner's own heading, so the random offsets do not
		// accumulate.
		transform.Rotate(0, 0, -angle);
	}
}
