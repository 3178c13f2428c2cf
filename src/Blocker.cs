/*
 * After each hit, shows a TextureAnim frame that advances as health drops.
 */
using UnityEngine;

public class Blocker : ThrustActor {

	public override void Damage(float dam, Actor damager) {
		base.Damage(dam, damager);

		// Adjust animation to damage taken
		TextureAnim t = GetComponentInChildren<TextureAnim>();
		// With 4 frames at half health this gives 4 - 2 - 1 = frame 1; full health gives -1, which
		// is clamped to 0.
		int frame = t.NumFrames - Mathf.RoundToInt(health/maxHealth * t.NumFrames) - 1;
		frame = Mathf.Clamp(frame, 0, t.NumFrames-1);
		t.SetFrame(frame);
	}
}
