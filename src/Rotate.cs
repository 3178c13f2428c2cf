/*
 * Each frame, spins the object by the given degrees per second about each local axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float ROTATE_X;
	public float ROTATE_Y;
	public float ROTATE_Z;
	
	void Update ()
	{
		transform.Rotate(
			Time.deltaTime * ROTATE_X,
			Time.deltaTime * ROTATE_Y,
			Time.deltaTime * ROTATE_Z);
	}
}
