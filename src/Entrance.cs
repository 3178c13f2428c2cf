/*
 * Places an actor at this object's position and rotation and reactivates it, optionally spawns an
 * effect there, then raises a static event shared by every entrance so listeners learn which
 * entrance and actor were involved.
 */
using UnityEngine;

public class Entrance : MonoBehaviour {
	
	public bool debug = false;
	
	public Effect enterEffect;
	
	
	public delegate void EntranceEnteredHandler(Entrance entrance, Actor actor); 
	public static event EntranceEnteredHandler EntranceEntered; 
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public virtual void Enter(Actor a){
		
		if (debug == true)
			Debug.Log(name+".Enter() "+a.name);
		
		a.transform.position = transform.position;
		a.transform.rotation = transform.rotation;
		
		a.gameObject.SetActive(true);
		
		if(enterEffect){
			Instantiate(enterEffect, transform.position, Quaternion.identity);
		}
		
		if(EntranceEntered != null ){
			EntranceEntered(this,a);
		}
		
	}
}
