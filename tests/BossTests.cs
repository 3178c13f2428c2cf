/*
 * Runs each boss script in a built level and checks its order of states, its sound and music, its
 * damage to the ship and what its death turns on or off. Each test builds its objects inside
 * Scene, then advances time with Steps, Run or States. States records each change of the boss's
 * field named state, once per frame. Boss gives every boss the same kinematic trigger body with a
 * 2-unit box, an audio source, a disabled Rotate and a bullet prefab. Each test then wires only
 * the parts its boss type reads, and makes the ship kinematic so it can place it by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests : LevelTest
{
	/// <summary>
	/// Assigned inside each scene setup so the track assertions can reach the player after the
	/// lambda has run.
	/// </summary>
	static MusicPlayer music;

	static T Boss<T>(Vector3 position) where T : Boss
	{
		T boss = Body<T>("boss", position, 100);
		boss.rigidbody.isKinematic = true;
		boss.GetComponent<BoxCollider>().isTrigger = true;
		boss.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		boss.gameObject.AddComponent<AudioSource>();
		// Added disabled so the Nature test can check that the boss has switched it on.
		boss.gameObject.AddComponent<Rotate>().enabled = false;
		boss.bullet = BulletPrefab(1);
		// Empty by default so each boss has an array; the Steampunk test puts in one barrier.
		boss.barriers = new Barrier[0];
		return boss;
	}

	static GameObject Child(string name, Transform parent, Vector3 local)
	{
		GameObject go = Make(name);
		// The parent is set before localPosition because setting a parent keeps the world pose.
		// Set the other way round, the offset would be kept as a world position instead of being
		// taken in the parent's space.
		go.transform.parent = parent;
		go.transform.localPosition = local;
		return go;
	}

	/// <summary>
	/// Keeps only changes: frames reading rise, rise, rotate, rotate, rise give rise, rotate, rise.
	/// The loop steps one Frame at a time until the summed time reaches seconds, so the last step
	/// may pass it slightly.
	/// </summary>
	static List<string> States(object boss, float seconds)
	{
		List<string> seen = new List<string>();
		for (float t = 0; t < seconds; t += Frame) {
			Host.Step(Frame);
			string state = Field<object>(boss, "state").ToString();
			if (seen.Count == 0 || seen[seen.Count - 1] != state) {
				seen.Add(state);
			}
		}
		return seen;
	}

	[Fact]
	public void BossSensorActivatesTheBossAndItsDeathRestoresTheMusic()
	{
		SteampunkBoss boss = null;
		Barrier barrier = null;
		Scene(() => {
			BuildLevel();
			music = Music();
			boss = Boss<SteampunkBoss>(new Vector3(50, 0, 0));
			boss.boss = Child("body", boss.transform, Vector3.zero);
			boss.highPoint = Child("high", boss.transform, Vector3.up).transform;
			boss.lowPoint = Child("low", boss.transform, Vector3.zero).transform;
			boss.emitters = new GameObject[0];
			boss.DisableOnDeath = new GameObject[] { boss.boss };
			boss.activateSound = new AudioClip { name = "roar" };
			barrier = Make<Barrier>("barrier", new Vector3(30, 0, 0));
			barrier.gameObject.SetActive(false);
			boss.barriers = new[] { barrier };
			GameObject sensor = Make("boss sensor", new Vector3(0, 5, 0));
			sensor.AddComponent<BoxCollider>().isTrigger = true;
			sensor.AddComponent<BossSensor>().boss = boss;
		});
		ship.rigidbody.isKinematic = true;
		// The ship is placed on the sensor only after a first frame. The two frames that follow
		// let the sensor react before the asserts.
		Steps(1);
		ship.transform.position = new Vector3(0, 5, 0);
		Steps(2);
		Assert.True(Logged("[sound] roar"));
		Assert.Equal("track5", music.audio.clip.name);
		Assert.True(barrier.gameObject.activeSelf);
		boss.rotateSpeed = 360;
		ship.transform.position = boss.transform.position;
		// Only the first five changes are compared, since 2.5 s may hold more. The ship sits on
		// the boss, so the health check after this call sees contact damage.
		Assert.Equal(new List<string> { "rise", "rotate", "sink", "rotate", "rise" }, States(boss, 2.5f).GetRange(0, 5));
		Assert.True(Field<float>(ship, "health") < 100);

		boss.Die(ship);
		Steps(1);
		Assert.Equal("track3", music.audio.clip.name);
		// Passes when the barrier converts to false, as a destroyed engine object does.
		Assert.False(barrier);
		Assert.False(boss.boss.activeSelf);
	}

	[Fact]
	public void AlienBossTurnsTowardThePlayerWhileFollowing()
	{
		AlienBoss boss = null;
		Scene(() => {
			BuildLevel();
			music = Music();
			ship.tag = "Player";
			ship.transform.position = new Vector3(0, 10, 0);
			ship.rigidbody.isKinematic = true;
			boss = Boss<AlienBoss>(Vector3.zero);
			boss.ROTATE_SPEED = 90;
			boss.DUR_ROTATE = 0.5f;
			boss.DUR_SLOWING = 0.1f;
			// Kept well past the six seconds the test runs, so the turning seen at the end is
			// still during the follow.
			boss.DUR_FOLLOW = 100;
			boss.tongue = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				boss.tongue[i] = Child("tongue", boss.transform, Vector3.zero);
				boss.tongue[i].AddComponent<BoxCollider>();
				boss.tongue[i].AddComponent<MoveTo>().target = Child("tip", boss.transform, Vector3.up * 8).transform;
			}
		});
		Run(1);
		Assert.Equal(2, Field<int>(boss, "state"));
		Run(5);
		int deactivate = Field<int>(boss, "deactivate");
		// The expected facing is 180 or 0 degrees depending on the boss's deactivate field.
		float facing = deactivate == 0 ? 180 : 0;
		Assert.True(Gap(boss.transform.eulerAngles.z, facing) < 3, "z " + boss.transform.eulerAngles.z + " deactivate " + deactivate);
	}

	/// <summary>
	/// Shortest angle between two headings. Gap(359, 1): 358 mod 360 is 358, which is over 180, so
	/// 360 - 358 = 2. Gap(-10, 350): 360 mod 360 is 0.
	/// </summary>
	static float Gap(float a, float b)
	{
		float d = Mathf.Abs(a - b) % 360;
		return d > 180 ? 360 - d : d;
	}

	[Fact]
	public void LavaBossLoopsLeftFireRightFireAndRisesInTheMiddle()
	{
		LavaBoss boss = null;
		Scene(() => {
			BuildLevel();
			music = Music();
			boss = Boss<LavaBoss>(new Vector3(0, 20, 0));
			boss.lobster = Child("lobster", boss.transform, Vector3.zero);
			boss.fireEmitter = Child("fire", boss.lobster.transform, Vector3.zero);
			boss.fireEmitter.transform.localRotation = Quaternion.Euler(0, 0, 60);
			boss.turnPointL = Child("left", boss.transform, new Vector3(-5, 0, 0)).transform;
			boss.turnPointR = Child("right", boss.transform, new Vector3(5, 0, 0)).transform;
			boss.lowerMiddlePoint = Child("lower", boss.transform, new Vector3(0, -2, 0)).transform;
			boss.upperMiddlePoint = Child("upper", boss.transform, new Vector3(0, 3, 0)).transform;
			boss.turnSpeed = 180;
			boss.fireSpeed = 120;
			boss.rotationSpeed = 90;
			boss.deactivatedOnDeath = new GameObject[0];
		});
		ship.rigidbody.isKinematic = true;
		// With the ship still where BuildLevel left it, half a second shows only idle. Moving the
		// ship one unit above the boss starts the loop.
		Assert.Equal(new List<string> { "idle" }, States(boss, 0.5f));
		ship.transform.position = boss.transform.position + Vector3.up;
		List<string> states = States(boss, 12);
		Assert.Equal(new List<string> { "goingLeft", "turning", "fire", "goingRight", "turning", "fire", "goingMiddle", "rising", "sinking", "goingLeft" }, states.GetRange(0, 10));
		// After the loop the boss must have lost its box collider.
		Assert.Null(boss.GetComponent<BoxCollider>());
		Assert.True(Field<float>(ship, "health") < 100);
	}

	[Fact]
	public void NatureBossPatrolsAndShootsOnlyOnceTheShipArrives()
	{
		NatureBoss boss = null;
		Scene(() => {
			BuildLevel();
			music = Music();
			boss = Boss<NatureBoss>(new Vector3(0, 20, 0));
			boss.bee = Child("bee", boss.transform, Vector3.zero);
			boss.tail = Child("tail", boss.bee.transform, Vector3.zero);
			boss.tail.transform.localRotation = Quaternion.Euler(0, 0, 45);
			boss.wings = new[] { Child("wing", boss.bee.transform, Vector3.zero) };
			boss.localTurnpointL = Child("left", boss.transform, new Vector3(-5, 0, 0)).transform;
			boss.localTurnpointR = Child("right", boss.transform, new Vector3(5, 0, 0)).transform;
			boss.moveSpeed = 10;
			boss.turnSpeed = 180;
			boss.activatedOnDeath = new[] { Make("flowers") };
			boss.activatedOnDeath[0].SetActive(false);
			boss.disabledOnDeath = new GameObject[0];
			boss.dieEffect = Prefab<Effect>("burst");
		});
		ship.rigidbody.isKinematic = true;
		List<string> states = States(boss, 5);
		Assert.Equal(new List<string> { "movingToLeft", "turning", "movingToRight", "turning", "movingToLeft" }, states.GetRange(0, 5));
		ship.transform.position = boss.transform.position + new Vector3(0, 3, 0);
		Run(2);
		// Three units above the boss the ship is not hurt during the patrol. One unit above, the
		// next asserts expect damage and Rotate switched on.
		Assert.Equal(100, Field<float>(ship, "health"));
		ship.transform.position = boss.transform.position + Vector3.up;
		Run(2);
		Assert.True(boss.GetComponent<Rotate>().enabled);
		Assert.True(Field<float>(ship, "health") < 100);
		boss.Die(ship);
		Steps(1);
		Assert.True(boss.activatedOnDeath[0].activeSelf);
		Assert.NotNull(Object.FindObjectOfType(typeof(Effect)));
	}

	[Fact]
	public void SpaceBossRaisesShootsSinksAtItsOwnSpeedAndGrabsWithTheNearestArm()
	{
		SpaceBoss boss = null;
		SpaceBossArm near = null, far = null;
		GameObject plane = null;
		Scene(() => {
			BuildLevel();
			music = Music();
			boss = Boss<SpaceBoss>(new Vector3(0, 20, 0));
			boss.speedUp = 10;
			boss.speedDown = 20;
			boss.duranceShooting = 1;
			boss.duranceGrabbing = 0.1f;
			GameObject stand = Child("stand", boss.transform, Vector3.zero);
			boss.tower = Child("tower", stand.transform, Vector3.zero);
			boss.inPosition = Child("in", boss.transform, Vector3.zero).transform;
			boss.outPosition = Child("out", boss.transform, new Vector3(0, 10, 0)).transform;
			SpaceBossGun gun = Child("gun", boss.tower.transform, Vector3.zero).AddComponent<SpaceBossGun>();
			gun.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			boss.turrets = new[] { gun };
			boss.rotateSpeeds = new[] { 90f };
			boss.arms = new SpaceBossArm[2];
			for (int i = 0; i < 2; i++) {
				SpaceBossArm arm = Child("arm", boss.transform, new Vector3(i == 0 ? -4 : 4, -4, 0)).AddComponent<SpaceBossArm>();
				arm.extendSpeed = arm.retractSpeed = 10;
				arm.claw = Child("claw", arm.transform, Vector3.zero).AddComponent<SpaceBossClaw>();
				arm.claw.upperHalf = Child("upper", arm.claw.transform, Vector3.zero).transform;
				arm.claw.lowerHalf = Child("lower", arm.claw.transform, Vector3.zero).transform;
				arm.claw.upperOpenRotation = new Vector3(0, 0, 30);
				arm.claw.lowerOpenRotation = new Vector3(0, 0, -30);
				arm.claw.openSpeed = arm.claw.closeSpeed = 60;
				boss.arms[i] = arm;
			}
			// Arm 1 hangs at x 4 and arm 0 at x -4, both 4 below the boss at y 20, so at (4,16)
			// and (-4,16). The ship later moves to (6,16), 2 units from arm 1 and 10 from arm 0,
			// so arm 1 is the near one.
			near = boss.arms[1];
			far = boss.arms[0];
			plane = Make("plane", new Vector3(40, 0, 0));
			plane.AddComponent<BoxCollider>().isTrigger = true;
			plane.AddComponent<PlaneTrigger>();
		});
		ship.rigidbody.isKinematic = true;
		Steps(1);
		Assert.False(near.IsVisible());
		ship.transform.position = boss.transform.position;
		// Compared whole, not as a prefix: within 1.1 s the boss goes from raising to shooting and
		// no further.
		Assert.Equal(new List<string> { "raising", "shooting" }, States(boss, 1.1f));
		ship.transform.position = new Vector3(6, 16, 0);
		plane.transform.position = boss.tower.transform.position;
		Steps(1);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Bullet)).Length);

		// With the frames already spent shooting, 0.95 s more carries past the 1-second
		// duranceShooting.
		States(boss, 0.95f);
		Assert.Equal("sinking", Field<object>(boss, "state").ToString());
		float y = boss.tower.transform.localPosition.y;
		Steps(1);
		// speedDown 20 differs from speedUp 10, so a one-frame drop of 20 times Frame shows that
		// sinking uses its own speed.
		Assert.Equal(20 * Frame, y - boss.tower.transform.localPosition.y, 3);
		List<string> states = States(boss, 3);
		Assert.Equal(new List<string> { "sinking", "grabbing", "raising" }, states.GetRange(0, 3));
		Assert.False(far.IsVisible());
		// The far arm must stay hidden while the near one grabs, and no claw message may be
		// logged.
		Assert.False(Logged("Claw."));
	}

	[Fact]
	public void ClawOpensAtOpenSpeedClosesAtCloseSpeedAndStopsWhenPaused()
	{
		SpaceBossClaw claw = null;
		Scene(() => {
			claw = Make<SpaceBossClaw>("claw");
			claw.upperHalf = Make("upper").transform;
			claw.lowerHalf = Make("lower").transform;
			claw.upperOpenRotation = new Vector3(0, 0, 30);
			claw.lowerOpenRotation = new Vector3(0, 0, -30);
			claw.openSpeed = 60;
			claw.closeSpeed = 15;
		});
		Steps(1);
		claw.StartGrabbing();
		Run(0.5f);
		// Opening 30 degrees at 60 per second takes 0.5 s, so by now the claw is closing.
		Assert.Equal("closing", Field<object>(claw, "state").ToString());
		float z = claw.upperHalf.localEulerAngles.z;
		Steps(1);
		// closeSpeed 15 differs from openSpeed 60, so a drop of 15 times Frame in one step shows
		// the closing speed.
		Assert.Equal(15 * Frame, z - claw.upperHalf.localEulerAngles.z, 3);
		App.Pause();
		Run(1);
		// A second while paused leaves the angle where the single frame put it.
		Assert.Equal(z - 15 * Frame, claw.upperHalf.localEulerAngles.z, 3);
		App.Continue();
		claw.FinishGrabbing();
		Run(3);
		Assert.Equal("idle", Field<object>(claw, "state").ToString());
		claw.FinishGrabbing();
		// A second FinishGrabbing on an idle claw must log this message.
		Assert.True(Logged("Claw.FinishGrabbing called while claw idle!"));
	}
}
