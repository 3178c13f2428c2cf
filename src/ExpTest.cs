using UnityEngine;

public class ExpTest : MonoBehaviour {

	public float x = 0;

	// Update is called once per frame
	void Update () {
	
		double a= Mathf.Pow (x,x);
		Debug.Log (a);
	}
}
