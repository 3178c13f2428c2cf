/*
 * Swaps the actor's bullet for the item's bullet while the effect lasts. The old bullet is stored
 * first and put back on the user when the effect ends.
 */
using UnityEngine;

public class GunItem : Item {
	// attributes ////////////////////////////////////////////////
	public Bullet			newBullet		= null;
	public Bullet			oldBullet		= null;
	
	// functions ////////////////////////////////////////////////
	// methods
	public override void BeginEffect(Actor a) {
		oldBullet = a.bullet;
		if (newBullet == a.bullet) return;
		a.bullet = newBullet;
	}
	public override void EndEffect() {
		user.bullet = oldBullet;
	}
}
