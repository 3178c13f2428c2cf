/*
 * Once at start, points this object's up axis toward the lookAt transform.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

	public Transform lookAt;

	// Use this for initialization
	void Start () {
		Vector3 direction = lookAt.transform.position - transform.position;
		transform.up = direction;
	}
}
