/*
 * Relays trigger stay and exit events from this child collider to the parent's Energy component.
 */
using UnityEngine;

public class EnergySensor : MonoBehaviour {

	void OnTriggerStay(Collider other){
		transform.parent.GetComponent<Energy>().OnSensorEnter(other);
	}
	
	void OnTriggerExit(Collider other){
		transform.parent.GetComponent<Energy>().OnSensorExit(other);
	}
}
