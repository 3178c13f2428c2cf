/*
 * Makes its rigidbody physics-driven on its first hit or collision, and damages any Actor it
 * collides with by damage.
 */
using UnityEngine;

public class Cog : Actor {
	public float damage = 10.0f;

	public override void Damage(float dam, Actor by)
	{
		rigidbody.isKinematic = false;
		base.Damage(dam, by);
	}

	void OnCollisionEnter(Collision other) {
		rigidbody.isKinematic = false;

		Actor actor = other.gameObject.GetComponent<Actor>();
		if(actor)
			actor.Damage(damage, this);
	}
}
