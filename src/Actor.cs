/*
 * Gives game characters health, shooting, healing, poison and stun, and reports each change
 * through static events shared by all actors. Start copies the serialized health into maxHealth
 * before subclass setup runs in OnStart. Each frame, Update fades any hit highlight and applies
 * poison as damage scaled by frame time. It then counts stun down, and reaches the subclass hook
 * OnUpdate only when the actor is not stunned. Damage and ReduceHealthBy call Die once health
 * reaches zero; Die marks the actor dead, destroys it and raises ActorDied with its points.
 */
using UnityEngine;

public class Actor : MonoBehaviour
{
	public bool debug;
	public Effect damageEffect;
	public Effect dieEffect;
	public Effect healEffect;
	public Effect stunEffect;
	public Effect poisonEffect;
	public Effect cureEffect;
	
	public Color healColor = Color.blue;
	public Color damageColor = Color.red;
	public Color poisonColor = Color.green;
	public Color stunColor = Color.yellow;
	
	/// <summary>
	/// Each event passes the affected actor first; the damage event carries the change as a
	/// negative amount.
	/// </summary>
	public delegate void ActorShotHandler(Actor actor, Bullet bullet, Vector3 direction);
	public delegate void ActorDamagedHandler(Actor actor, float damage, float health, float maxHealth);
	public delegate void ActorHealedHandler(Actor actor, float heal, float health, float maxHealth);
	public delegate void ActorDiedHandler(Actor actor, Actor killedBy, int points);
	public delegate void ActorPoisonedHandler(Actor actor, Actor poisonedBy, float damageOverTime);
	public delegate void ActorCuredHandler(Actor actor);
	public delegate void ActorStunnedHandler(Actor actor, Actor stunnedBy, float time);
	public delegate void ActorAwakenedHandler(Actor actor);
	/// <summary>
	/// Static, so one subscription hears about every actor in the scene.
	/// </summary>
	public static event ActorShotHandler ActorShot;
	public static event ActorDamagedHandler ActorDamaged;
	public static event ActorHealedHandler ActorHealed;
	public static event ActorDiedHandler ActorDied;
	public static event ActorPoisonedHandler ActorPoisoned;
	public static event ActorCuredHandler ActorCured;
	public static event ActorStunnedHandler ActorStunned;
	public static event ActorAwakenedHandler ActorAwakened;
	
	private Player player;
	/// <summary>
	/// Created on first read when none was assigned; the setter links the new player back to this
	/// actor and does nothing when the same player is set again.
	/// </summary>
	public Player Player {
		get {
			if (player == null) {
				player = new Player();
			}
			return player;
		}
		set {
			if (player == value) {
				return;
			}
			player = value;
			player.Actor = this;
		}
	}
	
	/// <summary>
	/// Passed to ActorDied listeners when this actor dies.
	/// </summary>
	[SerializeField] private int points;
	/// <summary>
	/// Current health; its inspector value at Start also becomes maxHealth.
	/// </summary>
	[SerializeField] protected float health;
	/// <summary>
	/// Damage per second while poisoned; zero means not poisoned.
	/// </summary>
	private float poisonDamage;
	private Color defaultCol = Color.white;
	
	public Bullet bullet;
	public Transform bulletAnchor;
	public float shootDelay = 1.0f;
	/// <summary>
	/// Starts at zero, so with shootDelay 1 the first shot is possible only once game time passes
	/// one second.
	/// </summary>
	private float lastShootTime;
	protected float maxHealth;
	/// <summary>
	/// Seconds of stun left; any positive value means stunned.
	/// </summary>
	private float stunTime;
	
	public bool Dead {
		get { return dead; }
	}
	protected bool dead;
	
	private float hiliteTimestamp;
	private float hiliteTime = 0.1f;
	
	/// <summary>
	/// Falls back to the actor's own transform as the muzzle when no anchor is set.
	/// </summary>
	void Start ()
	{
		if (!bulletAnchor) {
			bulletAnchor = transform;
		}
		maxHealth = health;
		OnStart();
	}
	
	public virtual void OnStart()
	{
	}
	
	void Update ()
	{
		// Restores the default color once the last highlight is older than hiliteTime; this runs
		// even while the app is not running.
		if (hiliteTimestamp >= 0 && Time.time - hiliteTimestamp > hiliteTime) {
			Toolkit.SetColorRecursively(transform, "_Color", defaultCol);
			hiliteTimestamp = 0;
		}
		
		if (!App.IsRunning()) {
			return;
		}
		
		// Poison ticks before the stun check, so stunned actors still lose health; at 2 per second
		// and 60 frames per second each frame removes about 0.033, and the actor itself is passed
		// as the attacker.
		if (poisonDamage != 0) {
			Damage(poisonDamage * Time.deltaTime, this);
		}
		
		// While stunned, the subclass OnUpdate is skipped; Awaken fires in the frame the countdown
		// reaches zero or below.
		if (IsStunned()) {
			stunTime -= Time.deltaTime;
			if (!IsStunned()) {
				Awaken();
			}
			return;
		}
		
		OnUpdate();
	}
	
