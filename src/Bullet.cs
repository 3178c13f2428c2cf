using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Bullet : MonoBehaviour
{
	public bool debug;
	
	public float range;
	public float speed;
	public float damage;

	public Effect hitEffect;
	
	protected Actor launcher;
	
	private Vector3 startPos;
	
	public virtual void Start()
	{
		if (!collider.isTrigger) {
			Debug.LogWarning(name + " -- collider should be a trigger!");
		}
	}
	
	public virtual void Update()
	{
		if (Vector3.Distance(startPos, transform.position) > range) {
			if (debug) {
				Debug.Log(name + " expired");
			}
			Destroy(gameObject);
		}
	}
	
	protected virtual void OnTriggerEnter(Collider other)
	{
		if (debug) { Debug.Log(name + ".OnTriggerEnter() " + other.gameObject.name); }
		
		if (other.isTrigger) {
			// if this trigger is a sensor, e.g. the enemy catcher, then ignore it. we don't want the bullet to be caught and to disappear.
			return;
		}
		
		// the shield is a special case: bullets that come from the same shield user should not be affected by the shield
		
		Shield shield = other.gameObject.GetComponent<Shield>();
		if (shield != null && shield.user == launcher) {
			return;
		}
		
		Actor target = other.gameObject.GetComponent<Actor>();
		if (launcher == target) {
			// projectile has fired at itself, ignore
			return;
		}
		
		BulletIgnore ignore = other.gameObject.GetComponent<BulletIgnore>();
		if (ignore && ignore.IsOnIgnoreList(launcher)) {
			return;
		}
		
		if (target != null) {
			target.Damage(damage, launcher);
		}
		
		if (other.rigidbody) {
			other.rigidbody.AddForceAtPosition(rigidbody.velocity * rigidbody.mass, transform.position);
		}
		
		if (hitEffect) {
			Instantiate(hitEffect, transform.position, Quaternion.identity);
		}

		Destroy(gameObject);
	}
	
	public void Launch(Vector3 direction, Vector3 velocity, Actor launchedBy)
	{
		if (debug) { Debug.Log(name + ".Launch() " + direction.ToString()); }
		
		launcher = launchedBy;
		startPos = transform.position;
		
		rigidbody.velocity = velocity;
		rigidbody.AddForce(speed * direction.normalized);
	}
}

public class BulletIgnore : MonoBehaviour
{
	public Actor[] ignoreBulletsFrom;
	
	public bool IsOnIgnoreList(Actor actor)
	{
		foreach (Actor ignore in ignoreBulletsFrom) {
			if (ignore == actor) {
				return true;
			}
		}
		return false;
	}
}
