/*
 * Restores the actor to full health when its effect begins.
 */
using UnityEngine;

public class RechargeItem : Item {
	public override void BeginEffect(Actor a) {
		a.HealFully();
	}
}
