using UnityEngine;

[ExecuteInEditMode]
public class NormalizeZ : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	}
}
