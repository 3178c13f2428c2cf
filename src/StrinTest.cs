using UnityEngine;

public class StrinTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		string a = "ab";
		string b = "abc";
		a = "abc";

		Debug.Log (a == b);
		Debug.Log (a.Equals(b));
	}
}