	public virtual void OnUpdate()
	{
	}
	
	public virtual void ShootUp()
	{
		Shoot(transform.up);
	}
	
	public virtual void Shoot()
	{
		Shoot(transform.forward);
	}
	
	public virtual void Shoot(Transform at)
	{
		if (debug) { Debug.Log(name + ".Shoot() toward " + at.ToString()); }
		Vector3 direction = at.position - bulletAnchor.position;
		Shoot(direction);
	}
	
	public virtual void Shoot(Actor target)
	{
		if (debug) { Debug.Log(name + ".Shoot() at " + target.name); }
		// Aims at a temporary point raised by the target collider's half-height above its
		// position, then discards that point after the shot.
		Transform at = new GameObject().transform;
		at.position = target.transform.position;
		at.Translate(0, target.collider.bounds.extents.y, 0);

		Shoot(at);
		Destroy(at.gameObject);
	}
	
	/// <summary>
	/// Returns null without firing when there is no bullet prefab, the cooldown has not passed, or
	/// the direction is zero.
	/// </summary>
	public virtual Bullet Shoot(Vector3 direction)
	{
		if (debug) {
			Debug.Log(name + ".Shoot() in direction " + direction.ToString());
		}
		
		if (bullet == null) {
			return null;
		}
		
		if (!IsReadyToShoot()) {
			return null;
		}
		
		if (direction == Vector3.zero) {
			return null;
		}
		
		if (!bulletAnchor && debug) {
			Debug.LogWarning("Actor.Shoot(): no bullet anchor defined");
		}
		
		Bullet instance = (Bullet) Instantiate(bullet, bulletAnchor.position, Quaternion.identity);
		
		// The bullet starts with the shooter's own rigidbody velocity, if any, before its launch
		// force is added.
		Vector3 velocity = Vector3.zero;
		if (rigidbody) {
			velocity = rigidbody.velocity;
		}
		instance.Launch(direction, velocity, this);
		// Restarts the cooldown checked by IsReadyToShoot.
		lastShootTime = Time.time;
		
		if (ActorShot != null) {
			ActorShot(this, instance, direction);
		}
		
		return instance;
	}
	
	public virtual void Damage(float dam, Actor hitBy)
	{
		if (debug) { Debug.Log(name + ".Damage() " + dam); }

		// Zero damage does nothing and negative damage is refused; for health 10 and dam 3,
		// listeners receive -3, 7 and maxHealth.
		if (dam == 0) {
			return;
		}
		if (dam < 0) {
			Debug.LogWarning(name + ".Damage(): WARNING - damage should not be a negative value. aborting.");
			return;
		}

		health -= dam;
		// Die does not end this method, so the highlight, effect and event still follow the
		// killing blow.
		if (health <= 0) {
			Die(hitBy);
		}
		
		Highlight(damageColor);
		
		if(damageEffect) {
			Instantiate(damageEffect, transform.position, Quaternion.identity);
		}
		
		if (ActorDamaged != null) {
			ActorDamaged(this, -dam, health, maxHealth);
		}
	}
	
	/// <summary>
	/// Like Damage but with no highlight, effect or attacker; a kill here reports no killer.
	/// </summary>
	public virtual void ReduceHealthBy(float dam)
	{
		if (dam <= 0) {
			return;
		}

		health -= dam;
		if (health <= 0) {
			Die (null);
		}
		
		if (ActorDamaged != null) {
			ActorDamaged(this, -dam, health, maxHealth);
		}
	}
	
	public virtual void Die(Actor killedBy)
	{
		if (debug) { Debug.Log(name + ".Die() dead="+dead); }

		// Keeps a second call from repeating the death, e.g. when several hits land in one frame.
		if (dead) {
			return;
		}
		dead = true;
		
		// Destroy takes effect at the end of the frame, so transform is still usable below.
		Destroy(gameObject);

		if(audio) {
			audio.Stop();
		}
		
		if(dieEffect) {
			Instantiate(dieEffect, transform.position, Quaternion.identity);
		}
		
		if (ActorDied != null) {
			ActorDied(this, killedBy, points);
		}
	}
	
	public virtual void HealFully()
	{
		if (debug) { Debug.Log(name + ".HealFully()"); }

		// The reported amount is the gap that was filled, e.g. 3 when health is 7 of 10.
		float heal = maxHealth - health;
		health = maxHealth;
		
		Highlight(healColor);
		
		if(healEffect) {
			Effect effect = (Effect) Instantiate(healEffect, transform.position, transform.rotation);
			effect.transform.parent = transform;
		}
		
		if (ActorHealed != null) {
			ActorHealed(this, heal, health, maxHealth);
		}
	}
	
