using UnityEngine;

public class Sine : MonoBehaviour {

	public float seed = Mathf.PI/2;

	// Update is called once per frame
	void Update () {
	
		string s = " " + Mathf.Sin (seed);
		Debug.Log (s);
	}
}
