using UnityEngine;

/// <summary>
/// Runs in edit mode: moves the parent to this object's position and rotation,
/// then resets this object's local position and rotation.
/// </summary>
[ExecuteInEditMode]
public class FixObject : MonoBehaviour {
	void Start(){
		GameObject parent = transform.parent.gameObject;

		parent.transform.position = transform.position;
		transform.localPosition = Vector3.zero;

		parent.transform.rotation = transform.rotation;
		transform.localRotation = Quaternion.identity;

		Debug.Log(name + " fixed");
	}
}
