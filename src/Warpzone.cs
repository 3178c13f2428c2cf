/*
 * Passes a ship through only when the scene's pod is attached to it. The pod gets the exit effect
 * and is destroyed first; other actors pass directly.
 */
using UnityEngine;
using RaltaraFramework;

public class Warpzone : Exit {
	public override void Pass(Actor a) {
		if (a is Ship) {
			Pod pod = FindObjectOfType(typeof(Pod)) as Pod;
			if (!pod) {
				// player left pod behind
				return;
			}
			if (!pod.IsAttachedTo((Ship)a)) {
				// player arrived without pod
				return;
			}
			Instantiate(exitEffect, pod.transform.position, Quaternion.identity);
			pod.Detach();
			Destroy(pod.gameObject);
		}
		base.Pass (a);
	}
}
