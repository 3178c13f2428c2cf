/*
 * BeginEffect has an empty body, so the effect does nothing.
 */
using UnityEngine;
using RaltaraFramework;

public class NukeItem : Item {
	public override void BeginEffect(Actor a) {
	}
}
