/*
 * Tests enemy and hazard behaviour inside a built level. Each test declares its actors as null
 * locals, lets the Scene callback build the level and assign them, then advances time with Steps
 * and Run and checks positions, health, state and enabled components. The ship the level provides
 * is usually made kinematic so that the enemies act on a target that physics does not move.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : LevelTest
{
	/// <summary>
	/// Adds a MoveTo that heads at speed 1 toward a new object placed at the given point, and
	/// returns the same actor so the call can wrap its construction.
	/// </summary>
	static T WithMoveTo<T>(T actor, Vector3 to) where T : Actor
	{
		MoveTo move = actor.gameObject.AddComponent<MoveTo>();
		move.target = Make("target", to).transform;
		move.speed = 1;
		return actor;
	}

	[Fact]
	public void StunnedActorStopsAndWakesWhenTheStunRunsOut()
	{
		Bomber bomber = null;
		Spikebox spikes = null;
		Rotator rotator = null;
		// The locals above are assigned inside this callback, so they are only usable after Scene
		// returns.
		Scene(() => {
			BuildLevel();
			bomber = WithMoveTo(Body<Bomber>("bomber", new Vector3(-5, 5, 0), 10), new Vector3(5, 5, 0));
			bomber.bombPrefab = Prefab<Bomb>("bomb");
			bomber.dropInterval = 0.01f;
			spikes = WithMoveTo(Body<Spikebox>("spikes", new Vector3(-5, -5, 0), 10), new Vector3(5, -5, 0));
			rotator = Body<Rotator>("rotator", new Vector3(8, 8, 0), 10);
			rotator.gameObject.AddComponent<RotateTo>();
		});
		int awakened = 0;
		// Counts every ActorAwakened raised after subscription; the three actors stunned below
		// should raise it once each.
		Actor.ActorAwakened += a => awakened++;
		Steps(1);
		Assert.NotNull(Object.FindObjectOfType(typeof(Bomb)));
		foreach (Actor a in new Actor[] { bomber, spikes, rotator }) {
			// A stun of 0.5 seconds: after two frames and 0.4 seconds the bomber must still stand
			// where it stopped, and 0.2 seconds later the stun has run out for all three.
			a.Stun(null, 0.5f);
		}
		Steps(2);
		Vector3 stopped = bomber.transform.position;
		Assert.False(bomber.GetComponent<MoveTo>().enabled);
		Assert.False(rotator.GetComponent<RotateTo>().enabled);
		Run(0.4f);
		Assert.Equal(stopped, bomber.transform.position);
		Run(0.2f);
		Assert.Equal(3, awakened);
		Assert.True(bomber.GetComponent<MoveTo>().enabled);
		Assert.True(spikes.GetComponent<MoveTo>().enabled);
		Assert.True(rotator.GetComponent<RotateTo>().enabled);
		Assert.False(bomber.IsStunned());
		Run(0.5f);
		// Once awake, the MoveTo carries the bomber on toward its target at x 5, so x grows past
		// the stopped point.
		Assert.True(bomber.transform.position.x > stopped.x);
	}

	[Fact]
	public void HomingEnemiesChaseTheLocalPlayersShipWithinTheirRadius()
	{
		Aimer aimer = null;
		Bee bee = null;
		Rammer rammer = null;
		Chaser chaser = null;
		Patrol patrol = null;
		Scene(() => {
			BuildLevel();
			aimer = Body<Aimer>("aimer", new Vector3(5, 0, 0), 10);
			aimer.bullet = BulletPrefab(1);
			bee = Body<Bee>("bee", new Vector3(-5, 0, 0), 10);
			rammer = Body<Rammer>("rammer", new Vector3(0, -30, 0), 10);
			patrol = Body<Patrol>("patrol", new Vector3(8, -8, 0), 10);
			chaser = Body<Chaser>("chaser", new Vector3(0, -5, 0), 10);
			chaser.gameObject.AddComponent<AudioSource>();
			chaser.bullet = BulletPrefab(1);
			Sensor<Sensor>(chaser, 6);
		});
		// Kinematic, so forces do not push the ship, while the enemies still chase and shoot at
		// it.
		ship.rigidbody.isKinematic = true;
		Run(2);
		Assert.True(aimer.transform.position.x < 5);
		Assert.True(bee.transform.position.x > -5);
		// The rammer starts far below the others and is expected to keep its y within three
		// decimals, while the enemies placed nearer must have moved.
		Assert.Equal(-30, rammer.transform.position.y, 3);
		Assert.True(patrol.transform.position != new Vector3(8, -8, 0));
		Assert.True(chaser.transform.position.y > -5);
		Assert.True(Field<float>(ship, "health") < 100);
	}

	[Fact]
	public void TurretTracksWithinFortyFiveDegrees()
	{
		Turret turret = null;
		Scene(() => {
			BuildLevel();
			turret = Body<Turret>("turret", new Vector3(0, 5, 0), 10);
			turret.rotSpeed = 90;
			turret.gameObject.AddComponent<AudioSource>();
			turret.bullet = BulletPrefab(1);
		});
		ship.rigidbody.isKinematic = true;
		Steps(1);
		// The ship is placed level with the turret, 10 units to its right, and the turret is told
		// of it directly rather than through a collider.
		ship.transform.position = new Vector3(10, 5, 0);
		turret.OnSensorEnter(ship);
		Run(2);
		float z = turret.transform.eulerAngles.z;
		// Eulerangles are in 0 to 360, so about 315 here is a turn of 45 degrees clockwise, the
		// limit the test name gives.
		Assert.True(z > 314.9f && z < 316.6f, "z " + z);
		turret.OnSensorExit(ship);
		ship.transform.position = new Vector3(-10, 5, 0);
		Run(1);
		// After OnSensorExit the turret should no longer track, so moving the ship to the other
		// side leaves the angle unchanged.
		Assert.Equal(z, turret.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void ProximityMineActivatesAndDetonatesByItsTriggers()
	{
		ProximityMine near = null, hit = null, timed = null;
		Scene(() => {
			BuildLevel();
			near = Body<ProximityMine>("near", new Vector3(5, 0, 0), 10);
			Sensor<Sensor>(near, 2);
			near.activate = ProximityMine.ACTIVATE_TRIGGER.Proximity;
			near.detonate = ProximityMine.DETONATE_TRIGGER.Damage;
			near.detonate_scale = 3;
			hit = Body<ProximityMine>("hit", new Vector3(-5, 0, 0), 100);
			hit.activate = ProximityMine.ACTIVATE_TRIGGER.Damage;
			hit.activate_scale = 4;
			hit.detonate = ProximityMine.DETONATE_TRIGGER.deltaTime;
			hit.detonate_scale = 0.5f;
			timed = Body<ProximityMine>("timed", new Vector3(0, -5, 0), 10);
			timed.activate = ProximityMine.ACTIVATE_TRIGGER.deltaTime;
			timed.activate_scale = 0.5f;
			timed.detonate = ProximityMine.DETONATE_TRIGGER.Proximity;
		});
		ship.rigidbody.isKinematic = true;
		Steps(1);
		// This enter comes before timed has activated, so it must not detonate it; the second
		// enter further down does.
		timed.OnSensorEnter(ship);
		// Activate_scale is never set on near in the test; it is expected to read 2, the radius
		// given to its sensor.
		Assert.Equal(2, near.activate_scale, 3);

		ship.transform.position = new Vector3(5, 0, 0);
		Steps(1);
		Assert.Equal(ProximityMine.BOMB_STATE.Activated, near.state);
		Assert.True(near.IsStunned());
		// Detonate_scale is 3: after one hit of 2 the mine stands, after a second (4 in all) it is
		// gone.
		near.Damage(2, null);
		Steps(1);
		Assert.True(near);
		near.Damage(2, null);
		Steps(1);
		Assert.False(near);

		// Activate_scale is 4: 3 damage leaves hit Idle, a further 3 (6 in all) activates it, and
		// its 0.5 second detonation delay has passed within the following 2 seconds.
		hit.Damage(3, null);
		Run(1);
		Assert.Equal(ProximityMine.BOMB_STATE.Idle, hit.state);
		hit.Damage(3, null);
		Assert.Equal(ProximityMine.BOMB_STATE.Activated, hit.state);
		Run(2);
		Assert.False(hit);

		// Timed activates after 0.5 seconds, long passed by the frames and the 3 seconds run
		// above.
		Assert.Equal(ProximityMine.BOMB_STATE.Activated, timed.state);
		timed.OnSensorEnter(ship);
		Steps(1);
		Assert.False(timed);
	}

	[Fact]
	public void HazardsHurtWhatTouchesThem()
	{
		Generator generator = null;
		Barrier barrier = null;
		Steam steam = null;
		Shutter shutter = null;
		Cog cog = null;
		Actor a = null, b = null, c = null;
		Scene(() => {
			BuildLevel();
			GameObject wall = Make("barrier", new Vector3(20, 0, 0));
			wall.AddComponent<BoxCollider>();
			wall.AddComponent<MeshRenderer>();
			wall.AddComponent<Oscillate>();
			barrier = wall.AddComponent<Barrier>();
			barrier.damage = 5;
			generator = Body<Generator>("generator", new Vector3(30, 0, 0), 10);
			generator.barrier = barrier;
			generator.shield = Make("shield");
			generator.shield.AddComponent<MeshRenderer>();
			generator.shield.AddComponent<Oscillate>();
			generator.generatorColor = Color.blue;
			a = Body<Box>("a", new Vector3(20, 0, 0), 100);

			steam = Body<Steam>("steam", new Vector3(-20, 0, 0), 10);
			steam.GetComponent<BoxCollider>().isTrigger = true;
			steam.exhaust = Make<ParticleSystem>("exhaust");
			steam.gameObject.AddComponent<AudioSource>();
			steam.damage = 60;
			steam.interval = 0.5f;
			b = Body<Box>("b", new Vector3(-20, 0.2f, 0), 100);

			shutter = Make<Shutter>("shutter", new Vector3(0, -20, 0));
			shutter.gameObject.AddComponent<BoxCollider>();
			c = Body<Box>("c", new Vector3(0, -20, 0), 100);
			cog = Body<Cog>("cog", new Vector3(40, 0, 0), 10);
			cog.rigidbody.isKinematic = true;
		});
		Steps(2);
		// The barrier's damage of 5 is expected to have taken exactly 5 from a's 100 over these
		// two frames.
		Assert.Equal(95, Field<float>(a, "health"), 3);
		Assert.Equal(Color.blue.b, barrier.renderer.material.color.b);
		Assert.True(Field<float>(b, "health") < 100);
		Run(1);
		Assert.True(Field<float>(c, "health") < 0 || !c);
		// Steam has 10 health yet is expected to survive 100 damage.
		steam.Damage(100, null);
		Assert.True(steam);

		// Killing the generator is expected to remove the barrier it guards.
		generator.Die(ship);
		Steps(1);
		Assert.False(barrier);

		// One point of damage is enough to make the kinematic cog a physics body.
		cog.Damage(1, null);
		Assert.False(cog.rigidbody.isKinematic);
	}

	[Fact]
	public void MissileFollowsItsTargetAndExplodesOnImpact()
	{
		Mothership mothership = null;
		Scene(() => {
			BuildLevel();
			Missile missile = Body<Missile>("missile", Vector3.zero, 1);
			missile.rigidbody.isKinematic = true;
			missile.gameObject.AddComponent<AudioSource>();
			missile.thrusterOld = Make<ParticleEmitter>("exhaust");
			missile.impactExplosion = Prefab<Effect>("boom");
			missile.thrustForce = 30;
			Host.MakePrefab(missile.gameObject);
			mothership = Body<Mothership>("mothership", new Vector3(0, 10, 0), 10);
			mothership.missilePrefab = missile;
		});
		ship.rigidbody.isKinematic = true;
		Steps(1);
		mothership.LaunchMissile(ship);
		Missile launched = (Missile)Object.FindObjectOfType(typeof(Missile));
		Assert.True(launched.thrusterOld.emit);
		// Within 2 seconds at thrust 30 the missile must reach the ship, vanish, leave a boom
		// effect and take health from the ship.
		Run(2);
		Assert.False(launched);
		Assert.NotNull(Object.FindObjectOfType(typeof(Effect)));
		Assert.True(Field<float>(ship, "health") < 100);
	}

	[Fact]
	public void SpawnerSpawnsAndFireBlowsAndBlockerShowsItsDamage()
	{
		Spawner spawner = null;
		Fire fire = null;
		Blocker blocker = null;
		Texture[] frames = { new Texture(), new Texture(), new Texture(), new Texture() };
		Scene(() => {
			BuildLevel();
			spawner = Body<Spawner>("spawner", new Vector3(0, -10, 0), 10);
			spawner.spawnObject = Make("rock");
			spawner.spawnObject.AddComponent<Rigidbody>().useGravity = false;
			Host.MakePrefab(spawner.spawnObject);
			spawner.spawnTime = 0.5f;
			spawner.spawnForce = 2;
			fire = Body<Fire>("fire", new Vector3(10, -10, 0), 10);
			fire.exhaust = Make<ParticleSystem>("flame");
			fire.exhaust.enableEmission = false;
			fire.interval = 0.5f;
			fire.shootDelay = 0.1f;
			fire.bullet = BulletPrefab(1);
			blocker = Body<Blocker>("blocker", new Vector3(-10, -10, 0), 100);
			GameObject look = Make("look");
			look.transform.parent = blocker.transform;
			look.AddComponent<MeshRenderer>();
			look.AddComponent<TextureAnim>().textures = frames;
			look.GetComponent<TextureAnim>().delay = 0;
		});
		Run(1.2f);
		// With spawnTime 0.5, 1.2 seconds holds spawns at 0.5 and 1.0, so exactly two rock clones
		// are expected.
		Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType(typeof(Rigidbody)), r => r.name == "rock(Clone)").Length);
		Assert.NotNull(Object.FindObjectOfType(typeof(Bullet)));
		// Both have 10 health, yet 100 damage must leave them standing.
		spawner.Damage(100, null);
		fire.Damage(100, null);
		Assert.True(spawner && fire);
		// Half of the blocker's 100 health is expected to show the second of its four frames.
		blocker.Damage(50, null);
		Assert.Same(frames[1], blocker.GetComponentInChildren<MeshRenderer>().material.GetTexture("_MainTex"));
	}
}
