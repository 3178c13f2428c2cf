/*
 * Each frame, spins the object about world axes and moves it along its local axes, both per
 * second.
 */
using UnityEngine;

public class MoveRotate : MonoBehaviour
{
	public Vector3 move;
	public Vector3 rotate;
	
	void Update ()
	{
		transform.Rotate(rotate * Time.deltaTime, Space.World);
		transform.Translate(move * Time.deltaTime);
	}
}
