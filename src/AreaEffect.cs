/*
 * Applies a one-off effect to each actor inside a sphere, then removes itself. Start tints the
 * renderer, takes the radius from its bounds' x extent and runs EffectAllInRadius once; the first
 * Update destroys the object. Subclasses supply Effect, which damages, heals, poisons or stuns
 * each actor found, passing no attacker.
 */
using UnityEngine;

public abstract class AreaEffect : MonoBehaviour
{
	public bool debug;
	public Color color;
	public Actor[] excludeTypes;
	private float radius;
	
	void Start ()
	{
		renderer.material.color = color;
		radius = renderer.bounds.extents.x;
		EffectAllInRadius();
	}
	
	void Update ()
	{
		GameObject.Destroy(gameObject);
	}
	
	public void EffectAllInRadius()
	{
		if (debug) { Debug.Log(name + ".EffectAllInRadius()"); }
		Collider[] values = Physics.OverlapSphere (transform.position, radius);
		foreach (Collider value in values) {
			Actor healable = value.gameObject.GetComponent<Actor>();
			if (healable) {
				bool excluded = false;
				// Exclusion compares runtime types, so any actor of the same class as an entry is
				// skipped, not just that instance.
				foreach (Actor exclude in excludeTypes) {
					if (healable.GetType() == exclude.GetType()) {
						excluded = true;
						break;
					}
				}
				if (!excluded) {
					if (debug) { Debug.Log("    -> " + healable.name); }
					Effect(healable);
				}
			}
		}
	}
	
	public abstract void Effect(Actor u);
}

public class AreaDamager : AreaEffect
{
	public int damage;
	
	public override void Effect(Actor a)
	{
		if (debug) { Debug.Log(name + ".Effect() " + a.name); }
		// With no attacker passed, a kill from this area reports no killer.
		a.Damage(damage, null);
	}
}

public class AreaHealer : AreaEffect
{
	public int heal;
	
	public override void Effect(Actor u)
	{
		if (debug) { Debug.Log(name + " AreaHealer.Effect() " + u.name); }
		u.Heal(heal);
	}
}

public class AreaPoisoner : AreaEffect
{
	public float poisonDamage = 0.1f;
	
	public override void Effect(Actor u)
	{
		if (debug) { Debug.Log(name + ".Effect() " + u.name); }
		u.Poison(poisonDamage, null);
	}
}

public class AreaStunner : AreaEffect
{
	public float stunTime;

	public override void Effect(Actor u)
	{
		if (debug) { Debug.Log(name + " AreaStunner.Effect() " + u.name); }
		u.Stun(null, stunTime);
	}
}
