/*
 * Damages every Actor in contact with it by damage per second, scaled by frame time, for as long
 * as the contact lasts.
 */
using UnityEngine;

public class Shutter : MonoBehaviour {
	
	public bool debug = false;


	public float damage = 100;
	
	void OnCollisionStay(Collision col){
		if (debug)
			Debug.Log(name + "OnCollisionStay()");
		
		// Kill actors colliding with it
		Actor actor = col.gameObject.GetComponent<Actor>();
		if(actor){
			actor.Damage(damage * Time.deltaTime, null);
		}
	}
}
