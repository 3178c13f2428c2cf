// The start: does Unity's part and no more. Builds the "title" and "planet1level1" scenes in code
// from the real scripts, wired as a scene file would wire them, loads "title" and steps frames at
// 60 a second, taking commands from standard input, one a line:
//   tap X Y          a touch that begins and ends on a screen point (also: touch X Y)
//   hold X Y S       a touch held on a screen point for S seconds
//   type TEXT        text typed on the on-screen keyboard
//   wait S           S seconds with no input
// The screen is 1024 x 768, (0, 0) at the bottom left. At the end of input it stops.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
	const float Frame = 1f / 60;

	static void Main()
	{
		Host.AddScene("title", Title);
		Host.AddScene("planet1level1", Level);
		Host.Load("title");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			switch (w[0]) {
			case "tap":
			case "touch":
				Touch(Point(w), TouchPhase.Began);
				Touch(Point(w), TouchPhase.Ended);
				break;
			case "hold":
				Touch(Point(w), TouchPhase.Began);
				for (float t = 0; t < Number(w[3]); t += Frame) {
					Touch(Point(w), TouchPhase.Stationary);
				}
				Touch(Point(w), TouchPhase.Ended);
				break;
			case "type":
				Host.Type(line.Trim().Substring(4).Trim());
				Host.Step(Frame);
				break;
			case "wait":
				for (float t = 0; t < Number(w[1]); t += Frame) {
					Host.Step(Frame);
				}
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
			}
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Vector2 Point(string[] w)
	{
		return new Vector2(Number(w[1]), Number(w[2]));
	}

	static void Touch(Vector2 p, TouchPhase phase)
	{
		Host.SetTouches(new Touch(0, p, phase));
		Host.Step(Frame);
	}

	// the title: a new player names a pilot, a returning one goes on at once
	static void Title()
	{
		Camera("Main Camera", 0);
		Music();

		GameObject service = Obj("Lumos", 0, 0);
		service.AddComponent<LumosSocialService>();
		service.AddComponent<Lumos>();

		GameObject loading = Obj("Loading screen", 0, 0);
		loading.AddComponent<TextMesh>().text = "Loading...";
		loading.SetActive(false);

		NameWindow window = Obj("Name window", 0, 0).AddComponent<NameWindow>();
		window.nextScene = "planet1level1";
		window.loadingScreen = loading;
		window.delay = 1;
		InputField input = Obj("Input field", 0, 0, window.transform).AddComponent<InputField>();
		input.debug = true;
		BeginNameButton name = Box(Obj("Name button", 0, 0, window.transform), 4, 1, false).AddComponent<BeginNameButton>();
		name.inputField = input;
		name.debug = true;
	}

	// the first level: fly up through the bonus to the pod, then on through the warp zone
	static void Level()
	{
		Music();
		Bullet bullet = Prefab("Bullet").AddComponent<Bullet>();
		Sphere(bullet.gameObject, 0.2f, true);
		Body(bullet.gameObject, false);
		bullet.range = 12;
		bullet.speed = 900;
		bullet.damage = 10;

		Ship ship = Obj("Ship", 0, 0).AddComponent<Ship>();
		ship.tag = "Player";
		Box(ship.gameObject, 1, 1, false);
		Body(ship.gameObject, false);
		ship.bullet = bullet;
		ship.thrustForce = 12;
		ship.rotateSpeed = 4;
		ship.debug = true;
		Set(ship, "health", 100f);
		ParticleSystem thruster = Obj("Thruster", 0, -0.6f, ship.transform).AddComponent<ParticleSystem>();
		thruster.gameObject.AddComponent<AudioSource>().clip = Clip("thrust");
		ship.thruster = thruster;

		GameObject gameCamera = Camera("Game camera", 0);
		gameCamera.tag = "Untagged";
		GameCamera steering = gameCamera.AddComponent<GameCamera>();
		steering.ship = ship;
		steering.mode = GameCamera.TouchMode.Onscreen;
		gameCamera.AddComponent<Jiggler>().jiggleX = true;

		Effect flash = Prefab("Warp flash").AddComponent<Effect>();
		GameObject beam = Prefab("Tractor");
		beam.AddComponent<Tractor>();
		beam.AddComponent<HingeJoint>();
		Body(beam, true);

		Pod pod = Obj("Pod", 0, 6).AddComponent<Pod>();
		pod.gameObject.AddComponent<HingeJoint>();
		Body(pod.gameObject, true);
		pod.tractorPrefab = beam.GetComponent<Tractor>();
		pod.dummy = Body(Obj("Pod anchor", 0, 6), true);
		Sphere(Obj("Pod sensor", 0, 6, pod.transform), 1.5f, true).AddComponent<PodSensor>();

		Warpzone warp = Box(Obj("Warp zone", 0, 12), 3, 2, true).AddComponent<Warpzone>();
		warp.gameObject.AddComponent<Entrance>();
		warp.allowedToPass = new Actor[] { ship };
		warp.exitEffect = flash;
		warp.debug = true;

		Patrol drone = Obj("Drone", 6, 0).AddComponent<Patrol>();
		Box(drone.gameObject, 1, 1, false);
		Body(drone.gameObject, false);
		drone.thrustForce = 1;
		drone.debug = true;
		Set(drone, "health", 10f);
		Set(drone, "points", 50);

		Energy energy = Obj("Energy station", -5, 0).AddComponent<Energy>();
		energy.energy = 100;
		energy.transfer = 20;
		energy.particles = Obj("Energy beam", -5, 0, energy.transform).AddComponent<ParticleSystem>();
		energy.gameObject.AddComponent<AudioSource>().clip = Clip("charge");
		energy.gameObject.AddComponent<MeshRenderer>();
		energy.gameObject.AddComponent<TextureAnim>().textures = new[] { new Texture(), new Texture(), new Texture() };
		energy.GetComponent<TextureAnim>().delay = 0;
		Sphere(Obj("Energy sensor", -5, 0, energy.transform), 2, true).AddComponent<EnergySensor>();

		Bonus bonus = Obj("Bonus", 0, 3).AddComponent<Bonus>();
		bonus.collectPoints = 100;
		bonus.collectEffect = flash;
		bonus.debug = true;
		Set(bonus, "health", 1f);
		Sphere(Obj("Bonus sensor", 0, 3, bonus.transform), 0.8f, true).AddComponent<Sensor>();

		VoiceComments voice = Obj("Voice", 0, 0).AddComponent<VoiceComments>();
		voice.gameObject.AddComponent<AudioSource>();
		voice.clips = Clips("voice", 16);

		// the overlay: its own camera, far from the level, with the HUD and the windows
		const float x = 1000;
		OverlayCamera overlay = Camera("Overlay camera", x).AddComponent<OverlayCamera>();
		Text(Obj("Score", x - 6, 4.5f)).AddComponent<ScoreCounter>().debug = true;
		Text(Obj("Coins", x - 3, 4.5f)).AddComponent<CoinCounter>();
		Text(Obj("Bonuses", x, 4.5f)).AddComponent<BonusCounter>();
		GameObject health = Obj("Health", x + 3, 4.5f);
		health.AddComponent<MeshRenderer>();
		health.AddComponent<AudioSource>().clip = Clip("alarm");
		overlay.energy = health.AddComponent<HealthGauge>();

		overlay.victory = Window("Victory window", x);
		overlay.hiscore = Text(Obj("Level score", x, 1, overlay.victory.transform)).GetComponent<TextMesh>();
		overlay.defeated = Window("Defeated window", x);
		overlay.lower = Window("Bottom window", x);
		overlay.lower.Open();
		Window paused = Window("Pause window", x);
		PauseButton pause = Box(Obj("Pause button", x + 6, 4.5f), 1, 1, false).AddComponent<PauseButton>();
		pause.pauseWindow = paused;
		pause.bottomWindow = overlay.lower;
		pause.debug = true;
		overlay.pause = pause;

		Game game = Obj("Game", 0, 0).AddComponent<Game>();
		game.ship = ship;
		game.overlay = overlay;
		game.numLevels = 3;
		game.leaderboardID = "total";
		game.debug = true;
	}

	static void Music()
	{
		GameObject music = Obj("Music", 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicPlayer>().tracks = Clips("track", 6);
	}

	static GameObject Obj(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Host.MakePrefab(go);
		return go;
	}

	static GameObject Camera(string name, float x)
	{
		GameObject go = Obj(name, x, 0);
		go.transform.position = new Vector3(x, 0, -10);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static GameObject Box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return go;
	}

	static GameObject Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return go;
	}

	static Rigidbody Body(GameObject go, bool kinematic)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = kinematic;
		return body;
	}

	// a text object: Unity draws a TextMesh through a MeshRenderer
	static GameObject Text(GameObject go)
	{
		go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static Window Window(string name, float x)
	{
		Window w = Obj(name, x, 0).AddComponent<Window>();
		Text(Obj(name + " text", x, 0, w.transform)).GetComponent<TextMesh>().text = name;
		w.Close();
		return w;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			clips[i] = Clip(name + i);
		}
		return clips;
	}

	// a private field that the scene file would hold, such as an actor's health
	static void Set(object o, string field, object value)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) {
				f.SetValue(o, value);
				return;
			}
		}
	}
}
