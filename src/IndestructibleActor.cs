/*
 * Overrides Damage with an empty body, so incoming damage is ignored.
 */
using UnityEngine;
using RaltaraFramework;

public class IndestructibleActor : Actor {
	public override void Damage(float dam, Actor by) {
	}
}
