/*
 * Turns off gravity on the local player's ship body when the effect begins.
 */
using UnityEngine;

public class AntigravItem : Item {
	public override void BeginEffect (Actor a) {
		Ship ship = (Ship)Player.LocalPlayer.Actor;
		ship.rigidbody.useGravity = false;
	}
}
