/*
 * Destroys any actor whose non-trigger collider enters this object when its class matches one of
 * the allowed actors, spawns an optional effect first, then raises a static event with the exit
 * and actor.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	
	public bool debug = false;
	
	public Effect exitEffect;
	
	public Actor[] allowedToPass;
	
	public delegate void ExitPassedHandler(Exit exit, Actor actor); 
	public static event ExitPassedHandler ExitPassed; 
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider c){
		
		if (debug == true)
			Debug.Log(name+".OnTriggerEnter() "+c.gameObject.name);
		
		if (enabled == false)
			return;
		
		if (c.isTrigger == true)
			return;
				
		Actor a = c.GetComponent<Actor>();
		
		if (a && IsAllowedToPass(a)) {
			Pass(a);
		}
		
	}
	
	public virtual void Pass(Actor a){
		
		if (debug == true)
			Debug.Log(name+".Pass() "+a.name);
		
		if(exitEffect){
			Instantiate(exitEffect, transform.position, Quaternion.identity);
		}
		
		Destroy(a.gameObject);
		
		if(ExitPassed != null ){
			ExitPassed(this,a);
		}
		
	}
	
	private bool IsAllowedToPass(Actor candidate){
		
		foreach(Actor allowedActor in allowedToPass){
			// Matches by exact runtime type rather than by instance, so any actor of an allowed
			// class passes, but subclasses of it do not.
			if(allowedActor.GetType() == candidate.GetType()){
				return true;
			}
		}
		return false;
		
	}
}
