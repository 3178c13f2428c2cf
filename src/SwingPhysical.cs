/*
 * Pushes its rigidbody with a constant force every frame. The direction flips every reverseTime
 * seconds, the first time reverseTime seconds after Time.time 0.
 */
using UnityEngine;

public class SwingPhysical : MonoBehaviour {

	public bool debug = false;
	public float reverseTime = 10;
	public Vector3 force;

	private int dir = 1;
	private float timestamp;

	// Update is called once per frame
	void Update () {
		if (Time.time - timestamp > reverseTime) {
			dir = -dir;
			timestamp = Time.time;
			if(debug)
				Debug.Log(name + " reverse");
		}

		rigidbody.AddForce(force * dir);
	}
}
