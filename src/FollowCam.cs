/*
 * Keeps the object at its starting position, used as an offset from the followed object, after
 * movement updates.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour
{
	public GameObject follow;
	private Vector3 offset;
	
	void Start ()
	{
		offset = transform.position;
	}

	void LateUpdate ()
	{
		if (follow == null) {
			return;
		}
		
		transform.position = follow.transform.position + offset;
	}
}
