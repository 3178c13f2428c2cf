/*
 * Item that heals its user by a fraction, clamped to 0..1 in Start.
 */
using UnityEngine;

public class HealItem : Item {
	
	public float restore;	
	
	// Use this for initialization
	void Start () {
		restore = Mathf.Clamp(restore, 0.0f, 1.0f);
	}
	
	public override void BeginEffect (Actor a) {
		a.HealFraction(restore);
	}
	
}
