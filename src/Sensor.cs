/*
 * Forwards trigger enter and exit events from this collider to the Actor on its parent, ignoring
 * colliders without an enabled Actor.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Sensor : MonoBehaviour {
	
	public bool debug = false;
	
	private Actor owner;
	
	// Use this for initialization
	void Start () {
		
		if (!collider.isTrigger){
			Debug.LogWarning(name + ": collider should be a trigger!");
		}
		
		// The owner is looked up once, on the direct parent only, so the sensor must sit directly
		// under its actor.
		owner = transform.parent.GetComponent<Actor>();
		
	}
	
	void OnTriggerEnter(Collider collider){
		
		if (debug == true)
			Debug.Log(owner.name+"->"+name+".OnTriggerEnter() "+collider.gameObject.name);
		
		
		Actor a = collider.gameObject.GetComponent<Actor>();
		if (!a)
			return;
		
		if (a.enabled == false)
			return;
		
		owner.OnSensorEnter(a);
		
	}
	
	void OnTriggerExit(Collider collider){
		
		if (debug == true)
			Debug.Log(owner.name+"->"+name+".OnTriggerExit() "+collider.gameObject.name);
		
		Actor a = collider.gameObject.GetComponent<Actor>();
		if (!a)
			return;
		
		if (a.enabled == false)
			return;
		
		owner.OnSensorExit(a);
		
	}
	
}
