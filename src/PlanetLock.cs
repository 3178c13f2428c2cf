using UnityEngine;

public class PlanetLock : MonoBehaviour {


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
