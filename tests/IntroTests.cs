using UnityEngine;
using Xunit;

public class IntroTests : LevelTest
{
	static MusicPlayer music;

	static void Common()
	{
		BuildLevel();
		ship.rigidbody.isKinematic = true;
		ship.gameObject.SetActive(false);
		ship.gameObject.AddComponent<MoveTo>().target = Make("drift", new Vector3(2, 0, 0)).transform;
		ship.GetComponent<MoveTo>().enabled = false;
		warp.gameObject.AddComponent<Entrance>();
		music = Music();
	}

	static Fader Fader()
	{
		Fader fader = Make<Fader>("fader");
		fader.gameObject.AddComponent<MeshRenderer>();
		fader.gameObject.SetActive(false);
		return fader;
	}

	static GameObject[] Texts(int n)
	{
		GameObject[] texts = new GameObject[n];
		for (int i = 0; i < n; i++) {
			texts[i] = Make("text" + i);
			texts[i].SetActive(false);
		}
		return texts;
	}

	static Transform[] Waypoints(int n)
	{
		Transform[] points = new Transform[n];
		for (int i = 0; i < n; i++) {
			points[i] = Make("waypoint" + i, new Vector3(i, 3, 0)).transform;
		}
		return points;
	}

	[Fact]
	public void IntrosPlayTheirSequencesAndLoadTheirLevel()
	{
		Host.AddScene("planet1level1", () => Make("level"));
		Host.AddScene("planet3level1", () => Make("level"));
		Intro1 intro1 = null;
		Scene(() => {
			Common();
			intro1 = Make<Intro1>("intro");
			intro1.music = music;
			intro1.fader = Fader();
			intro1.ship = ship;
			intro1.warpzone = warp;
			intro1.waypoints = Waypoints(1);
			intro1.leftChar = Window("left");
			intro1.leftCharBalloon = Make("balloon");
			intro1.text = Texts(2);
		}, "planet1");
		Steps(1);
		Assert.Equal("track3", music.audio.clip.name);
		Run(3.1f);
		Assert.True(ship.gameObject.activeSelf);
		Assert.Equal(warp.transform.position, ship.transform.position);
		Run(3);
		Assert.True(ship.GetComponent<MoveTo>().enabled);
		Run(7);
		Assert.Equal(Vector3.zero, ship.rigidbody.velocity);
		Assert.True(IsOpen(intro1.leftChar));
		Assert.True(intro1.text[0].activeSelf);
		Run(13.4f);
		Assert.Equal("planet1", Application.loadedLevelName);
		Assert.True(intro1.fader.renderer.material.color.a > 0.9f);
		Run(0.3f);
		Assert.Equal("planet1level1", Application.loadedLevelName);

		Intro2 intro2 = null;
		Missile missile = null;
		Scene(() => {
			Common();
			intro2 = Make<Intro2>("intro");
			intro2.music = music;
			intro2.fader = Fader();
			intro2.ship = ship;
			intro2.warpzone = warp;
			intro2.mothership = Body<Mothership>("mothership", new Vector3(0, 12, 0), 100);
			intro2.mothership.rigidbody.isKinematic = true;
			intro2.mothership.gameObject.SetActive(false);
			intro2.mothership.gameObject.AddComponent<MoveTo>().target = Make("away", new Vector3(0, 30, 0)).transform;
			intro2.mothership.GetComponent<MoveTo>().enabled = false;
			missile = Body<Missile>("missile", Vector3.zero, 1);
			missile.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "launch" };
			missile.thrusterOld = Make<ParticleEmitter>("flame");
			Host.MakePrefab(missile.gameObject);
			intro2.mothership.missilePrefab = missile;
			intro2.targets = new Actor[3];
			for (int i = 0; i < 3; i++) {
				intro2.targets[i] = Body<Box>("asteroid", new Vector3(i * 4 - 4, 40, 0), 10);
			}
			intro2.pods = new[] { Make<MoveTo>("pod") };
			intro2.pods[0].target = Make("pod target", new Vector3(5, 5, 0)).transform;
			intro2.pods[0].enabled = false;
			intro2.leftChar = Window("left");
			intro2.rightChar = Window("right");
			intro2.leftCharBalloon = Make("left balloon");
			intro2.rightCharBalloon = Make("right balloon");
			intro2.text = Texts(7);
		}, "planet2");
		Run(8.6f);
		Assert.True(intro2.mothership.gameObject.activeSelf);
		Assert.Equal("track5", music.audio.clip.name);
		Run(3.6f);
		Assert.True(Logged("[sound] launch"));
		Run(46);
		Assert.Equal("planet2", Application.loadedLevelName);
		Assert.False(intro2.pods[0]);
		Run(1);
		Assert.Equal("planet1level1", Application.loadedLevelName);

		Intro3 intro3 = null;
		Scene(() => {
			Common();
			intro3 = Make<Intro3>("intro");
			intro3.fader = Fader();
			intro3.fcam = Make<FollowCam>("follow cam");
			intro3.ship = ship;
			intro3.warpzone = warp;
			intro3.waypoints = Waypoints(5);
			intro3.enemies = new Actor[3];
			for (int i = 0; i < 3; i++) {
				intro3.enemies[i] = Body<Box>("enemy" + i, new Vector3(10 + i, 10, 0), 1000);
				SetField(intro3.enemies[i], "points", 10);
				intro3.enemies[i].enabled = false;
			}
			intro3.leftChar = Window("left");
			intro3.rightChar = Window("right");
			intro3.leftCharBalloon = Make<MeshRenderer>("left balloon");
			intro3.rightCharBalloon = Make<MeshRenderer>("right balloon");
			intro3.text = new TextMesh[3];
			for (int i = 0; i < 3; i++) {
				intro3.text[i] = Make<TextMesh>("text" + i);
			}
		}, "planet3");
		Run(2.1f);
		Assert.Same(ship.gameObject, intro3.fcam.follow);
		Run(10);
		Assert.True(IsOpen(intro3.rightChar));
		Assert.True(intro3.text[0].gameObject.activeSelf);
		Run(5);
		Assert.True(intro3.enemies[0].enabled);
		Run(21);
		Assert.False(intro3.enemies[0]);
		Assert.Equal("planet3level1", Application.loadedLevelName);
	}
}
