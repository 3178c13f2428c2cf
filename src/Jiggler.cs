/*
 * Shakes the object by random offsets on the chosen axes for a set time, paused while the app is
 * not running.
 */
using UnityEngine;

public class Jiggler : MonoBehaviour
{
	public bool debug;
	public bool jiggleX;
	public bool jiggleY;
	public bool jiggleZ;
	
	public float delta = 1f;
	private float duration;
	
	void LateUpdate ()
	{
		if (!App.IsRunning()) {
			return;
		}
		
		if (duration > 0) {
			Jiggle();
		}
		// The countdown keeps going below zero; BeginJiggle sets a new time.
		duration -= Time.deltaTime;
	}
	
	public void BeginJiggle(float durationTime)
	{
		if (debug) {
			Debug.Log(name + ".BeginJiggle() " + durationTime);
		}
		this.duration = durationTime;
	}
	
	private void Jiggle()
	{
		float jx = 0;
		if (jiggleX) {
			// Each offset lies between -delta/2 and +delta/2 and is added to the current position.
			jx = (Random.value-0.5f)*delta;
		}
		float jy = 0;
		if (jiggleY) {
			jy = (Random.value-0.5f)*delta;
		}
		float jz = 0;
		if (jiggleZ) {
			jz = (Random.value-0.5f)*delta;
		}
		
		transform.position = new Vector3(
			transform.position.x + jx,
			transform.position.y + jy,
			transform.position.z + jz);
	}
}