	public virtual void Heal(float h)
	{
		if (debug) { Debug.Log(name + ".Heal() " + h); }
		
		// A negative value is only warned about and still applied.
		if (h < 0) {
			Debug.LogWarning(name + ".Heal() -- WARNING: value should not be negative");
		}
		
		// Capped at maxHealth, but listeners receive h as passed: health 8 of 10 healed by 5 ends
		// at 10 yet reports 5.
		health += h;
		if (health > maxHealth) {
			health = maxHealth;
		}
		
		Highlight(healColor);
		
		if(healEffect) {
			Effect effect = (Effect) Instantiate(healEffect, transform.position, transform.rotation);
			effect.transform.parent = transform;
		}
		
		if (ActorHealed != null) {
			ActorHealed(this, h, health, maxHealth);
		}
	}
	
	public virtual void HealFraction (float fraction)
	{
		if (debug) { Debug.Log(name + " Actor.Heal() " + fraction); }

		// Heals a fraction of maximum health, not of current health: maxHealth 10 with fraction
		// 0.25 heals 2.5.
		fraction = Mathf.Clamp(fraction, 0f, 1f); 
		// stop simply to heal fraction of current health. That would require dynamically decreasing healing amounts for each heal(). Heals are not like sunburn!
		// OTOH, perhaps using fraction of base health maybe the way to go... but then maybe better to heal just a fixed amount
		
		float heal = maxHealth * fraction;
		health += heal;
		if (health > maxHealth) {
			health = maxHealth;
		}

		Highlight(healColor);
		
		if(healEffect) {
			Effect effect = (Effect) Instantiate(healEffect, transform.position, transform.rotation);
			effect.transform.parent = transform;
		}
		
		if (ActorHealed != null) {
			ActorHealed(this, heal, health, maxHealth);
		}
	}
	
	public virtual void Poison (float damageOverTime, Actor poisonedBy)
	{
		if (debug) { Debug.Log(name + ".Poison() " + damageOverTime); }

		// Replaces any earlier poison rate rather than adding to it.
		poisonDamage = damageOverTime;

		Highlight(poisonColor);

		if(poisonEffect) {
			Effect effect = (Effect) Instantiate(poisonEffect, transform.position, transform.rotation);
			effect.transform.parent = transform;
		}
		
		if (ActorPoisoned != null) {
			ActorPoisoned(this, poisonedBy, damageOverTime);
		}
	}
	
	public virtual void Cure ()
	{
		if (debug) { Debug.Log(name + ".Cure()"); }
		// A zero rate stops the per-frame damage in Update.
		poisonDamage = 0;

		if(cureEffect) {
			Effect effect = (Effect) Instantiate(cureEffect, transform.position, transform.rotation);
			effect.transform.parent = transform;
		}
		
		if (ActorCured != null) {
			ActorCured(this);
		}
	}
	
	public virtual void Stun(Actor stunnedBy, float time)
	{
		if (debug) { Debug.Log(name + ".Stun()"); }
		
		// Replaces the remaining stun time instead of adding to it; Update counts it down and
		// calls Awaken.
		stunTime = time;
		
		Highlight(stunColor);

		if(stunEffect) {
			Effect effect = (Effect) Instantiate(stunEffect, transform.position, transform.rotation);
			effect.transform.parent = transform;
		}
		
		if (ActorStunned != null) {
			ActorStunned(this, stunnedBy, time);
		}
	}
	
	/// <summary>
	/// Only raises the event; it does not clear stunTime.
	/// </summary>
	public virtual void Awaken ()
	{
		if (debug) { Debug.Log(name + ".Awaken()"); }
		if (ActorAwakened != null) {
			ActorAwakened(this);
		}
	}
	
	public bool IsReadyToShoot ()
	{
		// Strictly greater, so a shot exactly shootDelay seconds after the last one is refused.
		return Time.time - lastShootTime > shootDelay;
	}
	
	public bool IsPoisoned ()
	{
		return poisonDamage != 0;
	}
	
	public bool IsStunned ()
	{
		return stunTime > 0;
	}
	
	public bool IsFullyHealed ()
	{
		// Exact float comparison; holds after HealFully or when a heal is capped.
		return health == maxHealth;
	}
	
	public bool IsInRange (Vector3 of)
	{
		// Uses the assigned bullet prefab's range, so a bullet must be set.
		return Vector3.Distance(transform.position, of) <= bullet.range;
	}
	
	public bool IsApproxAtPosition (Vector3 p, float tolerance)
	{
		return Vector3.Distance(transform.position, p) < tolerance;
	}
	
	private void Highlight(Color c)
	{
		if (debug) { Debug.Log(name + ".Highlight()"); }
		
		Toolkit.SetColorRecursively(transform, "_Color", c);
		// Update compares this timestamp with hiliteTime to restore defaultCol.
		hiliteTimestamp = Time.time;
	}
	
	/** subclasses should implement these methods */
	public virtual void OnSensorEnter(Actor other)
	{
	}

	public virtual void OnSensorStay(Actor other)
	{
	}

	public virtual void OnSensorExit(Actor other)
	{
	}
}
