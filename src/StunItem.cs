/*
 * BeginEffect has an empty body, so the effect does nothing.
 */
using UnityEngine;

public class StunItem : Item {
	public override void BeginEffect(Actor a) {
	}
}
