using UnityEngine;

public class ArrayTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		int[] vs = new int[0];
		foreach (int i in vs) {

			Debug.Log (vs[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
