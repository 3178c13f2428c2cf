using UnityEngine;

public class GunItem : Item {
	// attributes ////////////////////////////////////////////////
	public Bullet			newBullet		= null;
	public Bullet			oldBullet		= null;
	
	// functions ////////////////////////////////////////////////
	// methods
	public override void BeginEffect(Actor a) {
		if (newBullet == a.bullet) return;
		oldBullet = a.bullet;
		a.bullet = newBullet;
	}
	public override void EndEffect() {
		user.bullet = oldBullet;
	}
}
