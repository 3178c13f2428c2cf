// A small level as a scene file would hold it: camera, ship with its bullet, Game with the
// overlay's windows, pod and warp zone; tests add what their job needs.
using UnityEngine;

public abstract class LevelTest : EngineTest
{
	protected static Ship ship;
	protected static Game game;
	protected static OverlayCamera overlay;
	protected static Pod pod;
	protected static Warpzone warp;

	protected static T Body<T>(string name, Vector3 position, float health) where T : Actor
	{
		T actor = Make<T>(name, position);
		actor.gameObject.AddComponent<BoxCollider>();
		actor.gameObject.AddComponent<Rigidbody>().useGravity = false;
		SetField(actor, "health", health);
		return actor;
	}

	/// <summary>A trigger sphere on a child of owner, with the script that relays what enters it.</summary>
	protected static void Sensor<T>(Component owner, float radius) where T : Component
	{
		GameObject sensor = Make("sensor", owner.transform.position);
		sensor.transform.parent = owner.transform;
		SphereCollider sphere = sensor.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = radius;
		sensor.AddComponent<T>();
	}

	protected static T Prefab<T>(string name) where T : Component
	{
		T prefab = Make<T>(name);
		Host.MakePrefab(prefab.gameObject);
		return prefab;
	}

	protected static Bullet BulletPrefab(float damage)
	{
		Bullet bullet = Make<Bullet>("bullet");
		bullet.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		bullet.gameObject.AddComponent<Rigidbody>().useGravity = false;
		bullet.range = 20;
		bullet.speed = 600;
		bullet.damage = damage;
		Host.MakePrefab(bullet.gameObject);
		return bullet;
	}

	/// <summary>The ship picks up the pod, then flies into the warp zone.</summary>
	protected static void BringPodThroughWarp()
	{
		ship.transform.position = pod.transform.position;
		Steps(1);
		ship.transform.position = warp.transform.position;
		Steps(2);
	}

	protected static void BuildLevel()
	{
		MainCamera();
		ship = Body<Ship>("ship", Vector3.zero, 100);
		ship.bullet = BulletPrefab(10);
		ship.thrustForce = 10;

		overlay = Make<OverlayCamera>("overlay");
		overlay.victory = Window("victory");
		overlay.defeated = Window("defeated");
		overlay.hiscore = Make<TextMesh>("hiscore");

		game = Make<Game>("game");
		game.ship = ship;
		game.overlay = overlay;
		game.numLevels = 2;
		game.leaderboardID = "total";

		GameObject beam = Make("tractor");
		beam.AddComponent<Tractor>();
		beam.AddComponent<HingeJoint>();
		beam.AddComponent<Rigidbody>().isKinematic = true;
		Host.MakePrefab(beam);
		pod = Make<Pod>("pod", new Vector3(0, 6, 0));
		pod.gameObject.AddComponent<HingeJoint>();
		pod.tractorPrefab = beam.GetComponent<Tractor>();
		pod.dummy = Make<Rigidbody>("anchor");
		Sensor<PodSensor>(pod, 0.5f);

		warp = Make<Warpzone>("warp", new Vector3(0, 12, 0));
		warp.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		warp.allowedToPass = new Actor[] { ship };
		warp.exitEffect = Prefab<Effect>("flash");
	}
}
