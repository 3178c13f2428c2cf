/*
 * Spins about z at ROTATE_SPEED degrees per second. When MAX_ROT is nonzero, it reverses at 0 and
 * at MAX_ROT, swinging back and forth.
 */
using UnityEngine;

public class RotateTo : MonoBehaviour {

	public int MAX_ROT;
	public float ROTATE_SPEED = 10;
	
	private float rot;
	
	void Update () {
		// Rotate by ROTATE_SPEED amount every update
		transform.Rotate(0, 0, Time.deltaTime * ROTATE_SPEED);
		// rot is the net rotation so far; with MAX_ROT 90, speed flips once rot passes 90 and
		// again once it falls below 0.
		rot += Time.deltaTime * ROTATE_SPEED;

		if (MAX_ROT > 0) {
			if (rot > MAX_ROT)
				ROTATE_SPEED = ROTATE_SPEED * -1;
			if (rot < 0)
				ROTATE_SPEED = ROTATE_SPEED * -1;
		} else if (MAX_ROT < 0) { 
			if (rot < MAX_ROT)
				ROTATE_SPEED = ROTATE_SPEED * -1;
			if (rot > 0)
				ROTATE_SPEED = ROTATE_SPEED * -1;
		}
	}
}
